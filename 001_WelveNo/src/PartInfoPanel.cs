/*
 * Shows the details of one part in a popup panel, together with helpers for the popup windows, the
 * main attribute rows, the skill icons and part filtering. Show, ShowWithGrid and ShowPVPView
 * store the data and resolve a Part before calling _Refresh(true). That Part comes from the
 * player's source list when the data is installed, or is a display-only instance otherwise.
 * _Refresh fills the name, affixes, type line, costs and description, then the attribute and skill
 * lists from a shared PartInfoCollector, and clamps the panel inside its parent. Refresh(false)
 * redraws the same Part and bounces the level label when the level changed. _Clear destroys a Part
 * only when it has no unit.
 */
using UnityEngine;
using System.Collections.Generic;
using AlviTec;
using UnityEngine.UI;
using CString;
using System;
using DG.Tweening;

public class PartInfoPanel : MonoBehaviour
{   
    public Text      textPartType;
    public Text      textName;
    public Text      textPreAffix;
    public Text      textPostAffix;
    public Text      textLevel;
    public Text      textLevelAdd;
    public Text      textPowerCost;
	public Text      textScore;
	public Text      textSellPrice;
	public Text      textLevelUpCost;

    public Text      textRemark;
    public Text      textDesc;

    /// <summary>
    /// Bounced down and back in _Refresh when the shown level changes; its original and lowered top
    /// offsets are cached in Awake.
    /// </summary>
    public RectTransform rtLevelRect;

	/// <summary>
	/// Hidden on every _Refresh; nothing in this panel turns it on.
	/// </summary>
	public GameObject panelDesignIcon;

    /// <summary>
    /// Visible only when _flag has BatteryInstallState and the part data has installOn above zero.
    /// </summary>
    public GameObject panelStateInstall;

    public GameObject     panelShowPanel;
    /// <summary>
    /// Optional; when assigned, it is shown only if _showPartGrid is set, as an empty grid when
    /// there is nothing to display.
    /// </summary>
    public PartGridButton partGridButton;
    public PartAttributeListPanel panelAttributeList;
    public PartMainAttrListPanel panelMainAttrList;
    public PartSkillListPanel    panelSkillList;
	public PartInfoOperButtonList   buttonList;

    /// <summary>
    /// Either a Part taken from the player's source list or one made by CreateSinglePartForShow;
    /// _Clear destroys it when it has no unit.
    /// </summary>
    private Part      _part;
    private DataPart  _partData;
    /// <summary>
    /// Stored by the Show methods and exposed through userData; it is not read inside this panel.
    /// </summary>
    private object    _userData;
    /// <summary>
    /// Owner whose source list supplies installed parts; ShowEmpty sets it to null, so a later
    /// Refresh(true) builds a display-only part.
    /// </summary>
    private PlayerData _player;
    /// <summary>
    /// True only after ShowWithGrid; the other Show methods reset it to false.
    /// </summary>
    private bool       _showPartGrid;

    public Part part{ get { return _part; } }
    public object userData { get { return _userData; } }
    public DataPart partData { get { return _partData; } }


    /// <summary>
    /// Reused on every refresh: it is cleared, filled by the part and its char list, then read by
    /// the main attribute and attribute list panels.
    /// </summary>
    private PartInfoCollector _partInfoText = new PartInfoCollector();

    
    /// <summary>
    /// Bit flags chosen by the caller of Show; ShowPVPView and ShowWithGrid reset them to None,
    /// while ShowEmpty keeps the previous value.
    /// </summary>
    private PartInfoShowFlag _flag;


    void Awake()
    {
		// The lowered position is 70 units below the original top offset; for example, an
		// offsetMax.y of 0 bounces down to -70 and back.
		levelRectOffsetYOrign = rtLevelRect.offsetMax.y;
		levelRectOffsetYDest = rtLevelRect.offsetMax.y-70.0f;
    }

    void Start()
    {

	}

    /// <summary>
    /// A part with a unit is left in place, and one without a unit is destroyed along with its
    /// GameObject. Setting _oldLevel to -1 makes a later non-reload refresh treat the level as
    /// changed.
    /// </summary>
    private void _Clear()
    {
        if (_part != null && _part.unit == null)
        {
			Destroy (_part.gameObject);
        }
        _part = null;
		_oldLevel = -1;
    }

