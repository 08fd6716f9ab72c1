/*
 * Drives one product row in the shop: name, icon, description, state, price and the buy and
 * description buttons for a Shop. Init must run before Start. It wires the buttons, stores the
 * shop, builds attrDict (values substituted when formatting localized shop texts) and calls the
 * virtual _SetState. Update then keeps visibility, state, price and the buy button in step with
 * the shop every frame. Buying goes through the button's check, click and error callbacks, which
 * share the button's errorMsg field.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections.Generic;
using WelveNo;
using CibaButton = AlviTec.CibaButton;
using CibaFullScreenBlock = AlviTec.CibaFullScreenBlock;

public class VSShopItemPanel: MonoBehaviour
{
    public Text                 textName;
    public Text                 textDesc;
    public Text                 textState;
    public Text                 textPrice;
    public Text                 textCornerMark;
    public Image                imageIcon;
    public Image                imageQuality;

    public GameObject           panelRecommend;

    public CibaNetButton        buttonBuy;
    public Button               buttonDesc;

    /// <summary>
    /// Set only by Init; Start, Update and every callback dereference it.
    /// </summary>
    public Shop                 shop {get; private set;}

    /// <summary>
    /// Keys are either "IAPProduct.&lt;class&gt;[.&lt;type&gt;]" for IAP products or the purchase
    /// controller's entries otherwise; every localized Format call on this row passes it.
    /// </summary>
    protected Dictionary<string, string> attrDict = new Dictionary<string, string>();

    public void Init(Shop shop)
    {
        buttonBuy.AddListener(OnBuyClick, OnBuyCheck, OnBuyError);
        buttonDesc.onClick.AddListener(OnDescClick);
        this.shop = shop;

        // For IAP products each parameter node with a "class" adds one key, and amount defaults to
        // "1". Example: class="Gem", type="Blue", amount="50" gives "IAPProduct.Gem.Blue" = "50".
        // A later node with the same key overwrites the earlier value.
        if (shop.infoShopProduct.costType == ShopCostType.IAP) {
            if (shop.infoShopProduct.paramList != null) {
                for (int i = 0; i < shop.infoShopProduct.paramList.Length; i++) {
                    CibaTPXmlParam node = shop.infoShopProduct.paramList[i];
                    if (node.ContainsKey("class")) {
                        string str = "IAPProduct." + (string)node["class"];
                        if (node.ContainsKey("type")) {
                            str += "." + (string)node["type"];
                        }
                        string value = "1";
                        if (node.ContainsKey("amount")) {
                            value = (string)node["amount"];
                        }
                        if (attrDict.ContainsKey(str)) {
                            attrDict[str] = value;
                        }
                        else {
                            attrDict.Add(str, value);
                        }
                    }
                }
            }
        }
        else {
            foreach (KeyValuePair<string, CibaTPString> kv in shop.infoShopProduct.infoPurchaseController) {
                // Any exception from converting or adding an entry is ignored. A duplicate key
                // therefore keeps its first value and does not stop the loop.
                try {
                    attrDict.Add(kv.Key, (string)kv.Value);
                }
                catch (Exception) {
                }
            }
        }

        _SetState();
    }

    /// <summary>
    /// Same parsing rules as the gift panel's version, but returns the reward's description text,
    /// or an empty string when there is no "class" or no reward is created.
    /// </summary>
    string _Reward(CibaTPXmlParam p)
    {
        string rewardClass = string.Empty;
        string rewardName = string.Empty;
        int amount = 1;
        int quality = -1;

        if (!p.ContainsKey("class")) {
            return string.Empty;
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

        IReward reward = RewardFactory.CreateForShop(rewardClass, rewardName, amount, quality, RewardPartMode.Special);
        if (reward == null) {
            return string.Empty;
        }
        else {
            return reward.desc;
        }
    }

    protected virtual void _SetState()
    {
        panelRecommend.SetActive(shop.infoShopProduct.isRecommend);

        // Products bought through PurchaseCommonReward take their name, icon and description from
        // the reward the controller creates. If it creates none, those three are left unchanged.
        if (shop.infoShopProduct.infoPurchaseController != null && shop.infoShopProduct.infoPurchaseController.name == "PurchaseCommonReward") {
            imageQuality.color = Common.normalColors[shop.infoShopProduct.quality];
            textName.color = Common.normalColors[shop.infoShopProduct.quality];
            IReward reward = (shop.purchaseController as PurchaseCommonReward).CreateReward();
            if (reward != null) {
                textName.text = reward.nameText;
                imageIcon.sprite = reward.image;
                textDesc.text = reward.desc;
            }
        }
        else {
            textName.text = CibaLocalization.Format(LocalizationType.Config, "Shop", shop.infoShopProduct.name, attrDict);
            textName.color = Common.normalColors[shop.infoShopProduct.quality];

            imageQuality.color = Common.normalColors[shop.infoShopProduct.quality];
            // Icon lookup: by name in "GUI/ShopIcon" first, then the icon string split into folder
            // and file name.
            imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/ShopIcon", shop.infoShopProduct.icon);
            if (imageIcon.sprite == null) {
                imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>(Path.GetDirectoryName(shop.infoShopProduct.icon), Path.GetFileName(shop.infoShopProduct.icon));
            }

            if (shop.infoShopProduct.costType == ShopCostType.IAP) {
                if (shop.infoShopProduct.paramList != null) {
                    string result = string.Empty;
                    // A space is added only once the text so far is non-empty, so an empty first
                    // description adds none. Example: descriptions "A", "", "B" build "A" then "A
                    // " then "A  B". The whole list is then wrapped by the "RewardListStr_Get"
                    // format.
                    for (int i = 0; i < shop.infoShopProduct.paramList.Length; i++) {
                        if (result != string.Empty) {
                            result += " ";
                        }
                        result += _Reward(shop.infoShopProduct.paramList[i]);
                    }
                    result = CibaLocalization.Format(LocalizationType.Config, "Default", "RewardListStr_Get", new object[] { result });
                    textDesc.text = result;
                }
                else {
                    textDesc.text = CibaLocalization.Format(LocalizationType.Config, "ShopDesc", shop.infoShopProduct.name, attrDict);
                }
            }
            else {
                textDesc.text = CibaLocalization.Format(LocalizationType.Config, "ShopDesc", shop.infoShopProduct.name, attrDict);
            }
        }

        textState.text = shop.GetStateDesc();
        if (textState.text == string.Empty) {
            textState.gameObject.SetActive(false);
        }

        textCornerMark.text = shop.GetCornerMark();
        buttonBuy.textTitle.text = shop.GetButtonTitle();
        buttonBuy.UpdateState();
    }

    void Start()
    {
        // Only the panel's own active flag is switched off. Once inactive it gets no Update, so
        // nothing in this class reactivates it.
        if (!shop.IsShow()) {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (!shop.IsShow()) {
            gameObject.SetActive(false);
        }

        // activeSelf is checked before each SetActive so the state only changes when it has to;
        // the state text is shown exactly when GetStateDesc is non-empty.
        textState.text = shop.GetStateDesc();
        if (textState.text != string.Empty) {
            if (!textState.gameObject.activeSelf) {
                textState.gameObject.SetActive(true);
            }
        }
        else {
            if (textState.gameObject.activeSelf) {
                textState.gameObject.SetActive(false);
            }
        }

        // Price and buy button appear together only while the shop reports IsEnable.
        if (shop.IsEnable()) {
            if (!textPrice.gameObject.activeSelf) {
                textPrice.gameObject.SetActive(true);
            }
            if (!buttonBuy.gameObject.activeSelf) {
                buttonBuy.gameObject.SetActive(true);
            }
        }
        else {
            if (textPrice.gameObject.activeSelf) {
                textPrice.gameObject.SetActive(false);
            }
            if (buttonBuy.gameObject.activeSelf) {
                buttonBuy.gameObject.SetActive(false);
            }
        }

        textCornerMark.text = shop.GetCornerMark();

        if (buttonBuy.gameObject.activeSelf) {
            buttonBuy.UpdateState();
        }
    }

    /// <summary>
    /// Check callback of the buy button. It first refreshes the price text: game-resource cost with
    /// a currency icon prefix, IAP store symbol plus price when the price is above 0, otherwise a
    /// single space. It then returns PurchaseCheck, which writes the failure reason into
    /// button.errorMsg for OnBuyError.
    /// </summary>
    bool OnBuyCheck(CibaButton button)
    {
        textPrice.gameObject.SetActive(shop.IsEnable());
        if (shop.IsEnable()) {
            if (shop.infoShopProduct.costType == ShopCostType.GameResource) {
                textPrice.text = shop.gameCost.ToString(CibaAmount.Format.Currency, " ", true, false, AmountStringFormat.PrefixInlineIcon);
            }
            else if (shop.infoShopProduct.costType == ShopCostType.IAP) {
                var priceinfo = CibaAppTool.IAPGetProductPrice(shop.infoShopProduct.iapProductId);
                if (priceinfo.price > 0) {
                    textPrice.text = priceinfo.priceSymbol + priceinfo.price;
                }
                else {
                    textPrice.text = " ";
                }
            }
            else {
                textPrice.text = " ";
            }
        }
        return shop.PurchaseCheck(out button.errorMsg);
    }

    void OnBuyError(CibaButton button)
    {
        // Nothing is shown for a null or empty message; otherwise the text pops up above the
        // button for 3 seconds.
        if (button.errorMsg != null && button.errorMsg != string.Empty) {
            var popupPosition = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, new Vector2(0, 1), 0);
            CibaPopupTextWindow.ShowMsg(button.errorMsg, popupPosition, 3.0f);
        }
    }

    public void OnBuyClick(CibaButton button)
    {
        // The check is repeated here because the click handler itself can purchase; a failure
        // leaves errorMsg set and returns without buying.
        if (!shop.PurchaseCheck(out button.errorMsg)) {
            return;
        }

        if (shop.infoShopProduct.showConfirmBox) {
            string msg = string.Empty;
            // The confirmation text is the "ShopDetail" entry when one exists. Otherwise it joins
            // the name and "ShopDesc" texts. Either way "ConfirmPurchase" is appended on its own
            // line.
            if (string.Empty != CibaLocalization.GetEmptyIfNull(LocalizationType.Config, "ShopDetail", shop.infoShopProduct.name)) {
                msg = CibaLocalization.Format(LocalizationType.Config, "ShopDetail", shop.infoShopProduct.name, attrDict) + "\n" + CibaLocalization.GetUI("ConfirmPurchase");
            }
            else {
                msg = CibaLocalization.Format(LocalizationType.Config, "Shop", shop.infoShopProduct.name, attrDict)
                    + "\n" + CibaLocalization.Format(LocalizationType.Config, "ShopDesc", shop.infoShopProduct.name, attrDict)
                    + "\n" + CibaLocalization.GetUI("ConfirmPurchase");
            }

            VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
            CibaModalDialogManager.ShowWindow_MessageBoxYesNo()
                .ShowMsgWithText(msg)
                .ShowYes("ButtonBuy")
                .ShowNo("ButtonCancel")
                .SetExitCallback(ModalDialogExitCode.Yes, (md) => {
                    // Purchase runs only when the dialog exits with Yes; cancelling does nothing.
                    shop.Purchase();
                });
        }
        else {
            shop.Purchase();
        }
    }

    public void OnDescClick()
    {
        var popupPosition = CibaPopupWindowHelper.GetPopupWorldPoint(buttonDesc.transform as RectTransform, new Vector2(0, 1.25f), 0);
        
        // For a common-reward product the popup shows the reward's info text. For other products
        // "ShopDetail" is tried, then "ShopDesc", and when both are empty no popup is shown.
        if (shop.infoShopProduct.infoPurchaseController != null && shop.infoShopProduct.infoPurchaseController.name == "PurchaseCommonReward") {
            IReward reward = (shop.purchaseController as PurchaseCommonReward).CreateReward();
            if (reward != null) {
                CibaPopupFixWidthWindow.ShowMsg(reward.infoDesc, popupPosition);
            }
        }
        else {
            if (string.Empty != CibaLocalization.GetEmptyIfNull(LocalizationType.Config, "ShopDetail", shop.infoShopProduct.name)) {
                CibaPopupFixWidthWindow.ShowMsg(CibaLocalization.Format(LocalizationType.Config, "ShopDetail", shop.infoShopProduct.name, attrDict), popupPosition);
            }
            else if (string.Empty != CibaLocalization.GetEmptyIfNull(LocalizationType.Config, "ShopDesc", shop.infoShopProduct.name)) {
                CibaPopupFixWidthWindow.ShowMsg(CibaLocalization.Format(LocalizationType.Config, "ShopDesc", shop.infoShopProduct.name, attrDict), popupPosition);
            }
            
        }
    }
}
