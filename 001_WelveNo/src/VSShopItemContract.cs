/*
 * Fills one contract entry in the shop: static name and description on Start, then state and
 * top-up progress after the account data is pulled. Each time the object is enabled, the status
 * texts are blanked and a coroutine waits for login before requesting top-up data. _Refresh,
 * called on a successful reply, writes the texts and forces the layout to recompute for the new
 * text sizes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class VSShopItemContract: MonoBehaviour
{
	/// <summary>
	/// Only 1 and 2 get a name and description, and only 1 gets state and progress text.
	/// </summary>
	public int					contractId;

	public Text					textName;
	public Text					textDesc;
	public Text					textState;
	public Text                 textTopPointProgress;

    public VerticalLayoutGroup group;

	void Start()
	{
        if (contractId == 1) {
			textName.text = CibaLocalization.Get(LocalizationType.Config, "Contract", "Contract1Name");
			textDesc.text = CibaLocalization.Get(LocalizationType.Config, "Contract", "Contract1Desc");
		}
        else if (contractId == 2) {
            textName.text = CibaLocalization.Get(LocalizationType.Config, "Contract", "Contract2Name");
            textDesc.text = CibaLocalization.Get(LocalizationType.Config, "Contract", "Contract2Desc");
        }
    }

    void OnEnable()
    {
        StartCoroutine(Refresh());
    }

	IEnumerator Refresh()
	{
        // A single space rather than an empty string blanks the text while data is pending.
        textState.text = " ";
        textTopPointProgress.text = " ";

        // Unity stops this coroutine if the object is disabled before login completes; the next
        // OnEnable starts a new one.
        yield return new WaitUntil(() => GameClient.isLoginOK);
        VSWorldData.topUp.Pull().AddRspSucc(_Refresh);
    }

	void _Refresh(WelveNo.CibaRequest req)
	{
        if (contractId == 1)
        {
            if (VSWorldData.topUp.contract1) {
                // A signed contract shows its end time formatted "yyyy-MM-dd HH:mm". Progress is
                // shown only while contract1CanSign is true.
                textState.text = CibaLocalization.Format(LocalizationType.Config, "Contract", "State_Signed", new object[] { VSWorldData.topUp.contract1End.ToString("yyyy-MM-dd HH:mm") });
                if (VSWorldData.topUp.contract1CanSign) {
                    // Progress string example: 30 points against a requirement of 100 gives the
                    // TopUpPoint inline icon followed by "30/100".
                    string pointpar = ConfigInlineIcon.Get("TopUpPoint") + VSWorldData.topUp.contract1Point + "/" + ConfigTopUp._.Contract1PointRequire.value;
                    string point = CibaLocalization.Format(LocalizationType.Config, "Contract", "TopUpProgress_Signed", new object[] { pointpar });
                    textTopPointProgress.text = point;
                }
                else {
                    textTopPointProgress.text =  " ";
                }
            }
            else {
                textState.text = CibaLocalization.Get(LocalizationType.Config, "Contract", "State_NoSign");
                string pointpar = ConfigInlineIcon.Get("TopUpPoint") + VSWorldData.topUp.contract1Point + "/" + ConfigTopUp._.Contract1PointRequire.value;
                string point = CibaLocalization.Format(LocalizationType.Config, "Contract", "TopUpProgress_NoSign", new object[] { pointpar });
                textTopPointProgress.text = point;
            }
        }

        // Forced after the text changes so the group and the two size fitters resize now rather
        // than on the next layout pass.
        group.SetLayoutVertical();
        textName.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        textState.GetComponent<ContentSizeFitter>().SetLayoutVertical();
    }
}
