/*
 * The facade's controller: a new instance of the command type registered under a message's name
 * runs Execute(message) each time that message is sent.
 */
namespace CibaFramework
{
	using System;
	using System.Collections.Generic;

	public class CibaController : ICibaController
	{
		private Dictionary<string, Type> m_commands = new Dictionary<string, Type>();

		public void RegisterCommand(string commandName, Type commandType)
		{
			m_commands[commandName] = commandType;
		}

		public void RemoveCommand(string commandName)
		{
			m_commands.Remove(commandName);
		}

		public bool HasCommand(string commandName)
		{
			return m_commands.ContainsKey(commandName);
		}

		public void ExecuteCommand(ICibaMessage message)
		{
			Type commandType;
			if (!m_commands.TryGetValue(message.Name, out commandType))
			{
				return;
			}
			CibaControllerCommand command = (CibaControllerCommand)Activator.CreateInstance(commandType);
			command.Execute(message);
		}
	}
}
