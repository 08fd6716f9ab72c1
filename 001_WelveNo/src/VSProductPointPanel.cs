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
        int t = Mathf.RoundToInt(_gn.Get());
        if (t > 10000000)
        {
            textValue.text = (t / (1000000)).ToString("f0") + "M";
        }
        else if (t > 10000)
        {
            textValue.text = (t / 1000).ToString("f0") + "K";
        }
        else
        {
            textValue.text = t.ToString();
        }
        _gn.Update(Time.unscaledDeltaTime);

    }
}
