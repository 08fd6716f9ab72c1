/*
 * Groups the flame effects spawned on a ship's nozzle children into four slots (main, back, left,
 * right) and forwards start, stop, shutdown and sprint commands to every non-null effect in a
 * slot. AddEffect fills the slots. Start, Stop and Shutdown then check inPlay to skip a command
 * the slot has already received. FlameEffectBase is the contract each effect implements, and its
 * back and shutdown hooks default to no-ops.
 */
using UnityEngine;

public class FlameCtrl
{
	public const int MAIN = 0;
	public const int BACK = 1;
	public const int LEFT = 2;
	public const int RIGHT = 3;

	// 按用途取的喷口: 主推进 / 转向时的两侧
	public static class ID
	{
		public const int Flame = MAIN;
		public const int Turn1 = LEFT;
		public const int Turn2 = RIGHT;
	}

	/// <summary>
	/// Indexed by MAIN, BACK, LEFT and RIGHT; each slot may hold several effects or none.
	/// </summary>
	public System.Collections.Generic.List<FlameEffectBase>[] flameEffects = new System.Collections.Generic.List<FlameEffectBase>[4];
	/// <summary>
	/// Last command per slot: 1 started, 0 stopped, -1 shut down. It begins at 0, so Stop does
	/// nothing until Start has run once.
	/// </summary>
	int[] inPlay = new int[4];
	public FlameCtrl()
	{
		for (int i = 0; i < 4; i++) {
			flameEffects [i] = new System.Collections.Generic.List<FlameEffectBase> ();
		}
	}

	public void Clear()
	{
		for (int i = 0; i <= RIGHT; i++) {
			foreach (var effect in flameEffects[i]) {
				if(effect != null){
					GameObject.Destroy (effect.gameObject);
				}
			}
		}
	}

	public void AddEffect(Transform transform,int faction,Model model)
	{
		var info = Common.factions [faction];
		var style = info.style;
		for (int i = 0; i < transform.childCount; i++) {
			var child = transform.GetChild (i);
			if (!child.name.StartsWith ("Flame")) {
				continue;
			}

			// A nozzle that already has children counts as bound, so calling AddEffect again does
			// not stack a second flame on it.
			if (child.childCount > 0) {
				//已经绑定了
				continue;
			}

			Effect flameEffect = EffectManager.CreateEffectOnChild ("Flame",child,faction,model.color,model.scale,style,model.mainRenderer,-10);
			if (flameEffect == null)
				continue;

			// The name prefix alone picks the slot, e.g. a child named FlameLeft2 joins the LEFT
			// list.
			if (child.name.StartsWith ("FlameMain")) {
				flameEffects [MAIN].Add (flameEffect as FlameEffectBase);
			}else if(child.name.StartsWith ("FlameBack")){
				flameEffects[BACK].Add(flameEffect as FlameEffectBase);
			}else if(child.name.StartsWith ("FlameLeft")){
				flameEffects[LEFT].Add(flameEffect as FlameEffectBase);
			}else if(child.name.StartsWith ("FlameRight")){
				flameEffects[RIGHT].Add(flameEffect as FlameEffectBase);
			}
		}
	}

	public void Shutdown(int flameType)
	{
		if (inPlay [flameType] == -1) {
			//已经完全关闭了。
			return;
		}
		if(flameEffects[flameType].Count == 0)
		{
			return;
		}

		foreach (var item in flameEffects[flameType]) {
			if (item != null) {
				item.Shutdown ();		
			}
		}
		inPlay [flameType] = -1;
	}


	public void Start(int flameType = MAIN)
	{
		if (inPlay [flameType] == 1) {
			return;
		}
		// With no effects the slot state is left unchanged, so a later AddEffect followed by Start
		// still runs.
		if(flameEffects[flameType].Count == 0)
		{
			return;
		}
		foreach (var item in flameEffects[flameType]) {
			if (item != null) {
				item.StartFlame();		
			}
		}
		inPlay [flameType] = 1;
	}

	public void Stop(int flameType = MAIN)
	{
		if (inPlay [flameType] == 0) {
			//已经停止了
			return;
		}
		if(flameEffects[flameType].Count == 0)
		{
			return;
		}

		foreach (var item in flameEffects[flameType]) {
			if (item != null) {
				item.StopFlame();		
			}
		}
		inPlay [flameType] = 0;
	}

	/// <summary>
	/// Sprint calls bypass inPlay and reach every effect in the slot each time.
	/// </summary>
	public void StartSprint(int flameType,float duration){
		foreach (var item in flameEffects[flameType]) {
			if (item != null) {
				item.StartSprint(duration);		
			}
		}
	}

	public void StopSprint(int flameType){
		foreach (var item in flameEffects[flameType]) {
			if (item != null) {
				item.StopSprint();		
			}
		}
	}
}

public abstract class FlameEffectBase : Effect{
	public abstract void StartFlame ();
	public abstract void StopFlame ();
	public abstract void StartSprint(float duration);
	public abstract void StopSprint ();
	public virtual void StartBack(){
	}
	public virtual void StopBack(){
	}
	public virtual void Shutdown(){
	}
}
