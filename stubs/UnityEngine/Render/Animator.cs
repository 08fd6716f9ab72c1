// Stand-in for Unity's UnityEngine.Animator: the parameters a state machine would read (no
// animation controller runs here).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		HashSet<string> m_Triggers = new HashSet<string>();

		public void SetBool(string name, bool value)
		{
			m_Bools[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			m_Floats[name] = value;
		}

		/// <summary>Sets a trigger; it stays set until a transition would consume it (none runs here).</summary>
		public void SetTrigger(string name)
		{
			m_Triggers.Add(name);
		}
	}
}
