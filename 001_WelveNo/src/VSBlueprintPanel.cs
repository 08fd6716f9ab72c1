/*
 * Shows one unit's blueprint count as a rolling number. Nothing is displayed until Show picks the
 * unit by the source's name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VSBlueprintPanel : MonoBehaviour
{
    public Text textValue;

    DataGenericUnitEx data;
    CibaGradientNumber _gn = new CibaGradientNumber(0, 200, 0.2f);
    CibaAmount _amount = new CibaAmount(0);

    void Start()
    {
        _gn.Init(0);
        _amount.amount = 0;
        _amount.Abbreviate();
    }

    public void Show(VS2GenericSource source)
    {
        // Update re-reads this unit's blueprint every frame, so later changes animate too.
        data = WorldData.units.Get(source.name);
        _gn.Init(data.blueprint);
        _amount.amount = data.blueprint;
    }

    void Update()
    {
        if (!GameClient.isLoginOK) return;

        if (data == null) return;
        int newValue = data.blueprint;

        _gn.Set(newValue);
        _amount.amount = Mathf.RoundToInt(_gn.Get());
        textValue.text = _amount.ToString();

        _gn.Update(Time.unscaledDeltaTime);
    }
}
