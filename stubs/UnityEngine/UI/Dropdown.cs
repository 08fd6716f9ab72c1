// Stand-in for Unity's UnityEngine.UI.Dropdown (and Dropdown.OptionData): the options of a drop-down
// list.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public OptionData(string text)
			{
				this.text = text;
			}

			public string text { get; }
		}

		List<OptionData> m_Options = new List<OptionData>();

		public List<OptionData> options
		{
			get { return m_Options; }
		}

		public void AddOptions(List<string> options)
		{
			foreach (string option in options)
				m_Options.Add(new OptionData(option));
		}
	}
}
