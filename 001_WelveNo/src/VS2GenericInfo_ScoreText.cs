/*
 * Shows the score of own, custom and prefab units, optionally after the localized "Score" label.
 * Empty sources and every other type get a blank text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Text ) )]
public class VS2GenericInfo_ScoreText : MonoBehaviour {
	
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

		if( source.type == GenericType.OwnUnit ||
			source.type == GenericType.CustomUnit 
			|| source.type == GenericType.PrefabUnit ) {
			VSUnitConfig config = VSUnitConfigDefine.Get( source.name );
			if( showLabel ) {
				textValue.text = CibaLocalization.Get( "Score" ) + " " + source.score;
			}
			else {
				textValue.text = source.score + "";
			}
		}
		else {
			textValue.text = string.Empty;
		}
	}
}
