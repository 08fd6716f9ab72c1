/*
 * Fills a UI panel with one cruise fleet of a given player: one grid button per slot, the fleet
 * name, its score and a fleet-type icon. Awake builds the slot buttons once and hooks the icon and
 * name clicks to a tooltip. Init must then be called to store the fleet id and player, after which
 * _SetUnits fills every slot. Each slot button receives _SetScore, so a change inside a slot
 * refreshes the score text. It also receives OnDriverWindowOpenOrClose, which hides or restores
 * the cruise page's sub-windows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class VSCruiseFleetInfoPanel : MonoBehaviour
{
    public Transform slotsNode;
    public GameObject prefabUnitGridButton;
    public Text textFleetName;
    public Text textScoreValue;
    public Button buttonFleetTypeIcon;

    protected PlayerData _player;
    protected int _fleetId;

    /// <summary>
    /// Holds one button per slot, in the same order as the children of slotsNode, so index i in the
    /// fleet arrays maps to _gridButtons[i].
    /// </summary>
    protected List<GenericUnitGridButton> _gridButtons = new List<GenericUnitGridButton>();
    protected int curScore;
    protected virtual void Awake()
    {
        if (slotsNode != null)
        {
            // Slot count must match the child count exactly. On a mismatch the error is logged and
            // no buttons are created, and the early return also skips the click hooks below.
            if (slotsNode.childCount != VSConst.battleCruiseUnitArraySlotCount)
            {
                Debug.LogError("VSCruiseFleetGridPanel: slotsNode.childCount != VSConst.battleCruiseUnitArraySlotCount");
                return;
            }
            for (int i = 0; i < VSConst.battleCruiseUnitArraySlotCount; i++)
            {
                GameObject btn = Instantiate(prefabUnitGridButton);
                btn.transform.SetParent(slotsNode.GetChild(i));
                btn.transform.localScale = Vector3.one;
                // Zero position plus the zero offsets below make the button's rect coincide with
                // its anchors inside the slot.
                btn.transform.localPosition = Vector3.zero;
                (btn.transform as RectTransform).offsetMax = Vector2.zero;
                (btn.transform as RectTransform).offsetMin = Vector2.zero;
                _gridButtons.Add(btn.GetComponent<GenericUnitGridButton>());
            }
        }

        if (buttonFleetTypeIcon != null)
        {
            buttonFleetTypeIcon.onClick.AddListener(OnClickFleetType);
        }

        // When the name text carries a Button, it also opens the fleet-type tooltip.
        if (textFleetName != null)
        {
            var button = textFleetName.GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnClickFleetType);
            }
        }
    }

    public virtual void Init(int fleetId, PlayerData player)
    {
        _fleetId = fleetId;
        _player = player;

        

		// Sets an icon from the fleet id right away; _SetUnits may replace it with a fleet-mode
		// icon for computer players.
		if (buttonFleetTypeIcon != null) {
            buttonFleetTypeIcon.image.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "CruiseFleetIcon/" + fleetId);
		}

        _SetUnits();
    }

    protected void _SetUnits()
    {
        var fleetData = _player.cruiseFleets.Get(_fleetId);
        // A missing fleet or a level of 0 counts as locked. The name shows the localized locked
        // text and all slots show empty, while score and icon keep whatever they showed before.
        if (fleetData == null || fleetData.level == 0)
        {
            if (textFleetName != null)
            {
                textFleetName.text = CibaLocalization.GetUI("Cruise", "FleetLocked");
            }
            if (slotsNode != null)
            {
                _gridButtons.ForEach(b =>
                {
                    b.ShowEmpty();
                });
            }

            return;
        }

        if (slotsNode != null)
        {
            try
            {
                for (int i = 0; i < VSConst.battleCruiseUnitArraySlotCount; i++)
                {
                    // Slot source priority: a nonzero custom unit id wins, then a non-empty unit
                    // name, then a non-empty prefab unit name, otherwise the shared EMPTY source.
                    // Example: customUnits[i]=0 and units[i]="x" picks the unit source for "x".
                    VS2GenericSource source = null;

                    if (fleetData.customUnits != null && fleetData.customUnits[i] != 0)
                    {
                        source = _player.sourceList.GetCustomUnitSource(fleetData.customUnits[i]);
                    }
                    else if (fleetData.units != null && fleetData.units[i] != string.Empty)
                    {
                        source = _player.sourceList.GetUnitSource(fleetData.units[i]);
                    }
                    else if (fleetData.prefabUnits != null && fleetData.prefabUnits[i] != string.Empty)
                    {
                        source = _player.sourceList.GetPrefabUnitSource(fleetData.prefabUnits[i]);
                    }
                    else
                    {
                        source = VS2GenericSource.EMPTY;
                    }

                    // Passing _SetScore lets the slot refresh the score text itself; the second
                    // callback reports its driver window opening or closing.
                    _gridButtons[i].Show(source, true, _SetScore, OnDriverWindowOpenOrClose);
                }
            }
            catch (System.Exception e)
            {
                // Any failure while filling slots is reported as a client data logic error, and
                // the method still goes on to set score, name and icon.
                GameClient.SetClientDataLogicError("VSCruiseFleetInfoPanel.SetUnis: fleetData is invalid :"+e.Message, e.StackTrace);
                
                
            }
        }

        if (textScoreValue != null)
        {
            curScore = fleetData.GetScore(_player);
            textScoreValue.text = curScore.ToString();
        }

        if (textFleetName != null)
        {
            textFleetName.text = VSUtils.GetCruiseFleetName2l(fleetData, _player);
        }

        if (buttonFleetTypeIcon != null)
        {
            // Computer fleets pick the icon by their fleetMode name; other player types use the
            // numeric fleet id, matching the icon set in Init.
            if (_player.playerType == PlayerType.Computer)
            {
                var fleetTypeName = fleetData.fleetMode.ToString();
                buttonFleetTypeIcon.image.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "CruiseFleetIcon/" + fleetTypeName);
            }
            else
            {
                buttonFleetTypeIcon.image.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "CruiseFleetIcon/" + _fleetId);
            }
        }
    }

    protected void _SetScore()
    {
        // Re-reads the fleet on every call so the score reflects changes made through the slot
        // buttons.
        var fleetData = _player.cruiseFleets.Get(_fleetId);
        var score = fleetData.GetScore(_player);
        curScore = score;
        textScoreValue.text = (curScore).ToString();
    }

    protected virtual void OnClickFleetType()
    {
        var fleetData = _player.cruiseFleets.Get(_fleetId);
        string tipContent = null;
        // Computer fleets look up their description with the fleet's own name as key; other
        // players use "i" followed by the fleet id.
        if (_player.playerType == PlayerType.Computer)
        {
            tipContent = CibaLocalization.Get("CruiseFleetPVETypeDesc", fleetData.name);
        }else
        {
            tipContent = CibaLocalization.Get("CruiseFleetTypeDesc", "i"+_fleetId);
        }

        // Real and simulated players get the fleet name as a first line above the description;
        // other player types, such as Computer, do not.
        if (_player.playerType == PlayerType.RealPlayer|| _player.playerType == PlayerType.SimPlayer)
        {
            tipContent = VSUtils.GetCruiseFleetName2l(fleetData, _player) + "\n" + tipContent;
        }
        // The popup position comes from the icon's RectTransform even when the click came from the
        // name text.
        Vector2 worldPoint = CibaPopupWindowHelper.GetPopupWorldPoint(buttonFleetTypeIcon.transform as RectTransform, new Vector2(0, 1));
        CibaPopupTextWindow.ShowMsg(tipContent, worldPoint, 3);
    }

    private void OnDriverWindowOpenOrClose(bool open)
    {
        // Opening a driver window hides the cruise page's sub-windows with 0.15; closing restores
        // them with the same value.
        if (open)
        {
            VSCruisePage.instance.HideAllSubWindows(0.15f);
        }
        else
        {
            VSCruisePage.instance.RestoreAllSubWindows(0.15f);
        }
    }
}
