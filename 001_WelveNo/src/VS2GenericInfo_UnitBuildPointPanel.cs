/*
 * Shows a unit's build cost on a panel for own units, read from the unit's VSUnitConfig. If
 * buildPoint is greater than buildSkillPoint, that many of the first three child objects are
 * turned on. Otherwise the text shows buildSkillPoint and the three children are turned off.
 * Sources that are not own units turn off every child and clear the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2GenericInfo_UnitBuildPointPanel : MonoBehaviour {

	public Text textBuildSkillPoint;

	void Awake() {
	}
	
	public void MC_Show( VS2GenericSource source ) {
		if( source.type == GenericType.OwnUnit ) {
			// The configuration is keyed by the name of source.unit.
			_Show( source.unit.name );
		}
		else {
			for( int i=0; i<transform.childCount; i++ ) {
				transform.GetChild( i ).gameObject.SetActive( false );
			}
			textBuildSkillPoint.text = string.Empty;
		}
	}

	private void _Show( string unitName ) {
		int buildPoint = VSUnitConfigDefine.Get( unitName ).buildPoint;
		int buildSkillPoint = VSUnitConfigDefine.Get( unitName ).buildSkillPoint;
		// The two conditions in _Show are complements, so exactly one branch runs for any pair of
		// values.
		if( buildPoint > buildSkillPoint ) {
			textBuildSkillPoint.text = string.Empty;
			// The pips need exactly three children; any other count logs an error and leaves the
			// children as they were.
			if( transform.childCount == 3 ) {
				// Only 1 to 3 pips can be shown; a value outside that range logs an error and
				// leaves the children as they were.
				if( buildPoint <= 0
					|| buildPoint > 3 ) {
					Debug.LogError( "unit buidPoint not in [1,3]" );
					return;
				}
				int i=0;
				// With buildPoint 2, children 0 and 1 are turned on and child 2 is turned off. The
				// shared index carries on into the second loop.
				for( ; i<buildPoint; i++ ) {
					transform.GetChild( i ).gameObject.SetActive( true );
				}
				for( ; i<3; i++ ) {
					transform.GetChild( i ).gameObject.SetActive( false );
				}
			}
			else {
				Debug.LogError( "VSUnitBuildPointPanel childCount != 3" );
			}
		}
		if( buildPoint <= buildSkillPoint ) {
			// The number is followed by a fixed suffix string, and the first three children are
			// turned off.
			textBuildSkillPoint.text = buildSkillPoint + "辐能";
			for( int i=0; i<3; i++ ) {
				transform.GetChild( i ).gameObject.SetActive( false );
			}
		}
	}
}
