/*
 * Loads prefab unit definitions and turns one of them into a unit record plus its parts for a
 * player. CreateUnitAndParts registers the unit first, then builds one part per Root or Slot
 * element and links each one into the unit by id.
 */
using System.Xml;

public class PrefabUnitDefine
{
    private static System.Collections.Generic.Dictionary<string, XmlDocument> _dict;

    /// <summary>
    /// Returns false when loading throws or yields null; otherwise _dict holds every definition
    /// keyed by name.
    /// </summary>
    public static bool Init()
    {
        try
        {
            _dict = CibaResourceManager.instance.LoadAllXmlDoc("Data/Define/PrefabUnit", true);
        }
        catch (System.Exception e)
        {
            CibaLog.Error("PrefabUnit Init fail: " + e.Message, e.StackTrace);
            return false;
        }
        if (_dict == null)
        {
            CibaLog.Error("PrefabUnit Init fail(null)");
            return false;
        }
        return true;
    }

    public static DataPrefabUnit CreateUnitAndParts(PlayerData player, string prefabUnitName, int level, int star)
    {
        XmlDocument doc;
        // An unknown name returns null before anything is added to the player.
        if (!_dict.TryGetValue(prefabUnitName, out doc))
        {
            CibaLog.Warning("PrefabUnitDefine.CreateUnitAndParts: define is not found: " + prefabUnitName);
            return null;
        }
        DataPrefabUnit pud = new DataPrefabUnit() { prefabUnitName = prefabUnitName, level = level, star = star };
        player.prefabUnits.AddInList(pud);
        // The union query returns Root and Slot elements at any depth in document order; if there
        // are several Root elements, the last one sets rootId.
        var nodes = doc.SelectNodes("//Root|//Slot");
        foreach (XmlElement node in nodes)
        {
            string name = CibaXmlUtils.ReadAttrStr(node, "name", string.Empty);
            string slotName = CibaXmlUtils.ReadAttrStr(node, "slotName", string.Empty);
            bool fromDesign = CibaXmlUtils.ReadAttrBool(node, "fromDesign", false);
            int quality = CibaXmlUtils.ReadAttrInt(node, "quality", -1);
            bool isRoot = false;
            if (node.Name == "Root")
            {
                isRoot = true;
            }
            DataPart p = null;
            // fromDesign ignores quality; otherwise a quality outside 0 to 4, including the
            // default -1, falls back to the part's default quality.
            if (fromDesign)
                p = InfoPartDesign.CreatePartData(name);
            else if (quality < 0 || quality > 4)
                p = PartRandom.CreatePart_DefaultQPI(name);
            else
                p = PartRandom.CreatePart_NameQuality(name, quality, -1);
            // A part that cannot be created is skipped, which leaves its slot out of the unit.
            if (p == null)
                continue;
            p.level = level;
            p.star = star;
            player.parts.AddInList(p);
            p.installOn = 99999;
            if (isRoot)
            {
                pud.rootId = p.id;
            }
            else
            {
                pud.slots.Add(new DataAssembleUnit.SSlot() { id = p.id, name = slotName });
            }
        }
        return pud;
    }
}
