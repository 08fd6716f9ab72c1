/*
 * Sets the Image to the sprite of a generic source that is in the fleet, and hides it when the
 * source is not in the fleet. An empty source shows the "None" common icon. The sprite folder is
 * chosen by type. Any type with no sprite ends on the "Unknown" common icon.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Image ) )]
public class VS2GenericInfo_Icon : MonoBehaviour {
	
	public void MC_Show( VS2GenericSource source ) {
		if( source.isEmpty ) {
			GetComponent<Image>().enabled = true;
			GetComponent<Image>().sprite = 
				CibaResourceManager.instance.LoadAsset<Sprite>( 
					"GUI/CommonIcon", "None" );
			return;
		}

		if( source.isInFleet ) {
			GetComponent<Image>().enabled = true;
			// The sprite is cleared first so that a type with no branch below, or a failed load,
			// reaches the Unknown fallback and does not keep the previous sprite.
			GetComponent<Image>().sprite = null;
			if( source.type == GenericType.OwnUnit || 
				source.type == GenericType.Turret || 
				source.type == GenericType.Base ) {
				string unitName = source.name;
				// A faction with non-zero defaultPartLooks asks for a variant. With name "A" and
				// defaultPartLooks 2, "A_2" is tried first and plain "A" is the fallback.
				if( Common.factions[source.player.faction].defaultPartLooks != 0 ) {
					unitName = unitName + "_" + Common.factions[source.player.faction].defaultPartLooks;
				}
				GetComponent<Image>().sprite = 
					CibaResourceManager.instance.LoadAsset<Sprite>(
						"GUI/UnitIcon", unitName );
				if( GetComponent<Image>().sprite == null ) {
					GetComponent<Image>().sprite = 
						CibaResourceManager.instance.LoadAsset<Sprite>(
							"GUI/UnitIcon", source.name );
				}
			}
			else if( source.type == GenericType.BaseSkill ) {
				GetComponent<Image>().sprite = 
					CibaResourceManager.instance.LoadAsset<Sprite>( 
						"GUI/SkillIcon", source.name );
			}
			else if( source.type == GenericType.CustomUnit ) {
				// Custom and prefab units are looked up by source.unitName, not by source.name.
				GetComponent<Image>().sprite = 
					CibaResourceManager.instance.LoadAsset<Sprite>( 
						"GUI/CustomUnitIcon", source.unitName );
			}
			else if( source.type == GenericType.PrefabUnit ) {
				GetComponent<Image>().sprite = 
					CibaResourceManager.instance.LoadAsset<Sprite>( 
						"GUI/CustomUnitIcon", source.unitName );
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
