/*
 * Draws the icon of a generic source that is not yet in the fleet, the counterpart of
 * VS2GenericInfo_Icon. In-fleet and empty sources hide the Image. Unlike that class, no faction
 * look suffix is tried. Prefab units have no branch here, so they fall through to the Unknown
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Image ) )]
public class VS2GenericInfo_IconLocked : MonoBehaviour {
	
	public void MC_Show( VS2GenericSource source ) {
		if( source.isEmpty ) {
			GetComponent<Image>().enabled = false;
			return;
		}
		GetComponent<Image>().enabled = true;

		if( source.isInFleet == false ) {
			GetComponent<Image>().sprite = null;

			if( source.type == GenericType.OwnUnit || 
				source.type == GenericType.Turret || 
				source.type == GenericType.Base ) {
				GetComponent<Image>().sprite = 
					CibaResourceManager.instance.LoadAsset<Sprite>( 
						"GUI/UnitIcon", source.name );
			}
			else if( source.type == GenericType.BaseSkill ) {
				// 船长技能
				GetComponent<Image>().sprite = 
					CibaResourceManager.instance.LoadAsset<Sprite>( 
						"GUI/SkillIcon", source.name );
			}
			else if( source.type == GenericType.CustomUnit ) {
				// Custom units are looked up by the unitName of source.unit.
				GetComponent<Image>().sprite = 
					CibaResourceManager.instance.LoadAsset<Sprite>( 
						"GUI/CustomUnitIcon", source.unit.unitName );
			}
			if( GetComponent<Image>().sprite == null ) {
				GetComponent<Image>().sprite = 
					CibaResourceManager.instance.LoadAsset<Sprite>( 
						"GUI/CommonIcon", "Unknown" );
			}
		}
		else {
			GetComponent<Image>().enabled = false;
		}
	}
}
