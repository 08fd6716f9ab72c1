/*
 * Colors a type badge image by what the source is. Among plain units, bosses and elites get two
 * quality colors and the rest get a fixed color, while custom and prefab units share the boss
 * quality color. Empty sources hide the badge.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class VS2GenericInfoComputer_TypeColor : MonoBehaviour
{
    VS2GenericSource _source;

    // 消息来自面板总刷新
    public void MC_Show(VS2GenericSource source)
    {
        _source = source;
        if (source.isEmpty)
        {
            GetComponent<Image>().enabled = false;
            return;
        }

        // Types not handled below, such as Base or Turret, keep the color left from an earlier
        // call.
        GetComponent<Image>().enabled = true;
        if (source.type == GenericType.Unit)
        {
            // The boss test runs first, so a name that passes both tests gets the boss color.
            if (VSUtils.IsBoss(source.name))
            {
                GetComponent<Image>().color = Common.qualityColors[5];
            }
            else if (VSUtils.IsElite(source.name))       // boss这里判断一下精英
            {
                GetComponent<Image>().color = Common.qualityColors[3];
            }
            else
            {
                GetComponent<Image>().color = new Color(0.2784314f, 0.8509804f, 0.27058825f);
            }
        }
        else if (source.type == GenericType.CustomUnit || source.type == GenericType.PrefabUnit)
        {
            GetComponent<Image>().color = Common.qualityColors[5];
        }
    }
}
