/*
 * The application's facade: one instance (_instance, made by Init or by AppFacade.Init) that keeps
 * commands by name, run by its controller when a message of that name is sent, and managers by name:
 * AddManager<T> adds a T to the persistent "GameManager" object, AddManager(name, obj) keeps any object.
 */
namespace CibaFramework
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class CibaFacade
	{
		/// <summary>
		/// Init fills this only while it is null, so every later Init returns the first facade. A
		/// facade built with new does not set it.
		/// </summary>
		protected static CibaFacade _instance;
		protected ICibaController m_controller;
		private Dictionary<string, object> m_managers = new Dictionary<string, object>();
		/// <summary>
		/// Static, so all facades share one GameManager object. It is made on the first
		/// AddManager&lt;T&gt; and kept across scene loads by DontDestroyOnLoad.
		/// </summary>
		private static GameObject m_gameManager;

		public CibaFacade()
		{
			// InitFramework is virtual, so an override runs from here, before a subclass's
			// constructor body.
			InitFramework();
		}

		public static CibaFacade instance
		{
			get { return _instance; }
		}

		public static CibaFacade Init()
		{
			if (_instance == null)
			{
				_instance = new CibaFacade();
			}
			return _instance;
		}

		protected virtual void InitFramework()
		{
			// Keeps a controller that is already assigned instead of replacing it.
			if (m_controller == null)
			{
				m_controller = new CibaController();
			}
		}

		public ICibaController controller
		{
			get { return m_controller; }
		}

		public void RegisterCommand(string commandName, Type commandType)
		{
			m_controller.RegisterCommand(commandName, commandType);
		}

		public void RemoveCommand(string commandName)
		{
			m_controller.RemoveCommand(commandName);
		}

		public bool HasCommand(string commandName)
		{
			return m_controller.HasCommand(commandName);
		}

		public void RegisterMultiCommand(Type commandType, params string[] commandNames)
		{
			// All the names share one command type. With CibaController, a name that is already
			// registered is replaced.
			foreach (string commandName in commandNames)
			{
				RegisterCommand(commandName, commandType);
			}
		}

		public void RemoveMultiCommand(params string[] commandNames)
		{
			foreach (string commandName in commandNames)
			{
				RemoveCommand(commandName);
			}
		}

		public void SendMessageCommand(string message, object body = null)
		{
			m_controller.ExecuteCommand(new CibaMessage(message, body));
		}

		public void AddManager(string typeName, object obj)
		{
			if (!m_managers.ContainsKey(typeName))
			{
				// A name that is already present keeps its first object, and the new one is
				// dropped without notice.
				m_managers.Add(typeName, obj);
			}
		}

		public T AddManager<T>(string typeName) where T : Component
		{
			object result;
			if (m_managers.TryGetValue(typeName, out result))
			{
				// Throws InvalidCastException if the name holds an object that is not a T, such as
				// one stored by AddManager(name, obj).
				return (T)result;
			}
			if (m_gameManager == null)
			{
				m_gameManager = new GameObject("GameManager");
				UnityEngine.Object.DontDestroyOnLoad(m_gameManager);
			}
			// Lookup is by name only, so a second name adds another T component to the same
			// object.
			T manager = m_gameManager.AddComponent<T>();
			m_managers.Add(typeName, manager);
			return manager;
		}

		public T GetManager<T>(string typeName) where T : class
		{
			object result;
			m_managers.TryGetValue(typeName, out result);
			// A missing name and an object of another type both give null.
			return result as T;
		}

		public void RemoveManager(string typeName)
		{
			object manager;
			if (!m_managers.TryGetValue(typeName, out manager))
			{
				return;
			}
			// The entry is removed first. Only a Component is destroyed; other objects are just
			// dropped.
			m_managers.Remove(typeName);
			Component component = manager as Component;
			if (component != null)
			{
				UnityEngine.Object.Destroy(component);
			}
		}
	}
}
