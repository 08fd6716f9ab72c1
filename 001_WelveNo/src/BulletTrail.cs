/*
 * Moves a bullet in a straight line until its remaining distance runs out or it collides, then
 * leaves its trail renderer visible until the trail has faded. At that point SelfDestory disables
 * the collider and frees the object after the trail's lifetime. The destroyed flag stops movement
 * and keeps the delayed free from being scheduled twice.
 */
using DG.Tweening;
using UnityEngine;

public class BulletTrail : Bullet {
	private TrailRenderer _renderer;
	private Collider2D _collider;

	bool destroyed;

	public override void OnNew(Model mode, InfoBullet infoBullet, int faction) {
		_renderer = GetComponentInChildren<TrailRenderer>();
		_collider = GetComponent<Collider2D>();
		// Trail lifetime comes from the "trailTime" param; the prefab's own value is the default.
		_renderer.time = infoBullet.param.GetFloat("trailTime", _renderer.time);
		base.OnNew(mode, infoBullet, faction);
	}

	public override void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo attackInfo) {
		this.destroyed = false;
		// Clearing the trail and re-enabling the collider stops a reused instance from starting
		// with an old trail or no collider.
		_renderer.Clear();
		_collider.enabled = true;
		base.OnInit(p, dir, fromUnit, playerId, attackInfo);
	}

	public override void SelfDestory() {
		if (!collided) {
			// The impact effect plays only when the bullet ran out of range; a collision is
			// expected to have produced its own hit.
			EffectManager.CreateHitEffect(hitEffect, faction, model.color, transform.position);
		}
		if (!destroyed) {
			destroyed = true;
			_collider.enabled = false;
			// Killing any earlier tween tagged with this renderer means only the DelayedCall
			// created next, tagged the same way, is left to run. Its last argument makes the delay
			// ignore time scale.
			DOTween.Kill(_renderer);
			DOVirtual.DelayedCall(_renderer.time, () => { Free(); }, true).SetId(_renderer);
		}
	}

	protected override void Update() {
		if(Common.pause) {
			return;
		}
		if (destroyed) { return; }
		
		float d = Time.deltaTime * speed;
		transform.position += direction * d;

		leftDistance -= d;

		if (leftDistance < 0 || collided) {
			SelfDestory();
		}
	}
}
