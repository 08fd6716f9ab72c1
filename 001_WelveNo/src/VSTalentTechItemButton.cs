/*
 * Drives one node of the talent tech tree. The GameObject's name selects the VSTalentTechType, and
 * the level text and greyed-out colors come from VSWorldData.talentTech. A press opens the info
 * popup, or, if that popup is already showing this same tech, tries to level it up. A level-up is
 * refused with a popup message when the tech is not enabled, is at max level, or no points remain.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VSTalentTechItemButton : MonoBehaviour, IPointerDownHandler
{
	private Text textLevel;

	private Image imageIcon;

	private VSTalentTechType techType;

	private string infoStr;

	private void Awake()
	{
		imageIcon = base.transform.Find("Icon").GetComponent<Image>();
		textLevel = base.transform.Find("Text").GetComponent<Text>();
		try
		{
			// The name must match an enum member exactly; an unmatched name deactivates the node.
			techType = (VSTalentTechType)(int)Enum.Parse(typeof(VSTalentTechType), base.name);
		}
		catch (Exception)
		{
			base.gameObject.SetActive(value: false);
		}
		string iconName = techType.ToString();
		imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/TechIcon", iconName);
	}

	public void Show()
	{
		_Set();
	}

	private void _Set()
	{
		InfoTalentTech infoTalentTech = VSTalentTechDefine.Get(techType);
		int tech = VSWorldData.talentTech.GetTech(techType);
		// Shows current/max, for example 2/5.
		textLevel.text = tech + "/" + infoTalentTech.maxLevel;
		if (VSWorldData.talentTech.IsTechEnable(techType))
		{
			imageIcon.color = Color.white;
			textLevel.color = Color.yellow;
		}
		else
		{
			imageIcon.color = new Color(0.3f, 0.3f, 0.3f);
			textLevel.color = new Color(0.5f, 0.5f, 0.5f);
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// A second press on the tech whose popup is already open acts as the upgrade action.
		if (VSPopupTechInfoWindow.curTechType == techType && VSPopupTechInfoWindow.isInShown)
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
			VSAudioPlayer.PlayOneShot(VSAudio.UIUnlock);
			bool techEnabled = VSWorldData.talentTech.IsTechEnable(techType);
			InfoTalentTech infoTalentTech = VSTalentTechDefine.Get(techType);
			int tech = VSWorldData.talentTech.GetTech(techType);
			if (!techEnabled)
			{
				VSPopupTechInfoWindow.HideTech();
				// The message is placed below the button, 120 units plus half the button's height
				// under its position.
				CibaPopupTextWindow.ShowMsgWithKey("NoReachFront", (Vector2)base.GetComponent<RectTransform>().position + new Vector2(0f, -120f - base.GetComponent<RectTransform>().sizeDelta.y / 2f), 3f);
			}
			else if (tech >= infoTalentTech.maxLevel)
			{
				VSPopupTechInfoWindow.HideTech();
				CibaPopupTextWindow.ShowMsgWithKey("MaxLevelLimit", (Vector2)base.GetComponent<RectTransform>().position + new Vector2(0f, -120f - base.GetComponent<RectTransform>().sizeDelta.y / 2f), 3f);
			}
			else if ((int)VSWorldData.talentTech.techPointLeft <= 0)
			{
				VSPopupTechInfoWindow.HideTech();
				CibaPopupTextWindow.ShowMsgWithKey("NoEnoughTalentTechPoint", (Vector2)base.GetComponent<RectTransform>().position + new Vector2(0f, -120f - base.GetComponent<RectTransform>().sizeDelta.y / 2f), 3f);
			}
			else
			{
				// Refreshes only this button; the panel's Update refreshes the point counters.
				VSWorldData.talentTech.LevelUpTech(techType);
				_Set();
			}
		}
		else
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
			Vector3 screenPos = RectTransformUtility.WorldToScreenPoint(null, base.transform.position);
			// Buttons low on the screen get the popup placed above them, and all others get it
			// below. The offsets are scaled by Screen.height/1920 so they follow the resolution.
			if (screenPos.y < (float)Screen.height * 0.26041666f)
			{
				VSPopupTechInfoWindow.ShowTech(techType, screenPos + new Vector3(0f, (float)Screen.height / 1920f * (base.GetComponent<RectTransform>().sizeDelta.y + 320f)));
			}
			else
			{
				VSPopupTechInfoWindow.ShowTech(techType, screenPos - new Vector3(0f, (float)Screen.height / 1920f * (base.GetComponent<RectTransform>().sizeDelta.y / 2f)));
			}
		}
	}
}
