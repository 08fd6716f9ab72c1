/*
 * Lobby menu whose buttons open lobby pages by name through VSLobbyMain.instance.ui.pageManager,
 * or a modal window for More. Each page handler plays the click sound, shows its page, collapses
 * the menu through the MenuResizer on the same object and turns the direction arrow. Start waits
 * for GameClient.isLoginOK before attaching the to-do tip points, so no tips are shown before
 * login.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class VSLobbyMenu : MonoBehaviour
{
    public Button buttonMenuShow;

    public Button buttonWorld;

    public Button buttonFleet;
    public Button buttonUnitEditor;

    public Button buttonShop;
    public Button buttonItem;

    public Button buttonQuest;
    public Button buttonMore;

    public Button buttonArmory;
    public Button buttonSettlement;

    public Button buttonBase;

    public Image direction;


    public ToDoTipsPoint menuMainTipPoint;

    /// <summary>
    /// Target angle for the next arrow turn; _TurnDirection flips its sign on each call, so turns
    /// alternate between 90 and -90 degrees.
    /// </summary>
    private float z = 90;

    /// <summary>
    /// Every button field must be assigned: a null one throws here, and the buttons after it are
    /// left without listeners.
    /// </summary>
    void Awake()
    {
        buttonMenuShow.onClick.AddListener(OnClickMenuShow);


        buttonWorld.onClick.AddListener(OnClickWorld);

        buttonFleet.onClick.AddListener(OnClickFleet);
        buttonUnitEditor.onClick.AddListener(OnClickUnitEditor);

        buttonShop.onClick.AddListener(OnClickShop);
        buttonQuest.onClick.AddListener(OnClickQuest);
        buttonItem.onClick.AddListener(OnClickItem);
        buttonMore.onClick.AddListener(OnClickMore);

        buttonArmory.onClick.AddListener(OnClickArmory);
        buttonSettlement.onClick.AddListener(OnClickSettlement);
        buttonBase.onClick.AddListener(OnClickBase);
    }

    IEnumerator Start()
    {
        yield return new WaitUntil(() => GameClient.isLoginOK);

        var toDoTipsQuest = buttonQuest.GetComponentInChildren<ToDoTipsPoint>();
        toDoTipsQuest.Show(() => VSWorldData.HasQuestComplete() ? ToDoTipsType.Normal : ToDoTipsType.None);

        // The main menu tip point gets a provider that always returns None.
        menuMainTipPoint.Show(() => ToDoTipsType.None);
    }

    public void OnClickFleet()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse);
        VSLobbyMain.instance.ui.pageManager.Show("Fleet");

        GetComponent<MenuResizer>().Min();

        _TurnDirection();
    }

    public void OnClickUnitEditor()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse);
        VSLobbyMain.instance.ui.pageManager.Show("UnitEditor");

        GetComponent<MenuResizer>().Min();

        _TurnDirection();
    }

    public void OnClickArmory()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse);
        // The armory button opens the page named PartShop.
        VSLobbyMain.instance.ui.pageManager.Show("PartShop");

        GetComponent<MenuResizer>().Min();

        _TurnDirection();
    }

    public void OnClickWorld()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse);
        VSLobbyMain.instance.ui.pageManager.Show("World");

        GetComponent<MenuResizer>().Min();

        _TurnDirection();
    }

    public void OnClickShop()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse);
        VSLobbyMain.instance.ui.pageManager.Show("Shop");

        GetComponent<MenuResizer>().Min();

        _TurnDirection();
    }

    public void OnClickQuest()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse);
        VSLobbyMain.instance.ui.pageManager.Show("Quest");

        GetComponent<MenuResizer>().Min();

        _TurnDirection();
    }

    public void OnClickItem()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse);
        VSLobbyMain.instance.ui.pageManager.Show("Item");

        GetComponent<MenuResizer>().Min();

        _TurnDirection();
    }

    public void OnClickMore()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse);
        // More opens the MessageBoxMore modal window and no page, but still collapses the menu.
        CibaModalDialogManager.ShowWindow("MessageBoxMore");

        GetComponent<MenuResizer>().Min();

        _TurnDirection();
    }

    public void OnClickSettlement()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse);
        // Settlement and Base pass string.Empty as the second argument to Show.
        VSLobbyMain.instance.ui.pageManager.Show("Settlement", string.Empty);

        GetComponent<MenuResizer>().Min();

        _TurnDirection();
    }

    public void OnClickBase()
    {
        // Base opens only when the player base level is at least BaseModeOpenLevelCondition.
        // Otherwise it plays the error sound and shows a localized message with the required level
        // near the button, leaving the menu as it is.
        if(WorldData.player.playerBase.level >= ConfigMisc._.BaseModeOpenLevelCondition)
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse);
            VSLobbyMain.instance.ui.pageManager.Show("Base", string.Empty);

            GetComponent<MenuResizer>().Min();

            _TurnDirection();
        }
        else
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIError);

            var point = CibaPopupWindowHelper.GetPopupWorldPoint(buttonBase.transform as RectTransform, new Vector2(0, 1), 0);
            CibaPopupTextWindow.ShowMsg(CibaLocalization.FormatSceneType("Msg", "OpenLevelConditionRequire", ConfigMisc._.BaseModeOpenLevelCondition.value), point, 3);
        }
    }

    public void OnClickMenuShow()
    {
        // Clicks are ignored while MenuResizer reports the menu shown; otherwise the menu is
        // toggled and the arrow turns.
        if(GetComponent<MenuResizer>().IsInShown())
        {
            return;
        }

        GetComponent<MenuResizer>().Switch();

        _TurnDirection();
    }

    /// <summary>
    /// Collapses the menu, toggles the hard-mode setting and calls ShowSwitchHardMode in both
    /// branches.
    /// </summary>
    public void OnClickSwitchHardMode()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        GetComponent<MenuResizer>().Min();

        _TurnDirection();

        if (VSSetting.IsHard())
        {
            VSSetting.SetHardMode(false);
            VSWorldMapMain.instance.ui.ShowSwitchHardMode();
        }
        else
        {
            VSSetting.SetHardMode(true);
            VSWorldMapMain.instance.ui.ShowSwitchHardMode();
        }
    }

    void _TurnDirection()
    {
        // Kills any running turn so a quick second click starts from the arrow's current angle. z
        // is flipped after the tween is created, so this turn uses the old value.
        direction.transform.DOKill();
        direction.transform.DORotate(new Vector3(0, 0, z), 0.25f).SetUpdate(true);
        z = -z;
    }
}
