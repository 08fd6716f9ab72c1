/*
 * Writes a source's level into a Text, with three inspector switches. showLock chooses a red
 * "Locked" text or "1" for sources not in the fleet. showLabel puts the localized "Level" label in
 * front. showAddInfo uses levelWithAddInfo instead of the plain level.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Text ) )]
public class VS2GenericInfo_LevelText : MonoBehaviour {

	public bool showLabel;
	public bool showAddInfo;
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

		// An empty source is handled above, so this branch covers only real sources not yet in the
		// fleet.
		if( source.isInFleet == false ) {
			if( showLock ) {
				textName.text = "<color=#ff0000ff>" + 
					CibaLocalization.GetUI("Locked") + "</color>";
			}
			else {
				textName.text = "1";
			}
		}
		else {
			// For example, showLabel on and showAddInfo off gives the "Level" entry, a space, then
			// source.level.
			if( showLabel ) {
				if( showAddInfo ) {
					textName.text = CibaLocalization.Get( "Level" ) + " " + source.levelWithAddInfo;
				}
				else {
					textName.text = CibaLocalization.Get( "Level" ) + " " + source.level;
				}
			}
			else {
				if( showAddInfo ) {
					textName.text = source.levelWithAddInfo;
				}
				else {
					textName.text = source.level + "";
				}
			}
		}
	}
}
