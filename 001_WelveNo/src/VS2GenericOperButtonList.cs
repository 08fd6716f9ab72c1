/*
 * Rebuilds the row of operation buttons for an info panel. Show returns the old buttons to the
 * pool, takes one pooled prefab per OperButtonInfo and configures it, then reorders the children
 * so the buttons come first and the other children follow. Buttons are recognized only by the
 * child name "GenericOperButton".
 */
using UnityEngine;

using AlviTec;

public class VS2GenericOperButtonList : MonoBehaviour
{
    public GameObject prefabOperButton;

    Color _orginTitleColor = Color.white;

    void Awake()
    {
        // Children already in the layout with the button name are destroyed once at start, so only
        // buttons made by Show remain.
        for (int i = transform.childCount - 1; i >= 0; --i)
        {
            if (transform.GetChild(i).name == "GenericOperButton")
            {
                GameObject.Destroy(transform.GetChild(i).gameObject);
            }
        }
    }
    // 外部播散消息，allclient和本地谁,自己调用
    // 播散一组这个,斩断原来的所有关系
    public void Show(VS2GenericInfoMainPanel panelInfo, OperButtonInfo[] buttonInfos)
    {
        for (int i = transform.childCount - 1; i >= 0; --i)
        {
            if (transform.GetChild(i).name == "GenericOperButton")
            {
                CibaGameObjectPool.Free(transform.GetChild(i).gameObject);
            }
        }
        // A null array just clears the old buttons.
        if (buttonInfos != null)
        {
            for (int i = 0; i < buttonInfos.Length; i++)
            {
                var button = CibaGameObjectPool.Get(prefabOperButton);
                button.transform.SetParent(transform);
                button.transform.localScale = Vector3.one;
                if (button != null)
                {
                    var b = button.GetComponent<VS2GenericOperButton>();
                    b.Show(panelInfo, buttonInfos[i]);
                }
            }
        }
        // n counts down once per original child, while i advances only past buttons. A non-button
        // is moved to the end and the next child slides into index i. For example, [Label, Btn,
        // Btn] becomes [Btn, Btn, Label].
        for (int i = 0, n = transform.childCount; n > 0; --n)
        {
            if (transform.GetChild(i).name != "GenericOperButton")
            {
                transform.GetChild(i).SetAsLastSibling();
            }
            else
            {
                ++i;
            }
        }
    }
}
