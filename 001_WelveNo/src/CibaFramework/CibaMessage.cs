/*
 * The message CibaFacade.SendMessageCommand sends.
 */
namespace CibaFramework
{
	public class CibaMessage : ICibaMessage
	{
		private string m_name;
		private object m_body;

		/// <summary>
		/// Name and body are set only here, since the properties have no setters. Body may be null,
		/// SendMessageCommand's default.
		/// </summary>
		public CibaMessage(string name, object body)
		{
			m_name = name;
			m_body = body;
		}

		public string Name
		{
			get { return m_name; }
		}

		public object Body
		{
			get { return m_body; }
		}
	}
}