    void Update()
    {

    }

    /// <summary>
    /// With reload, the Part is rebuilt from the stored _partData. Unlike the Show methods, this
    /// path takes an installed part from the player only when _player is not null. Without reload,
    /// the current Part is only redrawn, which is how level-up handlers update the popup and play
    /// the level bounce.
    /// </summary>
    public void Refresh( bool reload = false )
    {
        if (reload)
        {
            _Clear();
            if (_partData == null)
            {
                panelShowPanel.SetActive(false);
            }
            else
            {
                panelShowPanel.SetActive(true);

                if(_partData.installOn > 0 && _player != null )
                {
                    _part  = _player.sourceList.GetPart(_partData);
                }
                else
                {
                    _part = Part.CreateSinglePartForShow(_partData);
                }
            }
        }
        _Refresh( reload );
    }

	/// <summary>
	/// Level drawn on the previous refresh, or -1 after _Clear; comparing against it decides
	/// whether the level label animates.
	/// </summary>
	private int _oldLevel = -1;
	private float levelRectOffsetYOrign;
	private float levelRectOffsetYDest;

    /// <summary>
    /// Reads the part through _part and _partData and writes every visible field. When there is
    /// nothing to show and partGridButton is unassigned, it returns without touching
    /// panelShowPanel.
    /// </summary>
    private void _Refresh(bool reload)
    {
        if (_partData == null || _part == null)
        {
            if (partGridButton != null)
            {
                panelShowPanel.SetActive(false);
                if (_showPartGrid)
                {
                    partGridButton.gameObject.SetActive(true);
                    partGridButton.ShowEmpty();
                }
                else
                {
                    partGridButton.gameObject.SetActive(false);
                }
            }
            return;
        }

        if (panelStateInstall != null)
        {
            // The bitwise AND is above zero only when the BatteryInstallState bit is set in _flag.
            panelStateInstall.SetActive(((_flag & PartInfoShowFlag.BatteryInstallState) > 0) && _partData.installOn > 0);
        }

        if ( panelDesignIcon != null )
        {
			panelDesignIcon.SetActive (false);
        }

        panelShowPanel.SetActive(true);

        string preAffix  = string.Empty;
        string postAffix = string.Empty;
        // Affixes are gathered first so they can take the same quality color as the name below.
        this._GetAffix(ref preAffix, ref postAffix);

        string designName;
        string designType;

        designName = _partData.name;
        // The shown name is the core localization of the data name under the part type category,
        // not the raw data name.
        designType = CibaLocalization.GetCore(_part.partType.ToString(), designName);

        textName.text = designType;
		// The part quality indexes Common.qualityColors directly, so it must be within that array.
		Color nameColor = Common.qualityColors [_part.quality];
        textName.color = nameColor;
        if (preAffix != string.Empty)
        {
            textPreAffix.gameObject.SetActive(true);
            textPreAffix.text = preAffix;
            textPreAffix.color = nameColor;
        }
        else
        {
            textPreAffix.gameObject.SetActive(false);
        }

        if (postAffix != string.Empty)
        {
            textPostAffix.gameObject.SetActive(true);
            textPostAffix.text = postAffix;
            textPostAffix.color = nameColor;
        }
        else
        {
            textPostAffix.gameObject.SetActive(false);
        }

        PartSub subType = _partData.sub;
        string  subTypeText = CibaLocalization.Get("PartSub", subType.ToString());

        // Weapons add their attack mode to the type line; this expects partImp to be a Weapon for
        // every part of type Weapon.
        if (_partData.type == PartType.Weapon )
        {
            var weapon = part.partImp as Weapon;
            var mode = weapon.weaponInfo.attackModeDesc;
            subTypeText += " " + CibaLocalization.Get("AttackModeDesc", mode.ToString());
        }

        // The sub-type mark is added only when a localization entry exists for this part name.
        string subMark = CibaLocalization.GetEmptyIfNull(CibaLocalization.Core, "PartSubMark", _partData.name);
        if ( !string.IsNullOrEmpty(subMark) )
        {
            subTypeText += " " + subMark;
        }

        textPartType.text = subTypeText;

        // A cost of zero or less leaves the power line blank instead of showing a zero.
        if ( part.powerCost > 0 )
        {
            textPowerCost.text = CibaLocalization.Get("PowerCost")+" "+part.powerCost;
        }
        else
        {
            textPowerCost.text = string.Empty;
        }

        // The bounce plays only on a redraw (not a reload) when the level changed. The rect moves
        // from the origin to 70 units lower in 0.1s and back, using two yoyo loops for 0.2s in
        // all. The delayed call swaps the text at 0.1s, the lowest point. Both use unscaled time,
        // so they still run with Time.timeScale at 0.
        if (!reload && _part.level != _oldLevel)
        {
            DOVirtual.Float(levelRectOffsetYOrign, levelRectOffsetYDest, 0.1f, (f) =>
            {
                rtLevelRect.offsetMax = new Vector2(rtLevelRect.offsetMax.x, f);
            }).SetUpdate(true).SetLoops(2, LoopType.Yoyo);

            DOVirtual.DelayedCall(0.1f, () =>
            {
                // The panel may have been cleared or hidden during the 0.1s delay, which sets
                // _part to null.
                if (_part == null) return;
                textLevel.text = _part.level + string.Empty;
                textLevelAdd.text = AttributeValueFmt.IntAddOnly(_part.levelAdd);
            }, true);
						
        }
        else
        {
			textLevel.text = _part.level + string.Empty;
			textLevelAdd.text = AttributeValueFmt.IntAddOnly(_part.levelAdd);
        }
        // Recorded in both branches so the next redraw compares against the level just drawn.
        _oldLevel = _part.level;
        
		if ( textSellPrice != null) {
			// The sell line appears only with the Sell flag; without it, the text is set to a
			// single space.
			if ((_flag & PartInfoShowFlag.Sell) > 0) {
				int money = 0;
				money = partData.GetSellMoney ();
				AmountChange sellPrice = AmountChange.Create (AmountClazz.Account, "Money", money);
				textSellPrice.text = CibaLocalization.GetUI("SellPrice") + " " + sellPrice.ToString (CibaAmount.Format.Ext1, " ", false, false, AmountStringFormat.PrefixInlineIcon);
			} else {
				textSellPrice.text = " ";
			}
		}
		if ( textLevelUpCost != null) {
			// The level-up cost line appears only with the LevelUp flag, using the same money
			// formatting as the sell line.
			if ((_flag & PartInfoShowFlag.LevelUp) > 0) {
				int money = 0;
				money = partData.GetLevelUpMoneyCost (-1);
				AmountChange levelUpPrice = AmountChange.Create (AmountClazz.Account, "Money", money);
				textLevelUpCost.text = CibaLocalization.GetUI("LevelUpCost") + " " + levelUpPrice.ToString (CibaAmount.Format.Ext1, " ", true, false, AmountStringFormat.PrefixInlineIcon);
			} else {
				textLevelUpCost.text = " ";
			}
		}
        
        if (textDesc != null)
        {
            // The description is hidden when the part name has no PartDesc localization; otherwise
            // it is shown trimmed.
            string desc = CibaLocalization.GetEmptyIfNull(CibaLocalization.Core, "PartDesc", _partData.name);
            if (!string.IsNullOrEmpty(desc))
            {
                textDesc.gameObject.SetActive(true);
                textDesc.text = desc.Trim();
            }
            else
            {
                textDesc.text = string.Empty;
                textDesc.gameObject.SetActive(false);
            }
        }

        this.textRemark.gameObject.SetActive(false);

        // Any component on the part that handles MC_WriteInfoText adds its lines first, with no
        // error if none does. The char list then appends its own lines, and the three list panels
        // below all read the same collected result.
        _partInfoText.Clear();
        this.part.SendMessage("MC_WriteInfoText", _partInfoText , SendMessageOptions.DontRequireReceiver);
        part.charList.ToInfoText(_partInfoText);

        this.panelMainAttrList.Show(_part.dataPart.score, _partInfoText,partData.quality);
        this.panelAttributeList.Show(_partInfoText, part,reload);
        this.panelSkillList.Show(_part, true, true);
        
        // The layout is rebuilt vertically before clamping, so the clamp uses the panel's new size
        // rather than the previous content's size.
        GetComponent<ContentSizeFitter>().SetLayoutVertical();


        this._ClampToWindow();

        if (partGridButton != null)
        {
            if ( _showPartGrid)
            {
                partGridButton.gameObject.SetActive(true);
                this.partGridButton.Show(_partData, PartGridButtonClickMode.None);
            }
            else
            {
                this.partGridButton.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Limits localPosition so the panel rect stays inside its parent rect. For example, with a
    /// parent rect from (-500,-300) to (500,300) and a panel rect from (-100,-50) to (100,50), x is
    /// clamped to [-400,400] and y to [-250,250], so x 450 becomes 400.
    /// </summary>
    protected void _ClampToWindow()
    {
        RectTransform rect = this.GetComponent<RectTransform>();
        Vector3 myPos = rect.localPosition;
        Vector3 posMin = this.transform.parent.GetComponent<RectTransform>().rect.min - rect.rect.min;
        Vector3 posMax = this.transform.parent.GetComponent<RectTransform>().rect.max - rect.rect.max;
        myPos.x = Mathf.Clamp(rect.localPosition.x, posMin.x, posMax.x); 
        myPos.y = Mathf.Clamp(rect.localPosition.y, posMin.y, posMax.y);

        rect.localPosition = myPos;
    }
    
    /// <summary>
    /// Only clears the part; the panel's GameObject stays active.
    /// </summary>
    public void Hide()
    {
        _Clear();
    }

    /// <summary>
    /// Splits the active affixes into prefix and suffix strings, joining several of the same kind
    /// with spaces. Missing or inactive affix ids are logged and skipped.
    /// </summary>
    private void _GetAffix(ref string pre, ref string post)
    {
        pre = string.Empty;
        post = string.Empty;

        for(int i=0;i<_partData.affixIds.Count;++i)
        {
            var affix = InfoAffix.Get(_partData.affixIds[i]);
            if( affix == null || !affix.active )
            {
                CibaLog.Debug("Load_Affix: affix not found or unactive: "+_partData.affixIds[i]);
            }
            else if(affix.cate == InfoAffix.Category.Pre)
            {
                if (pre != string.Empty)
                {
                    pre += " ";
                }
                pre += CibaLocalization.FormatType("Default", "PreAffixTextFormat", CibaLocalization.GetCore("Affix", affix.name));
            }
            else if (affix.cate == InfoAffix.Category.Post)
            {
                if (post != string.Empty)
                {
                    post += " ";
                }
                post += CibaLocalization.Format("Default", "PostAffixTextFormat", CibaLocalization.GetCore("Affix", affix.name));
            }
        }
    }

    /// <summary>
    /// Looks up installed parts in the given player's source list instead of WorldData.player. It
    /// uses no flags and no grid, so the sell, level-up and install-state extras stay off.
    /// </summary>
    public void ShowPVPView(PlayerData player, DataPart partData, object userData, OperButtonInfo[] buttonInfos)
    {
        _Clear();

        this._userData = userData;
        this._partData = partData;
        _player = player;

        this._showPartGrid = false;
        this._flag = PartInfoShowFlag.None;

        if (_partData.installOn > 0)
        {
            _part = player.sourceList.GetPart(_partData);
        }
        else
        {
            _part = Part.CreateSinglePartForShow(partData);
        }

        
        _Refresh(true);
        buttonList.Show(this, buttonInfos);
    }


    /// <summary>
    /// Uses WorldData.player for installed parts. The caller's flags decide the extra lines; for
    /// example, the warehouse passes Sell | LevelUp to show both cost lines.
    /// </summary>
    public void Show(DataPart partData, object userData, OperButtonInfo[] buttonInfos, PartInfoShowFlag flag = PartInfoShowFlag.None)
    {
        _Clear();

        this._userData = userData;
        this._partData = partData;
        _player = WorldData.player;

        this._showPartGrid = false;
        this._flag = flag;

        if (_partData.installOn > 0)
        {
            _part = _player.sourceList.GetPart(_partData);
        }
        else
        {
            _part = Part.CreateSinglePartForShow(partData);
        }

        

        _Refresh(true);
        buttonList.Show(this, buttonInfos);
    }

    /// <summary>
    /// Same as Show with no flags, but it also shows partGridButton filled with this part.
    /// </summary>
    public void ShowWithGrid(DataPart partData, object userData, OperButtonInfo[] buttonInfos)
    {
        _Clear();

        this._userData = userData;
        this._partData = partData;
        _player = WorldData.player;

        this._showPartGrid = true;
        this._flag = PartInfoShowFlag.None;


        if (_partData.installOn > 0)
        {
            _part = _player.sourceList.GetPart(_partData);
        }
        else
        {
            _part = Part.CreateSinglePartForShow(partData);
        }

        _Refresh(true);
        buttonList.Show(this, buttonInfos);
    }

    /// <summary>
    /// The buttons are shown before the refresh. With _partData and _part both null, _Refresh(true)
    /// takes its empty branch, and the player is cleared.
    /// </summary>
    public void ShowEmpty(OperButtonInfo[] buttonInfos)
    {
        _Clear();

        this._partData = null;
        this._part = null;
        this._showPartGrid = false;

        buttonList.Show(this, buttonInfos);

        this._player = null;
        this._Refresh(true);
    }
    
}


/// <summary>
/// Opens the shared part info popup near the click position and returns its PartInfoPanel, so the
/// caller can chain one of the Show methods.
/// </summary>
public class PartInfoPopupWindow
{
    public static PartInfoPanel Show(Vector2 clickPosition, bool upOrDown = true)
    {
		return CibaModalDialogManager.ShowWindow("PopupPartInfoWindow").Get<CibaModalDialogPopup>().Show(clickPosition,upOrDown).GetComponent<PartInfoPanel>();
    }
    public static void Hide()
    {
		CibaModalDialogManager.ExitWindow("PopupPartInfoWindow",ModalDialogExitCode.Cancel);
    }
}

/// <summary>
/// Same as PartInfoPopupWindow but opens and closes the PVP popup window.
/// </summary>
public class PartPVPInfoPopupWindow
{
    public static PartInfoPanel Show(Vector2 clickPosition, bool upOrDown = true)
    {
        return CibaModalDialogManager.ShowWindow("PopupPVPPartInfoWindow").Get<CibaModalDialogPopup>().Show(clickPosition, upOrDown).GetComponent<PartInfoPanel>();
    }
    public static void Hide()
    {
        CibaModalDialogManager.ExitWindow("PopupPVPPartInfoWindow", ModalDialogExitCode.Cancel);
    }
}

/// <summary>
/// Slot 0 always holds the score, and slots 1 onward hold one main attribute each. The three text
/// arrays and subPanel must therefore have at least one more entry than the attribute count. For
/// example, with 2 attributes and 5 sub-panels, slots 1 and 2 are filled and shown and slots 3 and
/// 4 are hidden. Slot 0 is never deactivated here. Returns true when there is at least one main
/// attribute.
/// </summary>
public class PartMainAttrListPanel : MonoBehaviour
{
    public GameObject[] subPanel;
    public Text[] textMainAttrLabel;
    public Text[] textMainAttrValue;
    public Text[] textMainAttrAdd;

    public bool Show(int score,PartInfoCollector partInfoText, int quality)
    {
        textMainAttrLabel[0].text = CibaLocalization.Get("Score");
		// At quality 3 and above, values are wrapped in a rich-text color tag built from the
		// quality color.
		if (quality >= 3) {
			textMainAttrValue [0].text = "<color=#" + CibaColor.ColorToHexStr(Common.qualityColors [quality]) + ">" + score.ToString () + "</color>";
		} else {
	        textMainAttrValue[0].text = score.ToString();
		}
        textMainAttrAdd[0].text = string.Empty;

        int subPanelIndex = 1;
        for (int i = 0; i < partInfoText.mainAttrList.Count; ++i)
        {
            textMainAttrLabel[subPanelIndex].text = partInfoText.mainAttrList[i].GettNameText();
			if (quality >= 3) {
				textMainAttrValue [subPanelIndex].text = "<color=#" + CibaColor.ColorToHexStr(Common.qualityColors [quality]) + ">" + partInfoText.mainAttrList[i].GetValueText () + "</color>";
			} else {
				textMainAttrValue [subPanelIndex].text = partInfoText.mainAttrList[i].GetValueText ();
			}
            textMainAttrAdd[subPanelIndex].text = partInfoText.mainAttrList[i].GetAddText();

            subPanel[subPanelIndex].SetActive(true);
            subPanelIndex++;
        }

        for (; subPanelIndex < subPanel.Length; ++subPanelIndex)
        {
            subPanel[subPanelIndex].SetActive(false);
        }

        return partInfoText.mainAttrList.Count > 0;
    }

}

/// <summary>
/// Show loads the skill icon and builds the text for the popup, and a click on the button shows
/// that text. When the skill has no core localization, placeholder name and description are used
/// and Show returns false.
/// </summary>
public class PartSkillIcon : MonoBehaviour
{
    public Image imageIcon;
    public Text  textName;

    private string skillInfoStr;
    private string skillSAGainStr;
    private string skillSAGainHpyerClick;
    
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(this.OnClick);
    }

    public bool Show(Part part,SkillInfo skillInfo ,bool showCate,bool showLevel)
    {
        this.imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/SkillIcon", skillInfo.name);
        // Falls back to the common "Unknown" icon when no sprite exists for this skill name.
        if( this.imageIcon.sprite == null )
        {
            this.imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "Unknown");
        }

        string skillXinfo = CibaLocalization.GetEmptyIfNull(CibaLocalization.Core, "Skill", skillInfo.name);
        if (string.IsNullOrEmpty(skillXinfo))
        {
            this.textName.text = CibaLocalization.GetCore("Skill", "Unknown");
            this.skillInfoStr = AttributeValueFmt.Highlight2(CibaLocalization.GetCore("Skill", "Unknown")) + "\n" + CibaLocalization.GetCore("SkillDesc", "Unknown");
            return false;
        }

        this.textName.text = skillInfo.ToNameText(false, showCate, showLevel);

        this.skillInfoStr = skillInfo.ToInfoText(true, true, showCate, showLevel);

        this.skillSAGainStr = skillInfo.ToSAGainText();
        // When the skill has SA gain text, a link line is appended to the info text, and OnClick
        // opens the gain text when that link is clicked.
        if ( !string.IsNullOrEmpty(this.skillSAGainStr) )
        {
            this.skillSAGainHpyerClick = CibaLocalization.Get("SkillText", "SAGainHyperClick");
            this.skillInfoStr += "\n[H#" + this.skillSAGainHpyerClick+"]";
        }
        else
        {
            this.skillSAGainHpyerClick = string.Empty;
        }

        return true;
    }

    public void OnClick()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        // GetWorldCorners fills corners in the order bottom-left, top-left, top-right,
        // bottom-right. Corners 1 and 2 therefore average to the middle of the top edge, and the
        // popup is placed 40 units above that point.
        Vector3[] worldCorners = new Vector3[4];
        (this.transform as RectTransform).GetWorldCorners(worldCorners);

        CibaPopupHyperFixWidthWindow.ShowMsg(this.skillInfoStr, (worldCorners[1] + worldCorners[2]) / 2 + new Vector3(0, 40, 0));
        // The popup window is a single shared instance, so listeners left by previously clicked
        // icons are removed before this icon adds its own.
        CibaPopupHyperFixWidthWindow.inst.textMsg.OnHrefClick.RemoveAllListeners();
        if (skillSAGainHpyerClick != string.Empty)
        {
            CibaPopupHyperFixWidthWindow.inst.textMsg.OnHrefClick.AddListener((str, info, data) =>
            {
                VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

                CibaPopupFixWidthWindow.ShowMsg(this.skillSAGainStr, data.position);
            });
        }
    }


}

