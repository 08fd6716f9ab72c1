/*
 * Picks the sprite for a generic item's icon each time the panel broadcasts MC_Show, choosing an
 * asset folder by the source's type and a key from its name. Lookups fall back in steps: a
 * faction-specific unit icon, then the plain unit icon, then the shared "Unknown" icon, so a
 * non-empty source always ends with some sprite.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class VS2GenericInfoComputer_Icon : MonoBehaviour
{
    // 消息来自面板总刷新
    public void MC_Show(VS2GenericSource source)
    {
        if (source.isEmpty)
        {
            // An empty source still shows an image, the "None" icon, rather than being hidden.
            GetComponent<Image>().enabled = true;
            GetComponent<Image>().sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "None");
            return;
        }

        // Clearing first means a type that matches no branch below ends on the "Unknown" icon
        // instead of keeping the previous item's sprite.
        GetComponent<Image>().sprite = null;
        GetComponent<Image>().enabled = true;
        if (source.type == GenericType.Unit || source.type == GenericType.Turret || source.type == GenericType.Base)
        {
            var iconext = source.name;
            // A faction look index other than 0 is appended to the key. For example, name X with
            // look 2 asks for "X_2", and if that asset is missing the lookup falls back to "X".
            if (Common.factions[source.player.faction].defaultPartLooks != 0)
                iconext += "_" + Common.factions[source.player.faction].defaultPartLooks;
            GetComponent<Image>().sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/UnitIcon", iconext);
            if (GetComponent<Image>().sprite == null)
                GetComponent<Image>().sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/UnitIcon", source.name);
        }
        else if (source.type == GenericType.BaseSkill)
        {
            GetComponent<Image>().sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/SkillIcon", source.name);
        }
        else if (source.type == GenericType.CustomUnit)
        {
            // Custom units are keyed by the unit's own unitName, while prefab units below use the
            // source name in the same folder.
            GetComponent<Image>().sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CustomUnitIcon", source.unit.unitName);
        }
        else if (source.type == GenericType.PrefabUnit)
        {
            GetComponent<Image>().sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CustomUnitIcon", source.name);
        }

        if (GetComponent<Image>().sprite == null)
        {
            GetComponent<Image>().sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "Unknown");
        }
    }
}
