/*
 * Reads mail from server JSON into DataMail objects, and DataMailList keeps them as the player's
 * mailbox. FillDataFromRsp replaces the list from the "mails" array and sorts it. Each AS_ method
 * changes local mail state and writes the affected mail ids, and for claims the rewards, into the
 * request object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using WelveNo;
using System.Reflection;

public class DataMail
{
    public const int MailType_System = 9;
    public const int MailType_Normal = 0;

    public string id = String.Empty;

    public string title = String.Empty;
    public string text = String.Empty;
    public int type = 0;

    public DateTime sendTime;
    public DateTime expirationTime;
    public string sender;
    public string senderId;

    public List<IReward> attachments = new List<IReward>();

    public bool claim = false;
    public bool open = false;

    /// <summary>
    /// Times arrive as timestamp strings and are converted by CibaDateTime.
    /// </summary>
    public DataMail(JSONObject json)
    {
        this.id = json["id"].str;
        this.title = json["title"].str;
        this.text = json["text"].str;
        this.type = (int)(json["type"].n);
        this.sendTime = CibaDateTime.TimestampToDateTime(json["sendTimeTS"].str);
        this.expirationTime = CibaDateTime.TimestampToDateTime(json["expirationTimeTS"].str);
        this.sender = json["sender"].str;
        this.senderId = json["senderId"].str;
        this.claim = json["claim"].b;
        this.open = json["open"].b;

        // Attachments are optional; entries that the factory returns as null are dropped.
        var jsonRewards = json.GetField("attachments");
        if (jsonRewards != null)
        {
            for (int i=0; i<jsonRewards.Count; ++i)
            {
                var reward = RewardFactory.CreateFromJson(jsonRewards[i]);
                if (reward != null)
                {
                    this.attachments.Add(reward);
                }
            }
        }
    }
}

public class DataMailList
{
    public bool init = false;
    public const string dataTarget = "mails";
    public List<DataMail> list = new List<DataMail>();

    public DataMailList()
    {
        
    }

    public void FillDataFromRsp(CibaRequest require)
    {
        try
        {
            if (!require.dataRsp.HasField(dataTarget)) return;
            list.Clear();//先清后填

            JSONObject dataMails = require.dataRsp[dataTarget];
            for (int i = 0; i < dataMails.Count; ++i)
            {
                list.Add(new DataMail(dataMails[i]));
            }

            // Mails still needing action sort first: those with an unclaimed attachment, or with
            // no attachment and not yet opened. Within each group the newest come first, because
            // the time comparison is negated.
            list.Sort((a, b) =>
            {
                int va = 0;
                if (a.attachments.Count > 0) va = a.claim ? 1 : 0;
                else va = a.open ? 1 : 0;
                int vb = 0;
                if (b.attachments.Count > 0) vb = b.claim ? 1 : 0;
                else vb = b.open ? 1 : 0;
                if (va == vb) return -a.sendTime.CompareTo(b.sendTime);
                else return va.CompareTo(vb);
            });
            init = true;
        }
        catch (System.Exception ex)
        {
            GameClient.SetRspDataParseError("DataMailList.FillDataFromRsp", require, ex.Message, ex.StackTrace);
        }
    }

    public bool AS_Open(DataMail mail, JSONObject reqData)
    {
        mail.open = true;
        reqData.AddField("mailId", mail.id);
        return true;
    }

    /// <summary>
    /// The id is recorded before it is cleared on the mail object.
    /// </summary>
    public bool AS_Delete(DataMail mail, JSONObject reqData)
    {
        string id = mail.id;
        list.Remove(mail);
        mail.id = string.Empty;
        reqData.AddField("mailId", id);
        return true;
    }

    /// <summary>
    /// Deletes mail that has no attachment or is already claimed. The loop runs backwards so
    /// RemoveAt does not skip entries, and an empty id array is still written when nothing matches.
    /// </summary>
    public bool AS_DeleteAll(JSONObject reqData)
    {
        bool ok = false;
        JSONObject ids = new JSONObject(JSONObject.Type.ARRAY);
        for (int i=list.Count-1; i>=0; --i)
        {
            if (list[i].attachments.Count == 0 || list[i].claim)
            {
                ids.Add(list[i].id);
                list[i].id = string.Empty;
                list.RemoveAt(i);
                ok = true;
            }
        }
        reqData.AddField("mailIds", ids);
        return ok;
    }

    public bool HasCanDelete()
    {
        for (int i = list.Count - 1; i >= 0; --i)
        {
            if (list[i].attachments.Count == 0 || list[i].claim) return true;
        }
        return false;
    }

    /// <summary>
    /// Refuses mail already claimed or without attachments. A claim also marks the mail opened, and
    /// each reward adds its own fields to the same request.
    /// </summary>
    public bool AS_Claim(DataMail mail, JSONObject reqData)
    {
        if (mail.claim || mail.attachments.Count == 0)
        {
            CibaLog.Error("DataMailList.Claim: Exception to data control");
            return false;
        }
        mail.claim = true;
        mail.open = true;

        reqData.AddField("mailId", mail.id);
        for (int i = 0; i < mail.attachments.Count; ++i)
        {
            mail.attachments[i].AS_ApplyAdd(reqData);
        }

        return true;
    }

    /// <summary>
    /// Applies the same rules as AS_Claim to every claimable mail and collects their ids into one
    /// array. It returns false when none qualified.
    /// </summary>
    public bool AS_ClaimAll(JSONObject reqData)
    {
        bool ok = false;
        JSONObject ids = new JSONObject(JSONObject.Type.ARRAY);
        for (int i = list.Count - 1; i >= 0; --i)
        {
            if (list[i].attachments.Count > 0 && !list[i].claim)
            {
                list[i].claim = true;
                list[i].open = true;
                ids.Add(list[i].id);
                for (int j = 0; j < list[i].attachments.Count; ++j)
                {
                    list[i].attachments[j].AS_ApplyAdd(reqData);
                }
                ok = true;
            }
        }
        reqData.AddField("mailIds", ids);
        return ok;
    }

    public bool HasCanClaim()
    {
        for (int i = list.Count - 1; i >= 0; --i)
        {
            if (list[i].attachments.Count > 0 && !list[i].claim) return true;
        }
        return false;
    }
}
