/*
 * Marker shown after the cruise fast fight records when fewer fights ran than requested, titled
 * with a fight number.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSCruiseFastFightStopPanel : MonoBehaviour
{
    public Text textTitle;

    public void Show(int idx)
    {
        textTitle.text = "#" + idx;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
