/*
 * Creates part data records, either with the default quality, item level and potential, or with
 * random rolls and affixes. Pick draws a part name from weighted tables in PartDefine, either
 * across all parts for a quality or within one random type. For qualities 1 to 4, the affix path
 * builds a temporary display Part from the data and reads its sub type and quality. It then rolls
 * pre, post and random affixes into the data, and the callers destroy the display object; other
 * qualities fall back to defaults with no affixes.
 */
using System;
using System.Xml.Serialization;

using UnityEngine;

using WE2 = CibaConditionalWeightEvent<string, float>;

public class PartRandom
{
    /// <summary>
    /// Looks up every default by name, so the name alone decides quality, item level and potential.
    /// </summary>
    public static DataPart CreatePart_DefaultQPI(string name)
    {
        int quality = PartDefine.GetDefaultQuality(name);
        int ilvl = PartDefine.GetDefaultIlvl(name);
        int potential = PartDefine.GetDefaultPotential(name);
        return _CreatePart_NoAffix(name, quality, ilvl, potential);
    }

    /// <summary>
    /// Quality 5 and above draws from the table of all parts, and with a positive cLevel only
    /// entries whose condition value is below cLevel qualify. Lower qualities first roll a random
    /// type with ConfigPartRandom and then draw from that type's table, ignoring cLevel.
    /// </summary>
    public static string Pick(int quality, int cLevel = -1)
    {
        if (quality >= 5)
        {
            if (cLevel > 0)
            {
                return PartDefine.GetWEAll(quality).Get(c =>
                {
                    return cLevel > c;
                });
            }

            return PartDefine.GetWEAll(quality).Get();
        }

        PartRType type = ConfigPartRandom.RandomGet_RType(quality);
        WE2 all = PartDefine.GetWERType(quality)[type];
        return all.Get();
    }

    /// <summary>
    /// Same as the overload above, but the caller fixes the type; cLevel filters only for quality 5
    /// and above.
    /// </summary>
    public static string Pick(int quality, PartRType type, int cLevel)
    {
        if (quality >= 5)
        {
            if (cLevel > 0)
            {
                return PartDefine.GetWERType(quality)[type].Get(c =>
                {
                    return cLevel > c;
                });
            }

            return PartDefine.GetWERType(quality)[type].Get();
        }

        return PartDefine.GetWERType(quality)[type].Get();
    }

    /// <summary>
    /// Quality outside 1..4 ignores cLevel and returns the default part. Otherwise the display
    /// object made during affix rolls is destroyed here; it stays null if the name was unknown, so
    /// nothing is destroyed then.
    /// </summary>
    public static DataPart CreatePart_NameQuality(string name, int quality, int cLevel)
    {
        if (quality < 1 || quality > 4)
        {
            return CreatePart_DefaultQPI(name);
        }

        Part part = null;
        DataPart dpd = _CreatePart_Affix(name, quality, cLevel, ref part);
        if (part != null)
        {
            UnityEngine.Object.Destroy(part.gameObject);
        }
        return dpd;
    }

    /// <summary>
    /// The name is drawn before the quality range test, so qualities outside 1..4 still pick a name
    /// from their type table and then get defaults.
    /// </summary>
    public static DataPart CreatePart_Quality(int quality, int cLevel)
    {
        var type = ConfigPartRandom.RandomGet_RType(quality);
        var name = PartDefine.GetWERType(quality)[type].Get();

        if (quality < 1 || quality > 4)
        {
            return CreatePart_DefaultQPI(name);
        }

        Part part = null;
        DataPart dpd = _CreatePart_Affix(name, quality, cLevel, ref part);
        if (part != null)
        {
            UnityEngine.Object.Destroy(part.gameObject);
        }
        return dpd;
    }

