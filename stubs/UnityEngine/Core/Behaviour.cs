// Stand-in for Unity's UnityEngine.Behaviour: a component that can be switched on and off; changing
// enabled runs OnEnable/OnDisable when its object is active.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				Refresh();
			}
		}

		internal override bool enabledSelf
		{
			get { return m_enabled; }
		}
	}
}
