/*
 * Shows how many free stat points a unit has left, under a localized label. MC_Show reads
 * freeLeft, and Update moves the shown number toward it through CibaGradientNumber, truncating to
 * int. Init gets 0 for a newly shown unit and the current value when the same unit is shown again.
 * Update needs MC_Show to have found the "Value" text first.
 */
using UnityEngine;
using UnityEngine.UI;


public class AssembleUnitInfo_StatPointLeft : MonoBehaviour
{
    Text textName;
    Text textValue;
    int statPointLeft = 0;
    AssembleUnit curUnit;

    CibaGradientNumber _gn = new CibaGradientNumber(0, 5, 0.25f);

    void Awake()
    {
    }

    public void MC_Show(AssembleUnit unit)
    {
        textName = transform.Find("Name").GetComponent<UnityEngine.UI.Text>();
        textValue = transform.Find("Value").GetComponent<UnityEngine.UI.Text>();

        textName.text = CibaLocalization.Get("StatPointMisc", "LeftPoint");

        statPointLeft = unit.statPointGrowth.freeLeft;

        if (curUnit != unit)
        {
            _gn.Init(0);
        }
        else
        {
            _gn.Init(statPointLeft);
        }
        curUnit = unit;
    }

    private void Update()
    {
        _gn.Set(statPointLeft);
        textValue.text = ((int)_gn.Get()) + "";
        _gn.Update(Time.unscaledDeltaTime);
    }
}
