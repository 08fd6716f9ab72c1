/*
 * Shows a typewriter-style message box. Init loads a localized string and resets the state, and
 * after a 0.7 second delay Update reveals the text one character per interval on unscaled time,
 * with the audio source playing while it types. The hidden remainder stays in the text inside a
 * transparent color tag, so the full text keeps its layout while only the revealed part is
 * visible. Before the text finishes, a press skips ahead to the next line break or to the end.
 * After all the text is shown, a press closes the modal dialog with Accept.
 */
using AlviTec;
using WelveNo;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

#pragma warning disable 0649
#pragma warning disable 0414

//诡语消息窗口
public class VSMsgBoxStory : MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler
{
    public Text textContent;
    public Text textContinue;
    public AudioSource audioSource;

    private int     _curLength;
    private float   _nextAddTimer;      //透明度添加计时器
    /// <summary>
    /// 0.06 seconds per character, which Init lowers to 0.03 for English.
    /// </summary>
    private float   _nextDuration = 0.06f;      //每个字符时间
    private string  _contextStr = string.Empty;    //显示文字的内容
    private bool    _contextAllShown;
    private float   _cursorTimer;       //光标淡入淡出计时器
    private float   delayTimer;    

    public void Init(string name)
    {
        int tableId = 4;
        _contextStr = CibaLocalization.Get(tableId, "Default", name);

        textContent.text        = string.Empty;
        _curLength              = 0;
        _nextAddTimer           = 0f;
        _contextAllShown        = false;
        // The delay blocks both typing and input for 0.7 seconds, and the audio starts when it
        // runs out.
        delayTimer              = 0.7f;

        textContinue.gameObject.SetActive(false);
        audioSource.Stop();

        if (CibaLocalization.langTypeName == "En")
        {
            _nextDuration = 0.03f;
        }
    }

    private void Update()
    {
        if (delayTimer>0f)
        {
            delayTimer -= Time.unscaledDeltaTime;
            if (delayTimer<=0f)
            {
                audioSource.Play();
            }

            return;
        }

        _cursorTimer = Mathf.Repeat(_cursorTimer + Time.unscaledDeltaTime, 1f);

        if (_contextAllShown)
        {
            textContent.text = _contextStr;
            return;
        }

        // Sound pauses while the last revealed character is a line break and resumes with the next
        // typed character.
        if (_curLength > 0 && _curLength < _contextStr.Length
            && (_contextStr[_curLength-1]=='\n' || _contextStr[_curLength-1]=='\r'))
        {
            if(audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }
        else
        {
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
            }
        }
        
        _nextAddTimer += Time.unscaledDeltaTime;
        // Subtracting the interval keeps leftover time but adds at most one character per frame;
        // for example, a 0.1 second frame at 0.06 adds one character and carries 0.04.
        if (_nextAddTimer > _nextDuration)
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
            // For example, "Hello" with _curLength 2 becomes "He<color=#00000000>llo </color>".
            string shown = _contextStr.Substring(0, _curLength) + "<color=#00000000>" + _contextStr.Substring(_curLength) + " </color>";
            textContent.text = shown;
        }
    }

    //// IPointerDownHandler 接口实现
    void UnityEngine.EventSystems.IPointerDownHandler.OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (delayTimer>0f)
        {
            return;
        }

        if (!_contextAllShown)
        {
            // The search starts at the current position, so a press mid-typing jumps to the next
            // newline at or after it, or shows everything if none remains.
            int aReturnIndex = _contextStr.IndexOf('\n', _curLength);
            if (aReturnIndex < 0)
            {
                textContent.text        = _contextStr;
                _contextAllShown        = true;
                textContinue.gameObject.SetActive(true);
                audioSource.Stop();
            }
            else
            {
                // _curLength lands on the newline itself, so typing resumes from that character
                // and the next Update puts back the hidden tail.
                _curLength              = aReturnIndex;
                textContent.text        = _contextStr.Substring(0, _curLength);
                _nextAddTimer           = 0f;
            }

            return;
        }

        // A press closes the dialog only after all the text is shown.
        CibaModalDialogManager.ExitWindow(ModalDialogExitCode.Accept);
    }
}   
