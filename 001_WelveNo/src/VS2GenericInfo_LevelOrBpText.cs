/*
 * Switches a Text between a source's level and its blueprint count, following
 * VSOption.fleetShowLevelOrBlueprint. MC_Show stores the source and the current option. Update
 * redraws through _Set when the option changes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Text ) )]
public class VS2GenericInfo_LevelOrBpText : MonoBehaviour {

	public bool showAddInfo;

	private Text textName;
	private bool curLevelOrBlueprint;
	private VS2GenericSource source;

	void Awake() {
		textName = GetComponent<Text>();
	}

	/// <summary>
	/// Reads the stored source, so MC_Show must have been called before this runs.
	/// </summary>
	private void _Set() {
		// Custom units always take the level branch, whatever the option says.
		if( curLevelOrBlueprint || source.type == GenericType.CustomUnit ) {
			if( source.isEmpty ) {
				textName.text = string.Empty;
				return;
			}

			if( source.isInFleet == false ) {
				textName.text = string.Empty;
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
		else {
			// Blueprint mode shows the count in light blue for any non-empty source, in the fleet
			// or not.
			if( source.isEmpty ) {
				textName.text = string.Empty;
				return;
			}
			textName.text = "<color=#49CEFFFF>" + source.blueprintCount + 
				"</color>";
		}
	}
	
	public void MC_Show( VS2GenericSource source ) {
		curLevelOrBlueprint = VSOption.fleetShowLevelOrBlueprint;
		this.source = source;
		_Set();
	}

	/// <summary>
	/// Polls the option every frame, so a toggle elsewhere updates visible entries without another
	/// MC_Show call.
	/// </summary>
	void Update() {
		if( VSOption.fleetShowLevelOrBlueprint != curLevelOrBlueprint ) {
			curLevelOrBlueprint = VSOption.fleetShowLevelOrBlueprint;
			_Set();
		}
	}
}
