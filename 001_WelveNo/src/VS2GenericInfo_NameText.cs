/*
 * Shows the display name of a source. Unit types first try a localized agent name, then fall back
 * to the core name keyed by source.name. The agent name is AssembleUnitAgent for custom and prefab
 * units and UnitAgent for the rest. Skills and turrets go straight to their core name.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Text ) )]
public class VS2GenericInfo_NameText : MonoBehaviour {

	private Text textName;
	
	void Awake() {
		textName = GetComponent<Text>();
	}
	
	public void MC_Show( VS2GenericSource source ) {
		// Gets the Text again in case MC_Show runs before Awake has assigned it.
		if( textName == null ) {
			textName = GetComponent<Text>();
		}
		if( source.type == GenericType.BaseSkill ) {
			textName.text = CibaLocalization.GetCore( "Skill", source.name );
		}
		else if( source.type == GenericType.Turret ) {
			textName.text = CibaLocalization.GetCore( "Unit", source.name );
		}
		else if( source.type == GenericType.CustomUnit ) {
			// Custom units look up the agent name by the unitName of source.unit.
			string assembleUnitName = CibaLocalization.GetEmptyIfNull( CibaLocalization.Core, "AssembleUnitAgent", source.unit.unitName );
			// GetEmptyIfNull returns an empty string for a missing entry, which selects the
			// core-name fallback.
			if( assembleUnitName == string.Empty ) {
				textName.text = CibaLocalization.GetCore( "AssembleUnit", source.name );
			}
			else {
				textName.text = assembleUnitName;
			}
		}
		else if( source.type == GenericType.PrefabUnit ) {
			// Prefab units look up the agent name by source.name instead.
			string assembleUnitName = CibaLocalization.GetEmptyIfNull( CibaLocalization.Core, "AssembleUnitAgent", source.name );
			if( assembleUnitName == string.Empty ) {
				textName.text = CibaLocalization.GetCore( "AssembleUnit", source.name );
			}
			else {
				textName.text = assembleUnitName;
			}
		}
		else {
			// Every remaining type, own units and bases included, reads source.unit here.
			string unitName = CibaLocalization.GetEmptyIfNull( CibaLocalization.Core, "UnitAgent", source.unit.unitName );
			if( unitName == string.Empty ) {
				textName.text = CibaLocalization.GetCore( "Unit", source.name );
			}
			else {
				textName.text = unitName;
			}
		}
	}
}
