/*
 * Shows the tips object only for a non-empty, in-fleet source that IsInOtherCruiseUse reports as
 * in use relative to the fleet in VSCruiseFleetUIEvent.dataFleet.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2GenericInfo_InCruise : MonoBehaviour {
	
	public GameObject tips;

	public void MC_Show( VS2GenericSource source ) {
		if( source.isEmpty ) {
			tips.SetActive( false );
			return;
		}

		if( source.isInFleet == false ) {
			tips.SetActive( false );
			return;
		}
		// With no current cruise fleet there is nothing to compare against, so the tip stays
		// hidden.
		if( VSCruiseFleetUIEvent.dataFleet == null ) {
			tips.SetActive( false );
			return;
		}
		bool v = source.IsInOtherCruiseUse(
			VSCruiseFleetUIEvent.dataFleet );
		tips.SetActive( v );
	}
}
