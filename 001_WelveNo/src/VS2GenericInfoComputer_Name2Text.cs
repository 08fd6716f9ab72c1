/*
 * Sets a Text label for the shown item on each MC_Show broadcast. Base skills and turrets get a
 * localized type label, assembled units get a name from the "AssembleUnit" table, and every other
 * type, including Unit and Base, gets a name from the "Unit" table.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfoComputer_Name2Text : MonoBehaviour
{
    Text textName;

    void Awake()
    {
        // Cached once so MC_Show does not look the component up on every refresh.
        textName = GetComponent<Text>();
    }
    // 消息来自面板总刷新
    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == GenericType.BaseSkill)
        {
            textName.text = CibaLocalization.Get("GenericType", "BaseSkill");
        }
        else if (source.type == GenericType.Turret)
        {
            textName.text = CibaLocalization.Get("GenericType", "Turret");
        }
        else if (source.type == GenericType.CustomUnit || source.type == GenericType.PrefabUnit)
        {
            textName.text = CibaLocalization.GetCore("AssembleUnit", source.name);
        }
        else
        {
            textName.text = CibaLocalization.GetCore("Unit", source.name);
        }
    }
}
