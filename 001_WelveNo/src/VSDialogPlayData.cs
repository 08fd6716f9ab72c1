/*
 * Keeps a persisted list of played tags: dialog stages as "name-condition" and stories as
 * "Story-name". The Is methods check for a tag, and the Add methods append it and save the whole
 * list.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;


[XmlRoot("VSDialogPlay")]
public class VSDialogPlayData
{
    public const string filename = "VSDialogPlay";

    [XmlElement("Play")]
    public List<string> play = new List<string>();

    public void Save()
    {
        CibaXmlSavingFile.SaveData<VSDialogPlayData>(this, filename);
    }


    public bool IsPlayed(VSDialogStage stage)
    {
        // Two stages with the same name and condition share one tag, so playing either marks both
        // as played.
        string tag = stage.name + "-" + stage.condition.ToString();
        if (play.Contains(tag))
            return true;

        return false;
    }

    public void AddPlay(VSDialogStage stage)
    {
        // Repeatable stages are never recorded, and no save happens for them.
        if (!stage.oneTimeOnly)
        {
            return;
        }

        string tag = stage.name + "-" + stage.condition.ToString();
        if (!play.Contains(tag))
            play.Add(tag);

        Save();
    }


    public bool IsStoryPlayed(string storyName)
    {
        string tag = "Story-" + storyName;
        if (play.Contains(tag))
            return true;

        return false;
    }

    public void AddStoryPlay(string storyName)
    {
        string tag = "Story-" + storyName;
        if (!play.Contains(tag))
            play.Add(tag);

        Save();
    }

}
