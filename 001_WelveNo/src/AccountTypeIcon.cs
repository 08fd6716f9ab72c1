/*
 * Loads a sprite named "AccountType" plus the type's name from the GUI/CommonIcon resources and
 * puts it on this object's Image.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示账户类型的图标
/// </summary>
public class AccountTypeIcon : MonoBehaviour
{
    private Image image;

    public void Awake()
    {
        image = GetComponent<Image>();
    }

    public void Show(AccountType type)
    {
        image.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "AccountType" + type);
    }
}
