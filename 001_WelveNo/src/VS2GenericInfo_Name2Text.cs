/*
 * Shows a category-style name for a source. Base skills and turrets show their GenericType label,
 * custom and prefab units their AssembleUnit core name, and other types their Unit core name. A
 * red "(Locked)" suffix is added when the source is not in the fleet.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Text ) )]
public class VS2GenericInfo_Name2Text : MonoBehaviour {
	
	private Text textName;
	
	void Awake() {
		textName = GetComponent<Text>();
	}
	
	public void MC_Show( VS2GenericSource source ) {
		if( source.type == GenericType.BaseSkill ) {
			textName.text = CibaLocalization.Get( "GenericType", "BaseSkill" );
		}
		else if( source.type == GenericType.Turret ) {
			textName.text = CibaLocalization.Get( "GenericType", "Turret" );
		}
		else if( source.type == GenericType.CustomUnit
			|| source.type == GenericType.PrefabUnit ) {
			textName.text = CibaLocalization.GetCore( "AssembleUnit", source.name );
		}
		else {
			textName.text = CibaLocalization.GetCore( "Unit", source.name );
		}

		// The suffix is appended after the name is set, so the name stays and the lock note
		// follows it.
		if( source.isInFleet == false ) {
			textName.text += "<color=#ff0000ff>(" +
				CibaLocalization.GetUI("Locked") + ")</color>";
		}
	}
}
