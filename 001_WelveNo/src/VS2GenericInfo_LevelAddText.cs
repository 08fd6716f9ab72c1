/*
 * Shows a source's level bonus through AttributeValueFmt.IntAddOnly. The text is left blank for
 * empty sources and for sources not in the fleet.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Text ) )]
public class VS2GenericInfo_LevelAddText : MonoBehaviour {
	
	Text textName;
	
	void Awake() {
		textName = GetComponent<Text>();
	}
	
	public void MC_Show( VS2GenericSource source ) {
		if( source.isEmpty ) {
			textName.text = string.Empty;
			return;
		}

		if( source.isInFleet == false ) {
			textName.text = string.Empty;
			return;
		}
		textName.text = AttributeValueFmt.IntAddOnly( source.levelAdd );
	}
}
