/*
 * Shows a money cost for a source. In the fleet it shows the level-up cost, left blank once
 * levelBase reaches ConfigCommon's GenericUnitMaxLevel. Outside the fleet it shows the research
 * unlock cost. Both amounts become an account "Money" AmountChange, formatted with an inline icon
 * prefix.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Text ) )]
public class VS2GenericInfo_LevelUpCostText : MonoBehaviour {
	
	public bool showLabel;

	private Text textValue;
	
	void Awake() {
		textValue = GetComponent<Text>();
	}
	
	public void MC_Show( VS2GenericSource source ) {
		if( source.isEmpty ) {
			textValue.text = string.Empty;
			return;
		}

		if( source.isInFleet ) {
			// A level at or above the configured cap has no further upgrade, so no cost is shown.
			if( source.levelBase >= 
				ConfigCommon._.GenericUnitMaxLevel ) {
				// 已满级
				textValue.text = string.Empty;
				return;
			}
			string text = string.Empty;
			if( showLabel ) {
				// The level-up label is followed by a space; the unlock label below is not.
				text = text + CibaLocalization.GetUI("LevelUpCost") + " ";
			}
			AmountChange amount = AmountChange.Create( AmountClazz.Account, 
				"Money", source.levelUpMoneyCost );
			text = text + amount.ToString( 
				CibaAmount.Format.SignSeparatorIcon, 
				" ", 
				true, 
				false, 
				AmountStringFormat.PrefixInlineIcon );
			textValue.text = text;
		}
		else {
			string text = string.Empty;
			if( showLabel ) {
				text = text + CibaLocalization.GetUI("UnlockCostMoney");
			}
			// The unlock price comes from source.research.cost, not from a level-up value.
			InfoGenericUnitResearch research = source.research;
			AmountChange amount = AmountChange.Create( AmountClazz.Account, 
				"Money", research.cost );
			text = text + amount.ToString( 
				CibaAmount.Format.SignSeparatorIcon, 
				" ", 
				true, 
				false, 
				AmountStringFormat.PrefixInlineIcon );
			textValue.text = text;
		}
	}
}
