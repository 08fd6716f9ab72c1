/*
 * Shows one player item row and runs its use button. Show reads the stored count and the item
 * info, fills text, colours and icon, and picks an IPlayerItemUse: a Lua-backed one, an instance
 * of the class named PlayerItemUse_ plus the item name, or none. The check, click and error
 * handlers registered in Awake allow use only with a count of at least one, run the item's use,
 * and show the error text above the button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AlviTec;
using WelveNo;
using LuaInterface;

public class ItemInfoPanel : MonoBehaviour
{
    public Text textDesc;
    public Text textName;
    public Text textCount;
    public Image imageIcon;
    public Image imageQuality;
    public CibaNetButton buttonUse;

    private string itemName;
    private IPlayerItemUse itemUse;

    private void Awake()
    {
        buttonUse.AddListener(
            OnClickUse,
            OnCheckUse,
            OnClickError);
    }

    public void Show(string itemName, ItemListPanel list)
    {
        this.itemName = itemName;
        var data = WorldData.items.Get(itemName);
        var info = InfoPlayerItem.Get(itemName);

        // A missing stored entry counts as zero.
        textCount.text = CibaLocalization.FormatType("Default", "PlayerItemCountTextFormat", data == null ? 0 : data.amount);
        textName.text = CibaLocalization.Get("PlayerItem", itemName);
        textName.color = Common.normalColors[info.quality];
        textDesc.text = CibaLocalization.Get("PlayerItemDesc", itemName);
        imageQuality.color = Common.normalColors[info.quality];
        // Quality 0 hides the quality frame, though it is still coloured.
        imageQuality.enabled = info.quality > 0;
        
        imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/PlayerItemIcon", itemName);
        if (imageIcon.sprite == null)
            imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "Unknown");
        
        if (info.useEnable == false)
        {
            itemUse = null;
            buttonUse.gameObject.SetActive(false);
        }
        else
        {
            if (info.luaUse == true)
            {
                itemUse = new PlayerItemUseLua(itemName);
            }
            else
            {
                try
                {
                    // For example, item FastFightToken resolves PlayerItemUse_FastFightToken; if
                    // Type.GetType finds no such type it returns null, CreateInstance throws, and
                    // the item has no use handler while the button stays visible.
                    itemUse = (IPlayerItemUse)Activator.CreateInstance(Type.GetType("PlayerItemUse_" + itemName));
                }
                catch
                {
                    itemUse = null;
                    CibaLog.Info("ItemInfoPanel: Create ItemUse fail: " + itemName);
                }
            }

            buttonUse.gameObject.SetActive(true);
            buttonUse.UpdateState();
        }
    }

    private void _Refresh()
    {
        var data = WorldData.items.Get(itemName);
        var info = InfoPlayerItem.Get(itemName);
        textCount.text = CibaLocalization.FormatType("Default", "PlayerItemCountTextFormat", data == null ? 0 : data.amount);
    }

    private bool OnCheckUse(CibaButton button)
    {
        // The count check comes first and sets the message OnClickError shows; with no use handler
        // the check then passes.
        if (WorldData.items[itemName] < 1)
        {
            button.errorMsg = CibaLocalization.FormatSceneType("Msg", "AmountNoEnough", CibaLocalization.Get("PlayerItem", itemName));
            return false;
        }

        return itemUse == null || itemUse.UseCheck(buttonUse);
    }

    private void OnClickUse(CibaButton button)
    {
        if (itemUse != null)
        {
            itemUse.Use(buttonUse);
        }
        // Only the count text is refreshed after use; name, icon and button visibility keep what
        // Show set.
        _Refresh();
    }

    private void OnClickError(CibaButton button)
    {
        var pos = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, new Vector2(0f, 1f), 0f);
        if (button.errorMsg != null)
        {
            CibaPopupTextWindow.ShowMsg(button.errorMsg, pos, 3);
        }
    }
}
