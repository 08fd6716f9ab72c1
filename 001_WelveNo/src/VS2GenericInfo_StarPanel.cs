/*
 * A MonoBehaviour with no members.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2GenericInfo_StarPanel : MonoBehaviour {

}
