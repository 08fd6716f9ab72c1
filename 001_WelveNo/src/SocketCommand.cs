/*
 * Controller command whose Execute override receives a framework message.
 */
using CibaFramework;
using WelveNo;
using UnityEngine;


public class SocketCommand : CibaControllerCommand
{
	public SocketCommand() { }
	public override void Execute(ICibaMessage message)
	{
	}
}
