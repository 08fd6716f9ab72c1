/*
 * Shows a unit-type icon and, when a Button sits on the same object, a popup explanation on click.
 * There are two entry points. The AssembleUnit overload always shows the Super icon and clears the
 * stored source. The VS2GenericSource overload picks the icon by type and clears the stored unit.
 * OnClick reads whichever of the two fields was last set, so one MC_Show call must come before a
 * click.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Image ) )]
public class VS2GenericInfo_TypeIcon : MonoBehaviour {

	private VS2GenericSource _source;
	private AssembleUnit _unit;

	void Awake() {
		// The listener is added only if a Button is present; without one the icon cannot be
		// clicked.
		if( GetComponent<Button>() != null ) {
			GetComponent<Button>().onClick.AddListener( OnClick );
		}
	}

	public void MC_Show( AssembleUnit unit ) {
		_unit = unit;
		// The source is cleared so OnClick takes the assembled-unit path.
		_source = null;
		GetComponent<Image>().sprite = 
			CibaResourceManager.instance.LoadAsset<Sprite>( 
				"GUI/CommonIcon", 
				"UnitType/Super" );
	}
	
	public void MC_Show( VS2GenericSource source ) {
		// The unit is cleared so OnClick takes the source path.
		_unit = null;
		_source = source;
		if( source.isEmpty ) {
			GetComponent<Image>().enabled = false;
			return;
		}
		GetComponent<Image>().enabled = true;

		// The sprite is cleared first so that an unmatched type, or a load that returns null,
		// reaches the Unknown fallback below.
		GetComponent<Image>().sprite = null;
		if( source.type == GenericType.OwnUnit ) {
			// Own units build the sprite path from the enum's name, so a DefenceType value named
			// Heavy would load "UnitType/Heavy".
			DefenceType type = source.unit.defenceType;
			GetComponent<Image>().sprite =
				CibaResourceManager.instance.LoadAsset<Sprite>(
					"GUI/CommonIcon", 
					"UnitType/" + type );
		}
		else if( source.type == GenericType.Turret ) {
			GetComponent<Image>().sprite =
				CibaResourceManager.instance.LoadAsset<Sprite>(
					"GUI/CommonIcon", 
					"UnitType/Turret" );
		}
		else if( source.type == GenericType.BaseSkill ) {
			GetComponent<Image>().sprite =
				CibaResourceManager.instance.LoadAsset<Sprite>(
					"GUI/CommonIcon", 
					"UnitType/BaseSkill" );
		}
		else if( source.type == GenericType.Base ) {
			GetComponent<Image>().sprite =
				CibaResourceManager.instance.LoadAsset<Sprite>(
					"GUI/CommonIcon", 
					"UnitType/Base" );
		}
		else if( source.type == GenericType.CustomUnit
			|| source.type == GenericType.PrefabUnit ) {
			GetComponent<Image>().sprite =
				CibaResourceManager.instance.LoadAsset<Sprite>(
					"GUI/CommonIcon", 
					"UnitType/Super" );
		}
		if( GetComponent<Image>().sprite == null ) {
			GetComponent<Image>().sprite =
				CibaResourceManager.instance.LoadAsset<Sprite>(
					"GUI/CommonIcon", 
					"Unknown" );
		}
	}
	
	public void OnClick() {
		// The assembled-unit path shows the Super text and returns without the click sound.
		if( _unit != null ) {
			CibaPopupTextWindow.ShowMsg( 
				CibaLocalization.FormatUI( "UnitType_Super" ), 
				( Vector2 )transform.position,
				3 );
			return;
		}

		if( _source.isEmpty ) {
			return;
		}
		// The click sound plays for every non-empty source, including bases, which have no popup
		// branch.
		VSAudioPlayer.PlayOneShot( VSAudio.UIButtonClick, 1 );
		if( _source.type == GenericType.OwnUnit ) {
			// The UI key is built the same way as the icon path, for example "UnitType_" followed
			// by the DefenceType name.
			CibaPopupTextWindow.ShowMsg( 
				CibaLocalization.FormatUI( 
					"UnitType_" + _source.unit.defenceType ), 
				( Vector2 )transform.position,
				3 );
		}
		else if( _source.type == GenericType.BaseSkill ) {
			CibaPopupTextWindow.ShowMsg( 
				CibaLocalization.GetUI( "GenericType_BaseSkill" ), 
				( Vector2 )transform.position,
				3 );
		}
		else if( _source.type == GenericType.Turret ) {
			CibaPopupTextWindow.ShowMsg( 
				CibaLocalization.GetUI( "GenericType_Turret" ), 
				( Vector2 )transform.position,
				3 );
		}
		else if( _source.type == GenericType.CustomUnit
			|| _source.type == GenericType.PrefabUnit ) {
			CibaPopupTextWindow.ShowMsg( 
				CibaLocalization.FormatUI( "UnitType_Super" ), 
				( Vector2 )transform.position,
				3 );
		}
	}
}
