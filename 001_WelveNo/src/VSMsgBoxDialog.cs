/*
 * Plays a dialog stage one item at a time in a modal window. Init sets the typing speed, stores
 * the stage and optional panel, skips items whose target's condition fails, and shows the first
 * showable item; if there is none, it records the stage as played and closes. _UpdateState shows
 * the item's uiShow child under uiShowPanel, picks the left or right bubble, and resets the
 * typewriter. Update then reveals characters over unscaled time while looping the voice audio.
 * Each tap finishes the text, advances, or closes, and every closing path records the stage
 * through dialogPlay.AddPlay.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// Placed on a uiShow target; when IsShow returns false, the dialog item pointing at that target is
/// skipped.
/// </summary>
public abstract class DialogShowContiditon : MonoBehaviour
{
    public abstract bool IsShow();
}

public class VSMsgBoxDialog : MonoBehaviour, IPointerDownHandler
{
    public Text textContent_Left;
    public Text textName_Left;
    public Text textContinue_Left;
    public Image imageAvatar_Left;
    public GameObject goChatPaopao_Left;

    public Text textContent_Right;
    public Text textName_Right;
    public Text textContinue_Right;
    public Image imageAvatar_Right;
    public GameObject goChatPaopao_Right;

    public Image background;
    public CanvasGroup canvas;

    /// <summary>
    /// These point to either the left or the right widgets, reassigned for each item in
    /// _UpdateState.
    /// </summary>
    private Text textContent;
    private Text textName;
    private Image imageAvatar;
    private Text textContinue;

    public Button buttonSkip;
    public RectTransform dialogWindow;

    public GameObject textOnHide;

    public AudioSource audioSource;

    private Dictionary<string, Color> m_ColorDict = new Dictionary<string, Color>();
    
    private VSDialogStage stage;
    private GameObject uiShowPanel;
    /// <summary>
    /// Name of the uiShow child currently activated, kept so it can be hidden on the next item or
    /// on disable.
    /// </summary>
    private string curUIShow = string.Empty;
    private int m_CurIdx;
    private string _contextStr = string.Empty;
    private int _curLength;
    private float _nextAddTimer;
    /// <summary>
    /// Seconds per revealed character; Init lowers it to 0.03 for the "En" language.
    /// </summary>
    private float _nextDuration = 0.06f;
    private bool _contextAllShown;


    public void Init(VSDialogStage stage, GameObject uiShowPanel = null)
    {
        if (CibaLocalization.langTypeName == "En")
        {
            _nextDuration = 0.03f;
        }

        this.stage = stage;
        this.uiShowPanel = uiShowPanel;
        
        m_CurIdx = 0;

        if (!_CheckValid())
        {
            VSWorldData.dialogPlay.AddPlay(stage);

            CibaModalDialogManager.ExitWindow(ModalDialogExitCode.Close);
            return;
        }

        _UpdateState();
    }

    private bool _CheckValid()
    {
        // An index past the last item returns false, and the caller then closes the window.
        if (m_CurIdx > stage.dialogItems.Length - 1)
        {
            return false;
        }

        while (true)
        {
            var item = stage.dialogItems[m_CurIdx];
            // Items with no uiShow, no panel, or a target that cannot be found are shown as they
            // are. Only a found target whose checker returns false is skipped, advancing m_CurIdx.
            // Example: item 0's condition fails and item 1 has no uiShow, so m_CurIdx ends at 1
            // and the result is true.
            if (item.uiShow != string.Empty && uiShowPanel != null)
            {
                var compo = uiShowPanel.transform.Find(item.uiShow);
                if (compo == null)
                {
                    break;
                }

                var condChecker = compo.GetComponent<DialogShowContiditon>();
                if (condChecker != null && !condChecker.IsShow())
                {
                    m_CurIdx++;
                    if (m_CurIdx > stage.dialogItems.Length - 1)
                    {
                        return false;
                    }
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        return true;
    }
    private void _UpdateState()
    {
        var item = stage.dialogItems[m_CurIdx];

        #region UIShow
        // The previous target is hidden even when the new item has no uiShow of its own.
        if (curUIShow != string.Empty && uiShowPanel != null)
        {
            var last = uiShowPanel.transform.Find(curUIShow);
            if (last != null)
            {
                last.gameObject.SetActive(false);
            }
        }

        if (item.uiShow != string.Empty && uiShowPanel != null)
        {
            curUIShow = item.uiShow;
            var cur = uiShowPanel.transform.Find(curUIShow);
            if (cur != null)
            {
                cur.gameObject.SetActive(true);
            }
        }
        #endregion

        // A hide item shows only the textOnHide hint; Update skips typing, and the next tap closes
        // the dialog.
        if (item.hide)
        {
            textOnHide.SetActive(true);
            dialogWindow.gameObject.SetActive(false);
            return;
        }
        textOnHide.SetActive(false);
        dialogWindow.gameObject.SetActive(true);

        // lr true selects the left bubble and widgets; false selects the right.
        if (item.lr)
        {
            goChatPaopao_Left.SetActive(true);
            goChatPaopao_Right.SetActive(false);

            this.textContinue = this.textContinue_Left;
            this.textContent = this.textContent_Left;
            this.textName = this.textName_Left;
            this.imageAvatar = this.imageAvatar_Left;
        }
        else
        {
            goChatPaopao_Left.SetActive(false);
            goChatPaopao_Right.SetActive(true);

            this.textContinue = this.textContinue_Right;
            this.textContent = this.textContent_Right;
            this.textName = this.textName_Right;
            this.imageAvatar = this.imageAvatar_Right;
        }

        imageAvatar.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/Avatar", item.avatar);
        // Falls back to the "Null" avatar when the named sprite does not load.
        if (imageAvatar.sprite == null)
        {
            imageAvatar.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/Avatar", "Null");
        }
        
        textName.text = item.name;
        if (item.background != null)
        {
        }

        DoBgEffect(item.bgEffect);

        _contextStr = item.content;

        int total = _contextStr.Length;
        textContent.text = string.Empty;
        _curLength = 0;
        _nextAddTimer = 0f;
        _contextAllShown = false;

        textContinue.gameObject.SetActive(false);

        // positionUp raises the window by 200 units; otherwise it sits at the origin.
        if (item.positionUp)
            dialogWindow.localPosition = new Vector3(0f, 200f, 0f);
        else
            dialogWindow.localPosition = new Vector3(0f, 0f, 0f);
    }

    private void Update()
    {
        if (_contextAllShown)
            return;

        // Hide items never type and never start the voice audio.
        if (stage.dialogItems[m_CurIdx].hide)
            return;

        if (!audioSource.isPlaying)
            audioSource.Play();

        _nextAddTimer += Time.unscaledDeltaTime;
        // Several characters can appear in one frame. Example: a 0.1 s frame at 0.03 s per
        // character adds 3 characters and carries 0.01 s over.
        while (_nextAddTimer > _nextDuration)
        {
            _nextAddTimer -= _nextDuration;
            _curLength++;
        }
        if (_curLength >= _contextStr.Length)
        {
            textContent.text = _contextStr;
            _contextAllShown = true;
            textContinue.gameObject.SetActive(true);
            audioSource.Stop();
        }
        else
        {
            // The unrevealed tail stays in the string with a fully transparent colour, so the text
            // keeps its final layout while characters appear.
            string sub = _contextStr.Substring(0, _curLength) + "<color=#00000000>" + _contextStr.Substring(_curLength) + "</color>";
            textContent.text = sub;
        }
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        // On a hide item, any tap ends the dialog.
        if (stage.dialogItems[m_CurIdx].hide)
        {
            VSWorldData.dialogPlay.AddPlay(stage);
            CibaModalDialogManager.ExitWindow(ModalDialogExitCode.Close);
            return;
        }

        // The first tap completes the text at once; the next tap moves on to the following item.
        if (!_contextAllShown)
        {
            textContent.text = _contextStr;
            _contextAllShown = true;
            textContinue.gameObject.SetActive(true);
            audioSource.Stop();
        }
        else
        {
            m_CurIdx++;
            if (!_CheckValid())
            {
                VSWorldData.dialogPlay.AddPlay(stage);
                CibaModalDialogManager.ExitWindow(ModalDialogExitCode.Close);
                return;
            }

            _UpdateState();
        }
    }

    /// <summary>
    /// Hides the current target when the window goes away, so it is not left active on the panel.
    /// </summary>
    private void OnDisable()
    {
        if (curUIShow != string.Empty && uiShowPanel != null)
        {
            var last = uiShowPanel.transform.Find(curUIShow);
            if (last != null)
            {
                last.gameObject.SetActive(false);
            }
        }
    }

    private void DoBgEffect(BgEffect bgEffect)
    {
        if (bgEffect == BgEffect.MoveShock)
        {
            // MoveShock places the background at y 20 and tweens it down to 0 over 0.2 s with
            // DOTween.
            background.transform.position = new Vector3(0f, 20f, 0f);
            background.transform.DOMoveY(0f, 0.2f).Loops();
        }
        else if (bgEffect == BgEffect.FadeDown)
        {
            // FadeDown darkens the background with half-transparent black; other effects leave it
            // as it was from the earlier item.
            background.color = new Color(0f, 0f, 0f, 0.5f);
        }
    }
}
