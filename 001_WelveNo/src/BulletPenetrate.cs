/*
 * Its collision handler attacks each target it touches but never sets collided, so the bullet
 * keeps flying through targets.
 */
using UnityEngine;

public class BulletPenetrate : Bullet {
		protected override void OnCollisionEnter2D(Collision2D coll) {
			if (collided) return;
			if (targetPick.From(coll)) {
				attackInfo.AttackOn(targetPick, transform.position, myUnit, hitEffect, faction);
			}
		}
	}
