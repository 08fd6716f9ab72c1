/*
 * Controller command subclass overriding Execute for a framework message.
 */
using CibaFramework;


public class StartUpCommand : CibaControllerCommand
{
	public StartUpCommand() { }
	public override void Execute(ICibaMessage message)
	{
		
	}
}
