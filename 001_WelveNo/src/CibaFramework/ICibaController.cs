/*
 * Keeps command types by name and runs the command named by a message.
 */
namespace CibaFramework
{
	using System;

	public interface ICibaController
	{
		void RegisterCommand(string commandName, Type commandType);
		void RemoveCommand(string commandName);
		bool HasCommand(string commandName);
		void ExecuteCommand(ICibaMessage message);
	}
}
