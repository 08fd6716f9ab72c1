/*
 * Tints the Image by source type. Sources not in the fleet are gray. Own units use
 * qualityColors[3] when their research rarity is above 0, and a fixed teal (0, 0.8, 0.8)
 * otherwise. Turrets, base skills and bases share qualityColors[2], and custom and prefab units
 * use qualityColors[5].
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Image ) )]
public class VS2GenericInfo_TypeColor : MonoBehaviour {
	
	VS2GenericSource _source;
	
	public void MC_Show( VS2GenericSource source ) {
		_source = source;
		if( source.isEmpty ) {
			GetComponent<Image>().enabled = false;
			return;
		}
		GetComponent<Image>().enabled = true;

		// The gray check runs before any type check, so it wins for every type.
		if( source.isInFleet == false ) {
			GetComponent<Image>().color = Color.gray;
		}
		else if( source.type == GenericType.OwnUnit ) {
			if( source.research.rarity > 0 ) {
				GetComponent<Image>().color = Common.qualityColors[3];
			}
			else {
				GetComponent<Image>().color = new Color( 0, 0.8f, 0.8f );
			}
		}
		else if( source.type == GenericType.Turret ) {
			GetComponent<Image>().color = Common.qualityColors[2];
		}
		else if( source.type == GenericType.BaseSkill ) {
			GetComponent<Image>().color = Common.qualityColors[2];
		}
		else if( source.type == GenericType.Base ) {
			GetComponent<Image>().color = Common.qualityColors[2];
		}
		else if( source.type == GenericType.CustomUnit || source.type == GenericType.PrefabUnit ) {
			GetComponent<Image>().color = Common.qualityColors[5];
		}
	}
}
