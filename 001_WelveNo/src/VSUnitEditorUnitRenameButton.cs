/*
 * Lets the player rename the editor's current unit by swapping its name label for an input field.
 * A click loads the unit from VSUnitEditorUIEvent.curUnitId, fills the field with its nickname and
 * locks the button. Ending the edit strips quotes, angle brackets, tabs and line breaks. If the
 * text is unchanged, blank or fails the bad-word check (which shows a popup), the old name comes
 * back; otherwise the new name is saved. Each path hides the field and unlocks the button after a
 * short unscaled delay.
 */
using AlviTec;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VSUnitEditorUnitRenameButton : MonoBehaviour
{
    public InputField inputField;
    public AssembleUnitInfo_NickName infoName;

    private CustomUnit unit;
    /// <summary>
    /// True from the click until 0.25 s after editing ends; both handlers return early when it does
    /// not match what they expect.
    /// </summary>
    private bool inInput;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
        inputField.onEndEdit.AddListener(OnEndEdit);
        inputField.gameObject.SetActive(false);
        infoName.gameObject.SetActive(true);
    }

    private void OnClick()
    {
        if (inInput)
        {
            return;
        }
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        inputField.gameObject.SetActive(true);
        infoName.gameObject.SetActive(false);

        unit = WorldData.player.sourceList.GetCustomUnit(VSUnitEditorUIEvent.curUnitId);
        inputField.text = unit.nickName;
        inputField.ActivateInputField();
        inInput = true;
        GetComponent<Button>().interactable = false;
    }

    private void OnEndEdit(string str)
    {
        if (!inInput)
        {
            return;
        }

        // Example: the input "<Ace>\t" becomes "Ace" after these replacements.
        str = str.Replace("\"", string.Empty);
        str = str.Replace("'", string.Empty);
        str = str.Replace("<", string.Empty);
        str = str.Replace(">", string.Empty);
        str = str.Replace("\n", string.Empty);
        str = str.Replace("\r", string.Empty);
        str = str.Replace("\t", string.Empty);

        // Text made only of spaces counts as blank here and keeps the old name.
        if (str == unit.nickName || str.Trim() == string.Empty)
        {
            inputField.text = unit.nickName;
            inputField.gameObject.SetActive(false);
            infoName.gameObject.SetActive(true);
            // SetUpdate(true) lets the delay run even at a time scale of 0; for those 0.25 s the
            // button stays non-interactable and inInput stays true, so clicks are ignored.
            DOVirtual.DelayedCall(0.25f, () =>
            {
                inInput = false;
                GetComponent<Button>().interactable = true;
            }).SetUpdate(true);
            return;
        }
        // Check returning false rejects the name: a localized message pops up beside this button
        // and the old name is put back.
        if (!CibaLocalization.badWordMask.Check(str))
        {
            Vector2 pos = CibaPopupWindowHelper.GetPopupWorldPoint(transform as RectTransform, new Vector2(0, 1));
            CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("UserErrorMsg", "NickNameContainsBadWord"), pos);
            inputField.text = unit.nickName;
            inputField.gameObject.SetActive(false);
            infoName.gameObject.SetActive(true);
            DOVirtual.DelayedCall(0.25f, () =>
            {
                inInput = false;
                GetComponent<Button>().interactable = true;
            }).SetUpdate(true);
            return;
        }
        unit.SetNickName(str);
        WorldData.customUnits.LazyPush();
        infoName.MC_Show(unit);
        inputField.gameObject.SetActive(false);
        infoName.gameObject.SetActive(true);
        DOVirtual.DelayedCall(0.25f, () =>
        {
            inInput = false;
            GetComponent<Button>().interactable = true;
        }).SetUpdate(true);
    }
}