    /// <summary>
    /// Returns null for an unknown name. Otherwise the record has id 0, level 1, no stars and
    /// installOn 0, with the caller's quality, ilvl and potential.
    /// </summary>
    private static DataPart _CreatePart_NoAffix(string partName, int quality, int ilvl, int potential)
    {
        if (!PartDefine.Exists(partName))
        {
            Debug.LogError("partDefine is not exists: " + partName);
            return null;
        }

        DataPart dp = new DataPart();
        {
            dp.quality = quality;
            dp.name = partName;
            dp.id = 0;
            dp.level = 1;
            dp.star = 0;
            dp.CalcMemoryData();
            dp.installOn = 0;

            {
                dp.potential = potential;
                dp.ilvl = ilvl;
            }
        }
        return dp;
    }
    private static DataPart _CreatePart_Affix(string partName, int quality, int cLevel, ref Part part)
    {
        if (!PartDefine.Exists(partName))
        {
            Debug.LogError("partDefine is not exists: " + partName);
            return null;
        }

        DataPart dp = new DataPart();
        {
            dp.quality = quality;
            dp.name = partName;
            dp.id = 0;
            dp.level = 1;
            dp.star = 0;
            dp.CalcMemoryData();
            dp.installOn = 0;

            {
                // A negative cLevel gives the standard potential and item level for the quality
                // instead of random rolls.
                if (cLevel < 0)
                {
                    dp.potential = ConfigPartRandom.ProtentialStandard();
                    dp.ilvl = ConfigPartRandom.IlvlStandard(quality);
                }
                else
                {
                    dp.potential = ConfigPartRandom.RandomGet_Protential(cLevel);
                    dp.ilvl = ConfigPartRandom.RandomGet_Ilvl(quality, cLevel);
                }
            }
        }

        // The Part object lets the affix count lookups and InfoAffix.Random read its sub type and
        // quality; the caller receives it through part and destroys it.
        part = Part.CreateSinglePartForShow(dp);
        int preAffixCount = ConfigPartQuality.Get_AffixCountPre(part.partSub, part.quality);
        int postAffixCount = ConfigPartQuality.Get_AffixCountPost(part.partSub, part.quality);
        int randomAffixCount = ConfigPartQuality.Get_AffixCountRandom(part.partSub, part.quality);

        // A failed pre roll is only logged, so the part can end up with fewer affixes than the
        // configured count.
        for (int i = 0; i < preAffixCount; i++)
        {
            var info = InfoAffix.Random(part, InfoAffix.Category.Pre);
            if (null != info)
            {
                dp.affixIds.Add(info.id);
            }
            else
            {
                Debug.LogError("PartRandom: get pre-affix fail: " + dp.name + ", q=" + dp.quality + ", ilvl=" + dp.ilvl);
            }
        }
        for (int i = 0; i < postAffixCount; i++)
        {
            var info = InfoAffix.Random(part, InfoAffix.Category.Post);
            if (null != info)
            {
                dp.affixIds.Add(info.id);
            }
            else
            {
                // A failed post roll retries as a pre affix before logging.
                info = InfoAffix.Random(part, InfoAffix.Category.Pre);
                if (null != info)
                {
                    dp.affixIds.Add(info.id);
                }
                else
                {
                    Debug.LogError("PartRandom: get post-affix fail(post->pre): " + dp.name + ", q=" + dp.quality + ", ilvl=" + dp.ilvl);
                }
            }
        }

        for (int i = 0; i < randomAffixCount; i++)
        {
            // Range(0, 2) on ints returns 0 or 1, which is used as the affix category; only a
            // failed Post choice retries as Pre.
            var prePost = (InfoAffix.Category) UnityEngine.Random.Range(0, 2);
            InfoAffix info = InfoAffix.Random(part, prePost);
            if (null != info)
            {
                dp.affixIds.Add(info.id);
            }
            else
            {
                if (prePost == InfoAffix.Category.Post)
                {
                    info = InfoAffix.Random(part, InfoAffix.Category.Pre);
                    if (null != info)
                    {
                        dp.affixIds.Add(info.id);
                    }
                    else
                    {
                        Debug.LogError("PartRandom: get random-affix fail(post->pre): "
                                       + dp.name + ", q=" + dp.quality + ", ilvl=" + dp.ilvl);
                    }
                }
                else
                {
                    Debug.LogError("PartRandom: get random-affix (" + prePost + ") fail: "
                                    + dp.name + ", q=" + dp.quality + ", ilvl=" + dp.ilvl);
                }
            }
        }

        dp.TP_Set();
        return dp;
    }
}
