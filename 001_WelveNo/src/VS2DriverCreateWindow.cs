/*
 * Runs the window that creates a random driver for a slot and lets the player reroll it. Show
 * stores the source and slot, sends an add-and-install request, and starts _Show. _Show blocks
 * input and animates a progress bar until the server answers, then reveals the driver's name,
 * description, icon and quality colours. The reroll button goes through OnClickRecreate, which may
 * ask for confirmation, then _OnClickRecreate checks the cost again and sends a recreate request
 * for the same _driver object, which _Show reveals again. Show must run first, since the reroll
 * path reads _source and _driver.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VS2DriverCreateWindow : MonoBehaviour
{
    public GameObject panelInProgress;
    public Image imageProgress;
    public GameObject panelDriverInfo;
    public Transform tfDriverIcon;
    public Image iconDriver;
    public Image iconQuality;
    public Text textName;
    public Text textDesc;
    public Text textCreateAgainCost;
    public WelveNo.CibaNetButton buttonCreateAgain; // 有质量/战力变化后才能重新研发

    VS2GenericSource _source;
    int _slotId;
    DataDriver _driver;
    bool saved;
    bool recreate;

    void Awake()
    {
        // OnCheckRecreate is the button's check, so the button reflects whether the cost can be
        // paid; the click sound is cleared because OnClickRecreate plays its own sounds.
        buttonCreateAgain.AddListener(OnClickRecreate, OnCheckRecreate, null);
        buttonCreateAgain.clickAudio = null;
    }

    /// <summary>
    /// Returns null without sending anything when the cost, bound to the source's name, cannot be
    /// paid, and Show then displays nothing. Otherwise it builds a fresh level 1, zero-star driver
    /// with id 0, a name from the source's random pool and a rolled quality.
    /// </summary>
    WelveNo.CibaRequest _AddAndInstall()
    {
        var cost = ConfigDriver._.CreateRandomCost.BindType(_source.name);
        if (cost.CheckBalance() == false)
        {
            Debug.LogError("VS2DriverCreateWindow: invalid data control");
            VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            return null;
        }
        saved = false;
        recreate = false;
        _driver = new DataDriver();
        InfoDriver info = InfoDriver.RandomDriver(_source);
        _driver.name = info.name;
        _driver.level = 1;
        _driver.star = 0;
        _driver.quality = ConfigDriver.RandomGet_Quality();
        _driver.id = 0;

        return DataAPI.GenericUnits_DriverAddAndInstall(_source.name, _slotId, _driver, cost);
    }

    /// <summary>
    /// Unlike _AddAndInstall, this rerolls the existing _driver in place, so its id and other
    /// fields are kept while name, level, star and quality are overwritten; it needs a _driver from
    /// an earlier Show.
    /// </summary>
    WelveNo.CibaRequest _Recreate()
    {
        var cost = ConfigDriver._.CreateRandomCost.BindType(_source.name);
        if (cost.CheckBalance() == false)
        {
            Debug.LogError("VS2DriverCreateWindow: invalid data control");
            VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            return null;
        }
        saved = false;
        InfoDriver info = InfoDriver.RandomDriver(_source);
        _driver.name = info.name;
        _driver.level = 1;
        _driver.star = 0;
        _driver.quality = ConfigDriver.RandomGet_Quality();

        return DataAPI.GenericUnits_DriverRecreate(_source.name, _driver, cost);
    }

    public void Show(VS2GenericSource source, int slotId)
    {
        _source = source;
        _slotId = slotId;
        WelveNo.CibaRequest request = _AddAndInstall();
        if (request == null)
        {
            return;
        }
        StartCoroutine(_Show(request));
    }
    /// <summary>
    /// Coroutine shared by the first creation and every reroll. The input block is shown at the
    /// start, so both the failure exit and the success reveal must hide it.
    /// </summary>
    System.Collections.IEnumerator _Show(WelveNo.CibaRequest request)
    {
        FullScreenBlockController.instance.inputBlock.Show();
        panelDriverInfo.SetActive(false);
        panelInProgress.SetActive(true);

        imageProgress.fillAmount = 0;
        // 一闪而过的进度效果
        yield return null;
        // Fill rises by 1 per unscaled second, and the loop ends only once the response has
        // arrived and the bar is past 0.99, so the bar shows for about a second even when the
        // reply is fast.
        float speed = 1f;
        while (request.isRsp == false || imageProgress.fillAmount < 0.99f)
        {
            imageProgress.fillAmount += speed * Time.unscaledDeltaTime;
            yield return null;
        }

        // On failure only the progress panel is closed; the driver panel was hidden at the start,
        // so no earlier driver stays on screen.
        if (request.isRspFailOrError)
        {
            panelInProgress.SetActive(false);
            FullScreenBlockController.instance.inputBlock.Hide();
            yield break;
        }

        VSAudioPlayer.PlayOneShot(VSAudio.UIDriverInstall);
        panelDriverInfo.SetActive(true);
        panelInProgress.SetActive(false);
        FullScreenBlockController.instance.inputBlock.Hide();
        buttonCreateAgain.UpdateState();
        textName.text = CibaLocalization.GetCore("Driver", _driver.name);
        // Quality indexes Common.driverQualityColors, so every quality the roll can return must be
        // within that array.
        textName.color = Common.driverQualityColors[_driver.quality];
        textDesc.text = _driver.desc;
        textDesc.color = Common.driverQualityColors[_driver.quality];

        InfoDriver info = InfoDriver.Get(_driver.name);
        iconDriver.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/DriverIcon", info.icon);
        iconQuality.color = Common.driverQualityColors[_driver.quality];

        // DOKill stops tweens left by a previous reveal before the new ones start; SetUpdate(true)
        // runs both 0.2 second tweens on unscaled time, like the progress bar.
        panelDriverInfo.GetComponent<CanvasGroup>().alpha = 0;
        panelDriverInfo.GetComponent<CanvasGroup>().DOKill();
        panelDriverInfo.GetComponent<CanvasGroup>().DOFade(1, 0.2f).SetUpdate(true);

        tfDriverIcon.localScale = new Vector3(0.1f, 0.1f, 1f);
        tfDriverIcon.DOKill();
        tfDriverIcon.DOScale(1f, 0.2f).SetUpdate(true);

        // Refreshed on each reveal from the same source-bound cost that the next reroll will
        // charge.
        textCreateAgainCost.text = ConfigDriver._.CreateRandomCost.BindType(_source.name).ToString(CibaAmount.Format.StaticString, " ", true, false, AmountStringFormat.PrefixInlineIcon);
    }

    /// <summary>
    /// The first reroll ever always asks for confirmation; later ones ask only when the current
    /// driver's quality is 2 or higher, and the rest reroll at once.
    /// </summary>
    void OnClickRecreate(AlviTec.CibaButton button)
    {
        if (VSProgressSetting.instance.driverGiveupMsgShown == false)
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
            CibaModalDialogManager.ShowWindow_MessageBoxYesNo().ShowMsg("DriverRecreateMsg_First").ShowYes("DriverRecreate").ShowNo("Cancel")
                    .SetExitAudio(ModalDialogExitCode.Yes, null).SetExitCallback(ModalDialogExitCode.Yes, (CibaModalDialog md) =>
                    {
                        _OnClickRecreate();
                    });
            // The flag is set and saved as soon as the dialog opens, so the first-time message
            // appears once even if the player cancels.
            VSProgressSetting.instance.driverGiveupMsgShown = true;
            VSProgressSetting.Save();
        }
        else if (_driver.quality >= 2)
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
            CibaModalDialogManager.ShowWindow_MessageBoxYesNo().ShowMsg("DriverRecreateMsg_HQ").ShowYes("DriverRecreate").ShowNo("Cancel")
                    .SetExitAudio(ModalDialogExitCode.Yes, null).SetExitCallback(ModalDialogExitCode.Yes, (CibaModalDialog md) =>
                    {
                        _OnClickRecreate();
                    });
        }
        else
        {
            _OnClickRecreate();
        }
    }

    /// <summary>
    /// Returns false and puts the balance check's message on the button when the cost cannot be
    /// paid.
    /// </summary>
    bool OnCheckRecreate(AlviTec.CibaButton button)
    {
        string errorMsg = string.Empty;
        if (ConfigDriver._.CreateRandomCost.BindType(_source.name).CheckBalance(ref errorMsg) == false)
        {
            button.errorMsg = errorMsg;
            return false;
        }
        return true;
    }
    void _OnClickRecreate()
    {
        // Balance is checked again here because a confirmation dialog may close well after the
        // button's own check.
        if (OnCheckRecreate(null) == false)
        {
            return;
        }

        VSAudioPlayer.PlayOneShot(VSAudio.UIDriverCreate);

        WelveNo.CibaRequest request = _Recreate();
        if (request == null)
        {
            return;
        }
        StartCoroutine(_Show(request));
    }
}
