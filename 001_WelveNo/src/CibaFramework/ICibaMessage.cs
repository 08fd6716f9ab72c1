/*
 * A message sent through the facade: its name (which command runs) and an optional body.
 */
namespace CibaFramework
{
	public interface ICibaMessage
	{
		string Name { get; }
		object Body { get; }
	}
}
