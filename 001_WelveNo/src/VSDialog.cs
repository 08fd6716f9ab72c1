/*
 * Reads dialog stages from XML, either through the asset-bundle loader or from a TextAsset, into
 * the static instance. Each dialog item's name and content then go through two localization passes
 * in a fixed order. Find returns the first stage whose condition and parameter match, and hides a
 * one-time stage once VSWorldData.dialogPlay records it as played. A Load must have run before
 * Find, since Find reads instance.stages.
 */
using UnityEngine;
using System.Xml.Serialization;


[XmlRoot("VSDialog")]
public class VSDialog
{
    /// <summary>
    /// Read by Find; replaced by each Load, and left null when deserialization returns null.
    /// </summary>
    static public VSDialog instance;

    [XmlElement("Stage")]
    public VSDialogStage[] stages = null;


    static public bool Load(CibaAssetBundleInfo ab)
    {
        instance = CibaResourceManager.instance.abLoader.LoadXmlData<VSDialog>(ab, "Dialog");
        if (instance == null)
        {
            CibaLog.Error("VSDialog Init fail(null)");
            return false;
        }

        // Holds the stage being processed so the catch can report which one failed; stays empty if
        // the failure happens before the first stage.
        string name = string.Empty;
        try
        {
            foreach (var i in instance.stages)
            {
                name = i.name;

                // A stage without items is logged and skipped; the remaining stages still load.
                if (i.dialogItems == null)
                {
                    CibaLog.Error("VSDialog Init:" + i.name + " has no dialog");
                    continue;
                }

                foreach (var j in i.dialogItems)
                {
                    // The hyperlink rich-text pass runs before the self-reference pass, for both
                    // fields; each result feeds the next call.
                    j.name = CibaLocalization.RichTextTransHyper(j.name);
                    j.name = CibaLocalization.SelfRefTrans(j.name);

                    j.content = CibaLocalization.RichTextTransHyper(j.content);
                    j.content = CibaLocalization.SelfRefTrans(j.content);
                }
            }
        }
        catch (System.Exception e)
        {
            // The failure is only logged: Load still returns true, and stages before the failing
            // one are already converted.
            CibaLog.Error("VSDialog Init fail:" + name + ":" + e.Message + ":" + e.StackTrace);
        }

        return true;
    }

    static public bool Load(TextAsset ta)
    {
        // Same processing as the asset-bundle Load but with no try/catch, so an exception here
        // reaches the caller.
        instance = CibaXmlSerialize.Deserialize<VSDialog>("Dialog", ta.bytes, false, false);
        if (instance == null)
        {
            CibaLog.Error("VSDialog Init fail(null)");
            return false;
        }

        foreach (var i in instance.stages)
        {
            if (i.dialogItems == null)
            {
                CibaLog.Error("VSDialog Init:" + i.name + " has no dialog");
                continue;
            }

            foreach (var j in i.dialogItems)
            {
                j.name = CibaLocalization.RichTextTransHyper(j.name);
                j.name = CibaLocalization.SelfRefTrans(j.name);

                j.content = CibaLocalization.RichTextTransHyper(j.content);
                j.content = CibaLocalization.SelfRefTrans(j.content);
            }
        }

        return true;
    }

    static public VSDialogStage Find(VSDialogCondition condition, int param = -1)
    {
        //找出符合该条件的stage
        VSDialogStage stage = System.Array.Find(instance.stages, delegate(VSDialogStage s)
        {
            // The default param of -1 only matches stages whose conditionParam is also -1.
            return s.condition == condition && s.conditionParam == param;
        }
        );


        if (stage != null)
        {
            //如果条件满足了，但是这个是一次性的，又已经播放过了
            if (stage.oneTimeOnly && VSWorldData.dialogPlay.IsPlayed(stage))
            {
                return null;
            }
        }

        return stage;
    }


}
