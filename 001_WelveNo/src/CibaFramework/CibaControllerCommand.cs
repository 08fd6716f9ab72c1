/*
 * Base of the commands the facade runs by name (StartUpCommand, SocketCommand).
 */
namespace CibaFramework
{
	public class CibaControllerCommand
	{
		public virtual void Execute(ICibaMessage message)
		{
		}
	}
}
