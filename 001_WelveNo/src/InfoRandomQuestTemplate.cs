/*
 * Loads random quest templates, groups them by quest type and hands out independent copies. A
 * random copy of a given type comes from the grouped dictionary, and a specific one from the flat
 * list by template id. Both lookups need Init to have succeeded.
 */
using UnityEngine;

using System;
using System.Xml.Serialization;

using System.Collections.Generic;

[XmlTypeAttribute("RandomQuestTemplate")]
public class InfoRandomQuestTemplate : InfoQuest
{
    [XmlAttributeAttribute]
    public int templatetId;

    public InfoRandomQuestTemplate()
    {
    }

    /// <summary>
    /// Copies all fields with MemberwiseClone, then replaces loot and rewards with fresh clones, so
    /// changes to the copy's reward objects do not reach the template. Requires rewards to be
    /// non-null.
    /// </summary>
    public InfoRandomQuestTemplate Instantiate()
    {
        var copy = (InfoRandomQuestTemplate)this.MemberwiseClone();
        if (this.loot == null)
        {
            copy.loot = null;
        }
        else
        {
            copy.loot = this.loot.Clone();
        }

        copy.rewards = new List<InfoReward>();
        for (var i = 0; i < this.rewards.Count; i++)
        {
            copy.rewards.Add(this.rewards[i].Clone());
        }
        return copy;
    }
}


[XmlRootAttribute("RandomQuestTemplateList")]
public class InfoRandomQuestTemplateList : List<InfoRandomQuestTemplate>
{
    static InfoRandomQuestTemplateList _list;
    static Dictionary<QuestType, List<InfoRandomQuestTemplate>> _dict;

    public static bool Init()
    {
        try
        {
            _list = CibaResourceManager.instance.LoadXmlData<InfoRandomQuestTemplateList>("Data/Define", "RandomQuestTemplate");
        }
        catch (Exception e)
        {
            CibaLog.Error("InfoRandomQuestTemplateList Init fail: " + e.Message, e.StackTrace); return false;
        }
        if (_list == null)
        {
            CibaLog.Error("InfoRandomQuestTemplateList Init fail(null)"); return false;
        }

        // Buckets the templates by quest type in file order. Types with no template get no entry,
        // so GetTemplate returns null for them.
        _dict = new Dictionary<QuestType, List<InfoRandomQuestTemplate>>();
        for (int i = 0; i < _list.Count; i++)
        {
            List<InfoRandomQuestTemplate> myList;
            if (!_dict.TryGetValue(_list[i].quest, out myList))
            {
                myList = new List<InfoRandomQuestTemplate>();
                _dict.Add(_list[i].quest, myList);
            }
            myList.Add(_list[i]);
        }

        return true;
    }

    public static InfoRandomQuestTemplate GetTemplate(QuestType quest)
    {
        List<InfoRandomQuestTemplate> myList;
		if (_dict.TryGetValue(quest, out myList))
		{
            if (myList.Count == 0)
            {
                return null;
            }
            // Picks one template of the type through CibaRandom.OneInArray and returns a copy of
            // it.
            return CibaRandom.OneInArray(myList).Instantiate();
        }
        return null;
    }

    public static InfoRandomQuestTemplate GetTemplate(int templateId)
    {
        // Takes the first template with this templatetId and returns a copy, or null if none
        // matches.
        var template = _list.Find(i => i.templatetId == templateId);
        if (template == null)
        {
            return null;
        }
        return template.Instantiate();
    }

    public static void TP_Check()
    {
        _list.ForEach(m => m.TP_Check());
    }
}
