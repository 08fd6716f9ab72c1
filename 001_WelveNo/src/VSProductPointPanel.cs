/*
 * Shows the account's product points, moving the shown number toward the current value each frame
 * and abbreviating large values.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSProductPointPanel : MonoBehaviour
{
    public Text textValue;

    private CibaGradientNumber _gn = new CibaGradientNumber(0, 25, 0.2f);

    private void Start()
    {
        _gn.Init(WorldData.account.productPoint);
    }

    private void Update()
    {
        _gn.Set(WorldData.account.productPoint);
        int shownPoint = Mathf.RoundToInt(_gn.Get());
        // Integer division truncates, so 12,345,678 shows as "12M" and 54,321 as "54K". The
        // comparisons are strict, so 10,000 shows in full and exactly 10,000,000 shows as
        // "10000K".
        if (shownPoint > 10000000)
        {
            textValue.text = (shownPoint / (1000000)).ToString("f0") + "M";
        }
        else if (shownPoint > 10000)
        {
            textValue.text = (shownPoint / 1000).ToString("f0") + "K";
        }
        else
        {
            textValue.text = shownPoint.ToString();
        }
        _gn.Update(Time.unscaledDeltaTime);

    }
}