/// <summary>
/// Rebuilds one pooled icon per skill of the part under this transform.
/// </summary>
public class PartSkillListPanel : MonoBehaviour
{

    public GameObject prefabSkillIcon;

    private List<Transform> _list = new List<Transform>();

    void Awake()
    {

    }

    public void Show(Part part, bool showCate, bool showLevel)
    {
        Transform transform;
        // All current children go back to the pool and are detached, so the new icons are the only
        // children.
        for (int i = this.transform.childCount - 1; i >= 0; --i)
        {
            transform = this.transform.GetChild(i);
            CibaGameObjectPool.Free(transform.gameObject);
        }
        this.transform.DetachChildren();

        float menuHeight = 0;
        _list.Clear();
        foreach (var item in part.skillInfoList.skillInfos)
        {
            var go = CibaGameObjectPool.Get(prefabSkillIcon);
            go.transform.SetParent(this.transform);
            go.transform.localScale = Vector3.one;

            // Icons whose Show returns false (skills without localization) are collected, and then
            // moved after all the others so known skills come first.
            if (!go.GetComponent<PartSkillIcon>().Show(part, item, showCate, showLevel))
            {
                _list.Add(go.transform);
            }
        }

        _list.ForEach(a => a.SetAsLastSibling());
    }

    /// <summary>
    /// Returns the children to the pool without detaching them here.
    /// </summary>
    public void Hide()
    {
        for (int i = this.transform.childCount - 1; i >= 0; --i)
        {
            CibaGameObjectPool.Free(this.transform.GetChild(i).gameObject);
        }
    }

}

