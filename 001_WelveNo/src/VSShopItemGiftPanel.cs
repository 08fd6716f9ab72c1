/*
 * Shop entry variant that shows a product's contents as a grid of reward items instead of a text
 * list. It overrides _SetState, which the base Init calls once the shop and attrDict are set. The
 * base Update still drives visibility, state text and the buy button afterwards. Each product
 * parameter node becomes an IReward through _Reward, and unparsable nodes are dropped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using WelveNo;
using CibaButton = AlviTec.CibaButton;
using CibaFullScreenBlock = AlviTec.CibaFullScreenBlock;
using System.IO;

public class VSShopItemGiftPanel : VSShopItemPanel
{
    public RewardGridListPanel  panelRewardList;
    

    /// <summary>
    /// A node without "class" yields null. Defaults are an empty name, amount 1 and quality -1, and
    /// a present amount or quality must parse as an int or int.Parse throws. Example: class="Gold",
    /// amount="500" calls CreateForShop("Gold", "", 500, -1, Special).
    /// </summary>
    IReward _Reward(CibaTPXmlParam p)
    {
        string rewardClass = string.Empty;
        string rewardName = string.Empty;
        int amount = 1;
        int quality = -1;

        if (!p.ContainsKey("class")) {
            return null;
        }

        rewardClass = (string)p["class"];
        if (p.ContainsKey("name")) {
            rewardName = (string)p["name"];
        }
        if (p.ContainsKey("amount")) {
            amount = int.Parse((string)p["amount"]);
        }
        if (p.ContainsKey("quality")) {
            quality = int.Parse((string)p["quality"]);
        }

        return RewardFactory.CreateForShop(rewardClass, rewardName, amount, quality, RewardPartMode.Special);
    }

    protected override void _SetState()
    {
        panelRecommend.SetActive(shop.infoShopProduct.isRecommend);
        textName.text = CibaLocalization.Format(LocalizationType.Config, "Shop", shop.infoShopProduct.name, attrDict);
        textName.color = Common.normalColors[shop.infoShopProduct.quality];
        // Both imageQuality and imageIcon are optional on this prefab, hence the null checks.
        if (imageQuality != null) {
            imageQuality.color = Common.normalColors[shop.infoShopProduct.quality];
        }

        if (imageIcon != null) {
            // The icon is first looked up by name in "GUI/ShopIcon". If that fails, the icon
            // string is split into a folder and a file name, so "GUI/Items/Sword" loads "Sword"
            // from "GUI/Items".
            imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/ShopIcon", shop.infoShopProduct.icon);
            if (imageIcon.sprite == null) {
                imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>(Path.GetDirectoryName(shop.infoShopProduct.icon), Path.GetFileName(shop.infoShopProduct.icon));
            }
        }
        textDesc.text = CibaLocalization.Format(LocalizationType.Config, "ShopDesc", shop.infoShopProduct.name, attrDict);

        // With no parameter list the grid is left as it is; nodes for which no reward was created
        // are skipped.
        if (shop.infoShopProduct.paramList != null) {
            List<IReward> list = new List<IReward>();
            
            for (int i = 0; i < shop.infoShopProduct.paramList.Length; i++) {
                IReward reward = _Reward(shop.infoShopProduct.paramList[i]);
                if (reward != null) {
                    list.Add(reward);
                }
            }
            panelRewardList.Show(list);
        }

        textState.text = shop.GetStateDesc();
        // Hiding here only sets the start state; the base Update shows or hides it again every
        // frame.
        if (textState.text == string.Empty) {
            textState.gameObject.SetActive(false);
        }

        textCornerMark.text = shop.GetCornerMark();
        buttonBuy.textTitle.text = shop.GetButtonTitle();
        buttonBuy.UpdateState();
    }
}
