/*
 * Init places the effect at a local position and scales x and y by r/256, so r = 128 gives 0.5. It
 * also hides the renderer.
 */
using UnityEngine;
using DG.Tweening;

public class VSMissionClickEffect : MonoBehaviour {
	public VSMissionClickEffect Init(float r, Vector3 p){
		transform.localPosition = p;
		transform.localScale = new Vector3(r/256f, r/256f, 1);
		GetComponent<Renderer> ().enabled = false;
		return this;
	}
	public void Show(){
	}
}
