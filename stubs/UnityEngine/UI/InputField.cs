// Stand-in for Unity's UnityEngine.UI.InputField: the text of an editable field, its focus, and the
// event raised when editing ends (nothing types into it here).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		string m_Text = string.Empty;
		SubmitEvent m_OnEndEdit = new SubmitEvent();
		[NonSerialized]
		bool m_Focused;

		/// <summary>The text in the field; setting null gives the empty string.</summary>
		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}

		public SubmitEvent onEndEdit
		{
			get { return m_OnEndEdit; }
			set { m_OnEndEdit = value; }
		}

		public bool isFocused
		{
			get { return m_Focused; }
		}

		public void ActivateInputField()
		{
			m_Focused = true;
		}
	}
}
