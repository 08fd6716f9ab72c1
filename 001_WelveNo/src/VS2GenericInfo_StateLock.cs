/*
 * Shows the lock Image only for a source that is not in the fleet and whose player unit is not
 * ready for unlock. Empty and in-fleet sources hide it.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Image ) )]
public class VS2GenericInfo_StateLock : MonoBehaviour {
	
	public void MC_Show( VS2GenericSource source ) {
		if( source.isEmpty ) {
			GetComponent<Image>().enabled = false;
			return;
		}
		GetComponent<Image>().enabled = true;

		if( source.isInFleet ) {
			GetComponent<Image>().enabled = false;
		}
		else {
			// Looks up the unit in the source player's unit list by source.name to read
			// isReadyForUnlock.
			bool isUnlock = source.player.units.Get( source.name ).isReadyForUnlock;
			GetComponent<Image>().enabled = !isUnlock;
		}
	}
}
