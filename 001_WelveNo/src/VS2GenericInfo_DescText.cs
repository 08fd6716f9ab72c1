/*
 * Shows the localized description of a generic source in a Text. Base skills get a blank text.
 * Custom and prefab units read the AssembleUnitDesc entry, and every other type reads UnitDesc,
 * both keyed by source.name.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2GenericInfo_DescText : MonoBehaviour {

	public Text text;

	void Awake() {
		// Uses a Text on the same object when none was assigned in the inspector.
		if( text == null ) {
			text = GetComponent<Text>();
		}
	}
	
	public void MC_Show( VS2GenericSource source ) {
		if( source.type == GenericType.BaseSkill ) {
			if( text != null ) {
				text.text = string.Empty;
			}
			return;
		}

		string desc;
		if( source.type == GenericType.CustomUnit
			|| source.type == GenericType.PrefabUnit ) {
			// 图纸描述
			desc = CibaLocalization.GetEmptyIfNull( 
				2, 
				"AssembleUnitDesc", 
				source.name );
		}
		else {
			desc = CibaLocalization.GetEmptyIfNull( 
				2, 
				"UnitDesc", 
				source.name );
		}
		// A missing entry clears the text so the previous source's description does not stay on
		// screen.
		if( string.IsNullOrEmpty( desc ) ) {
			if( text != null ) {
				text.text = string.Empty;
			}
			return;
		}

		if( text != null ) {
			text.text = desc;
		}
	}
}
