using UnityEngine;
using UnityEngine.UI;

public class AlralioMessageBox : AlralioModalDialog {
	public Text textLabel; // title
	public Text textMessage;

    public Text textYes; // yes
    public Text textNo; // no

    public Text textOK; // ok

    public AlralioMessageBox Show()
    {
		if (textLabel != null)
        {
            textLabel.text = string.Empty;
        }
        if (textOK != null)
        {
            textOK.text = AlralioLocalization.GetUI("Button","OK");
        }
        if(textYes != null)
        {
            textYes.text = AlralioLocalization.GetUI("Button","Yes");
        }
        if (textNo != null)
        {
            textNo.text = AlralioLocalization.GetUI("Button","No");
        }

        if(textMessage != null)
        {
            textMessage.text = string.Empty;
        }
		return this;
    }

    public AlralioMessageBox ShowLabel(string labelKey)
	{
		if(textLabel != null)
		{
            if (labelKey != null && labelKey != string.Empty)
			{
                textLabel.text = AlralioLocalization.GetUI(labelKey);
			}
			else
			{
				textLabel.text = string.Empty;
			}
		}
		return this;
	}

    public AlralioMessageBox ShowMsg(string msgKey, params object[] args)
    {
        if(textMessage != null)
        {
            if(msgKey != null && msgKey != string.Empty)
            {
                // Format by localization extension
                textMessage.text = AlralioLocalization.FormatUI(msgKey, args);
            }
            else
            {
                textMessage.text = string.Empty;
            }
        }
        return this;
    }
    public AlralioMessageBox ShowMsg(string msgKey)
    {
		if(textMessage != null)
		{
            if (msgKey != null && msgKey != string.Empty)
			{
				textMessage.text = AlralioLocalization.GetUI(msgKey);
			}
			else
			{
				textMessage.text = string.Empty;
			}
		}
        return this;
    }
    public AlralioMessageBox ShowMsgWithText(string msg)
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
    public AlralioMessageBox ShowLabelWithText(string msg)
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

    public AlralioMessageBox ShowYes(string yesKey)
    {
        if(textYes != null)
        {
            if(yesKey != null && yesKey != string.Empty)           
            {
                textYes.text = AlralioLocalization.GetUI("Button",yesKey);
            }
            else
            {
                textYes.text = AlralioLocalization.GetUI("Button","Yes");
            }
        }
        return this;
    }

    public AlralioMessageBox ShowNo(string noKey)
	{
		if(textNo != null)
		{
            if(noKey != null && noKey != string.Empty)           
			{
                textNo.text = AlralioLocalization.GetUI("Button",noKey);
			}
			else
			{
				textNo.text = AlralioLocalization.GetUI("Button","No");
			}
		}
		return this;
	}

    public AlralioMessageBox ShowOK(string okKey)
    {
        if (textOK != null)
        {
            if(okKey != null && okKey != string.Empty)           
            {
                textOK.text = AlralioLocalization.GetUI("Button",okKey);
            }
            else
            {
                textOK.text = AlralioLocalization.GetUI("Button","OK");
            }
        }
        return this;
    }
}
