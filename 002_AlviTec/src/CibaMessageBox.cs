/*
 * Fills the text fields of a message box dialog through chained calls that each return the box.
 * Show resets the title and message to empty and the buttons to their localized defaults. The
 * other calls then set one field from a localization key or from raw text. Any Text field left
 * unassigned is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class CibaMessageBox : CibaModalDialog {
	public Text textLabel; // title
	public Text textMessage;

    public Text textYes; // yes
    public Text textNo; // no

    public Text textOK; // ok

    /// <summary>
    /// Only text is set here; the dialog was already made visible by CibaModalDialogManager.Show
    /// when this is reached through ShowWindow_MessageBoxOK or ShowWindow_MessageBoxYesNo.
    /// </summary>
    public CibaMessageBox Show()
    {
		if (textLabel != null)
        {
            textLabel.text = string.Empty;
        }
        if (textOK != null)
        {
            // Button captions come from the "Button" group of the UI localization.
            textOK.text = CibaLocalization.GetUI("Button","OK");
        }
        if(textYes != null)
        {
            textYes.text = CibaLocalization.GetUI("Button","Yes");
        }
        if (textNo != null)
        {
            textNo.text = CibaLocalization.GetUI("Button","No");
        }

        if(textMessage != null)
        {
            textMessage.text = string.Empty;
        }
		return this;
    }

    /// <summary>
    /// A null or empty key clears the title; otherwise the key is looked up with one-argument
    /// GetUI.
    /// </summary>
    public CibaMessageBox ShowLabel(string labelKey)
	{
		if(textLabel != null)
		{
            if (labelKey != null && labelKey != string.Empty)
			{
                textLabel.text = CibaLocalization.GetUI(labelKey);
			}
			else
			{
				textLabel.text = string.Empty;
			}
		}
		return this;
	}

    /// <summary>
    /// A call with only a key binds to the ShowMsg(string) overload below, since C# prefers the
    /// non-params form; this one runs when format arguments are passed.
    /// </summary>
    public CibaMessageBox ShowMsg(string msgKey, params object[] args)
    {
        if(textMessage != null)
        {
            if(msgKey != null && msgKey != string.Empty)
            {
                // Format by localization extension
                textMessage.text = CibaLocalization.FormatUI(msgKey, args);
            }
            else
            {
                textMessage.text = string.Empty;
            }
        }
        return this;
    }
    public CibaMessageBox ShowMsg(string msgKey)
    {
		if(textMessage != null)
		{
            if (msgKey != null && msgKey != string.Empty)
			{
				textMessage.text = CibaLocalization.GetUI(msgKey);
			}
			else
			{
				textMessage.text = string.Empty;
			}
		}
        return this;
    }
    /// <summary>
    /// Sets msg as is, without localization; null becomes empty.
    /// </summary>
    public CibaMessageBox ShowMsgWithText(string msg)
    {
		if(textMessage != null)
		{
            if (msg != null && msg != string.Empty)
			{
				textMessage.text = msg;
			}
			else
			{
				textMessage.text = string.Empty;
			}
		}
        return this;
    }
    public CibaMessageBox ShowLabelWithText(string msg)
	{
		if(textLabel != null)
		{
            if (msg != null && msg != string.Empty)
			{
                textLabel.text = msg;
			}
			else
			{
				textLabel.text = string.Empty;
			}
		}
		return this;
	}

    /// <summary>
    /// A null or empty key falls back to the default Yes caption rather than clearing it; ShowNo
    /// and ShowOK do the same with No and OK.
    /// </summary>
    public CibaMessageBox ShowYes(string yesKey)
    {
        if(textYes != null)
        {
            if(yesKey != null && yesKey != string.Empty)           
            {
                textYes.text = CibaLocalization.GetUI("Button",yesKey);
            }
            else
            {
                textYes.text = CibaLocalization.GetUI("Button","Yes");
            }
        }
        return this;
    }

    public CibaMessageBox ShowNo(string noKey)
	{
		if(textNo != null)
		{
            if(noKey != null && noKey != string.Empty)           
			{
                textNo.text = CibaLocalization.GetUI("Button",noKey);
			}
			else
			{
				textNo.text = CibaLocalization.GetUI("Button","No");
			}
		}
		return this;
	}

    public CibaMessageBox ShowOK(string okKey)
    {
        if (textOK != null)
        {
            if(okKey != null && okKey != string.Empty)           
            {
                textOK.text = CibaLocalization.GetUI("Button",okKey);
            }
            else
            {
                textOK.text = CibaLocalization.GetUI("Button","OK");
            }
        }
        return this;
    }
}
