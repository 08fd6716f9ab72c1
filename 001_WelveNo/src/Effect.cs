/*
 * Base component for pooled visual effects. Subclasses implement Init(color) and may override
 * Play, Stop, ApplyParams and GetPlayDuration. Free hands the object back to EffectManager's
 * recycle pool instead of destroying it. SortOrder and SetOrder copy an owner renderer's sorting
 * layer and offset sorting orders from it, so effects draw relative to their unit or part. The MC_
 * methods forward to Play, Stop and Free.
 */
using UnityEngine;

public abstract class Effect : MonoBehaviour {
	[HideInInspector]
	public EffectPlayMode effectPlayMode;

	/// <summary>
	/// Returned by GetPlayDuration unless a subclass overrides it.
	/// </summary>
	public float effectPlayDurationTime;

	public abstract void Init(Color color);

	public void Free() {
		EffectManager.Free(gameObject);
	}

	public virtual void Stop() {
	}
	public virtual void Play() {
	}
	public virtual float GetPlayDuration() {
		return effectPlayDurationTime;
	}
	public virtual void ApplyParams(EffectParams effectParams) {

	}

	/// <summary>
	/// A null owner leaves the sorting unchanged. Returning this lets callers chain Init.
	/// </summary>
	public Effect SortOrder(Renderer orderOwner, int orderBase) {
		if(orderOwner == null)
			return this;

		Renderer[] renders = GetComponentsInChildren<Renderer>();
		for(int i = 0; i < renders.Length; i++) {
			renders[i].sortingLayerID = orderOwner.sortingLayerID;
			// The offset adds to each renderer's own order: owner 10, base 20 and renderer 1 give
			// 31. Calling it again adds the offset again.
			renders[i].sortingOrder = orderOwner.sortingOrder + orderBase + renders[i].sortingOrder;
		}
		return this;
	}
	public Effect SortOrder(Unit unit, int orderBase) {
		// Requires unit.mainFrame to carry a Renderer.
		Renderer owner = unit.mainFrame.GetComponent<Renderer>();
		Renderer[] renders = GetComponentsInChildren<Renderer>();
		for(int i = 0; i < renders.Length; i++) {
			renders[i].sortingLayerID = owner.sortingLayerID;
			renders[i].sortingOrder = owner.sortingOrder + orderBase + renders[i].sortingOrder;
		}
		return this;
	}
	public static void SetOrder(Unit unit, Renderer renderer, int orderBase) {
		Renderer owner = unit.mainFrame.GetComponent<Renderer>();
		renderer.sortingLayerID = owner.sortingLayerID;
		renderer.sortingOrder = owner.sortingOrder + orderBase + renderer.sortingOrder;
	}
	public static void SetOrder(Unit unit, GameObject goWtihrenderer, int orderBase) {
		Renderer owner = unit.mainFrame.GetComponent<Renderer>();
		Renderer renderer = goWtihrenderer.GetComponent<Renderer>();
		// Falls back to the first Renderer found among the object's children.
		if(renderer == null)
			renderer = goWtihrenderer.GetComponentInChildren<Renderer>();

		renderer.sortingLayerID = owner.sortingLayerID;
		renderer.sortingOrder = owner.sortingOrder + orderBase + renderer.sortingOrder;
	}

	public virtual void MC_EffectPlay() {
		Play();
	}
	public virtual void MC_EffectStop() {
		Stop();
	}
	public virtual void MC_EffectFree() {
		Free();
	}
}
