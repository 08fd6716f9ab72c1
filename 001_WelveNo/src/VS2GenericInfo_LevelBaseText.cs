/*
 * Shows the base level of an in-fleet source, optionally after the localized "Level" label. For a
 * source not in the fleet it shows either a red "Locked" text or the fixed "1", chosen by
 * showLock.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Text ) )]
public class VS2GenericInfo_LevelBaseText : MonoBehaviour {
	
	public bool showLabel;
	public bool showLock;
	
	private Text textName;
	
	void Awake() {
		textName = GetComponent<Text>();
	}
	
	public void MC_Show( VS2GenericSource source ) {
		if( source.isEmpty ) {
			textName.text = string.Empty;
			return;
		}

		if( source.isInFleet == false ) {
			if( showLock ) {
				textName.text = "<color=#ff0000ff>" + 
					CibaLocalization.GetUI("Locked") + "</color>";
			}
			else {
				// A source that is not in the fleet with showLock off shows "1".
				textName.text = "1";
			}
		}
		else {
			if( showLabel ) {
				textName.text = CibaLocalization.Get( "Level" ) + " " + 
					source.levelBase;
			}
			else {
				textName.text = source.levelBase + "";
			}
		}
	}
}
