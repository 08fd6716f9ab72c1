/*
 * Caches the Text on the same object and shows nothing itself.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Text ) )]
public class VS2GenericInfo_SkillCastDescText : MonoBehaviour {
	
	private Text textName;

	void Awake() {
		textName = GetComponent<Text>();
	}
}
