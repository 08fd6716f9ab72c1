/*
 * Debug button that alternates the global time scale between 1 and 2 and shows the current
 * multiplier on its label.
 */
using UnityEngine;
using UnityEngine.UI;

internal class VS2BattleTestSpeed : MonoBehaviour
{
    public Text text;
    private int speedUp = 0;

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(this.OnClick);
    }

    private void OnClick()
    {
        // speedUp flips 0→1→0, so successive clicks set timeScale to 2, 1, 2.
        this.speedUp = (this.speedUp + 1) % 2;
        Time.timeScale = 1 + this.speedUp;
        this.text.text = "测试\nx " + Time.timeScale.ToString("f0");
    }
}
