/*
 * Shows the build skill point cost from a unit's VSUnitConfig for own units flagged as skill point
 * units. The label and icon objects are shown only alongside the value. Units not yet in the fleet
 * are drawn at 0.6 alpha instead of 1. Every other source clears the text and hides both objects.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Text ) )]
public class VS2GenericInfo_SkillPointText : MonoBehaviour {
	
	public bool showLabel;
	public GameObject label;
	public GameObject icon;

	private Text textValue;

	void Awake() {
		textValue = GetComponent<Text>();
	}

	public void MC_Show( VS2GenericSource source ) {
		// Empty sources also hide the optional label and icon objects, so no stale decoration
		// stays visible.
		if( source.isEmpty ) {
			textValue.text = string.Empty;
			if( label != null ) {
				label.SetActive( false );
			}
			if( icon != null ) {
				icon.SetActive( false );
			}
			return;
		}

		if( source.type == GenericType.OwnUnit && 
			source.isSkillPointUnit ) {
			// The value comes from the unit configuration keyed by source.name, not from the
			// source itself.
			VSUnitConfig config = VSUnitConfigDefine.Get( source.name );
			if( showLabel ) {
				textValue.text = CibaLocalization.Get( "SkillPoint" ) + " " + 
					config.buildSkillPoint;
			}
			else {
				textValue.text = config.buildSkillPoint + "";
			}

			// Only the alpha changes. The text keeps its RGB, so a source not in the fleet still
			// shows its cost, just dimmed.
			if( source.isInFleet ) {
				textValue.color = CibaColor.Alpha( textValue.color, 1 );
			}
			else {
				textValue.color = CibaColor.Alpha( textValue.color, 0.6f );
			}

			if( label != null ) {
				label.SetActive( true );
			}
			if( icon != null ) {
				icon.SetActive( true );
			}
		}
		else {
			textValue.text = string.Empty;
			if( label != null ) {
				label.SetActive( false );
			}
			if( icon != null ) {
				icon.SetActive( false );
			}
		}
	}
}
