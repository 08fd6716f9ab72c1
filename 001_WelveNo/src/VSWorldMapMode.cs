/*
 * Each frame, the label shows the localized hard or normal mode name according to
 * VSSetting.IsHard().
 */
using UnityEngine;

public class VSWorldMapMode : MonoBehaviour {
	public UnityEngine.UI.Text textMode;
	void Update () {
		textMode.text = VSSetting.IsHard() ? CibaLocalization.GetUI("HardMode") : CibaLocalization.GetUI("NormalMode");
	}
}