/// <summary>
/// Each constructor sets one criterion (sub type, fragment type or slot layer) and marks the other
/// two as _Error or None.
/// </summary>
public struct PartViewFilter
{
    public PartSub partEnable;
    public PartRType partFType;
    public SlotLayer slotLayer;
	public bool onlyNoInstalled;

    public PartViewFilter( PartSub t ,bool onlyNoInstalled = true)
    {
        partEnable = t;
        partFType  = PartRType._Error;
		this.onlyNoInstalled = onlyNoInstalled;
		this.slotLayer = SlotLayer.None;
    }

    public PartViewFilter(PartRType t, bool onlyNoInstalled = true)
    {
        partEnable = PartSub._Error;
        partFType = t;
		this.onlyNoInstalled = onlyNoInstalled;
		this.slotLayer = SlotLayer.None;

    }

	public PartViewFilter(SlotLayer t, bool onlyNoInstalled = true)
	{
		partEnable = PartSub._Error;
		partFType = PartRType._Error;
		this.onlyNoInstalled = onlyNoInstalled;
		this.slotLayer = t;
	}

    public bool noFilter
    {
        get
        {
			return this.partFType == PartRType._Error && this.partEnable == default(PartSub) && this.slotLayer == SlotLayer.None;
        }
    }

    /// <summary>
    /// Branches are tested in order: first the case where all three criteria are unset, which
    /// returns all part data, then sub type, then fragment type, then slot layer. onlyNoInstalled
    /// is passed to every query.
    /// </summary>
    public List<DataPart> GetParts()
    {
		if (this.partFType == PartRType._Error && this.partEnable == default(PartSub) && this.slotLayer == SlotLayer.None) {
			return WorldData.parts.GetAllPartData(this.onlyNoInstalled);
		} else if (this.partEnable != default(PartSub)) {
			return WorldData.parts.GetSubData (this.partEnable, this.onlyNoInstalled);
		} else if (this.partFType != PartRType._Error) {
			return WorldData.parts.GetFragmentTypeData (this.partFType, this.onlyNoInstalled);
		} else if (this.slotLayer != SlotLayer.None) {
			// Each slot layer maps to sub types: Weapon covers heavy and light weapons, Defence
			// covers the three armor positions and the shield generator, and the two module layers
			// map to one sub each. Any other layer yields an empty list.
			switch (this.slotLayer) {
			case SlotLayer.Weapon:
				return WorldData.parts.GetSubData (new PartSub[]{ PartSub.WeaponHeavy, PartSub.WeaponLight }, this.onlyNoInstalled);
			case SlotLayer.Defence:
				return WorldData.parts.GetSubData (new PartSub[]{ PartSub.ArmorBack, PartSub.ArmorLeft, PartSub.ArmorRight, PartSub.ShieldGen }, this.onlyNoInstalled);
			case SlotLayer.ModuleSkill:
				return WorldData.parts.GetSubData (PartSub.ModuleSkill, this.onlyNoInstalled);
			case SlotLayer.Module:
				return WorldData.parts.GetSubData (PartSub.ModuleNormal, this.onlyNoInstalled);
			default:
				return new List<DataPart> ();
			}
		} else {
			// never be here!
			return new List<DataPart>();
		}
    }

}
