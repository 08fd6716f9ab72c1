/*
 * Rebuilds a row of driver icons for a unit, one pooled item per filled driver slot. The unit is
 * looked up in the source player's unit list by source.name. Each show first returns every
 * existing child to the pool, then adds fresh items.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2GenericInfo_DriverListPanel : MonoBehaviour {

	public GameObject prefabDriverIconItem;

	void Awake() {
	}

	/// <summary>
	/// When the panel is disabled, each child's inline text is set to a single space.
	/// </summary>
	void OnDisable() {
		int count = transform.childCount;
		for( int i=0; i<count; i++ ) {
			EmojiText.Taurus.InlineText t = transform.GetChild( i ).
				GetComponent<EmojiText.Taurus.InlineText>();
			if( t != null ) {
				t.text = " ";
			}
		}
	}
	
	public void MC_Show( VS2GenericSource source ) {
		// The loop ends only if CibaGameObjectPool.Free takes the child off this transform,
		// because the loop checks childCount each time.
		while( transform.childCount > 0 ) {
			CibaGameObjectPool.Free( transform.GetChild(0).gameObject );
		}

		DataGenericUnitEx unit = source.player.units.Get( source.name );
		if( unit == null ) {
			return;
		}

		// Empty slots are skipped but keep their index. With slots 0 and 2 filled, two icons are
		// created and initialised with indices 0 and 2.
		for( int i=0; i<unit.driverInstall.Count; i++ ) {
			DataDriver driver = unit.GetDriverSlotInstall( i );
			if( driver == null ) {
				continue;
			}
			GameObject go = CibaGameObjectPool.Get( prefabDriverIconItem );
			go.transform.SetParent( transform );
			go.transform.localScale = Vector3.one;
			
			VS2GenericInfoDriverIcon icon = go.GetComponent<
				VS2GenericInfoDriverIcon>();
			icon.Init( driver, i );
		}
	}
}
