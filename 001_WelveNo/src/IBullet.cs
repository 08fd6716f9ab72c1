/*
 * Bullet contract: set up through OnNew and OnInit, released through OnFree and Free.
 */
using UnityEngine;

public interface IBullet
{

	void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info);
	void OnNew(Model model, InfoBullet infoBullet, int faction);
	void OnFree();
	void Free();
}
