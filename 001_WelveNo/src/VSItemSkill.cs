/*
 * Spawns the bomb and missile item skills on behalf of a unit, running their timing as coroutines
 * on VSBattle.monoInstance because this class is not a MonoBehaviour; Init must run first so the
 * unit, faction, player id and style are set.
 */
using UnityEngine;
using System.Collections;

public class VSItemSkill
{
	int missilesCount = 0;
	string missilesTypeName = "BulletMissile";

	AttackInfo attackInfoBomb = new AttackInfo();
	AttackInfo attackInfoMissiles = new AttackInfo();

	Unit unitBase;
	int faction;
	int playerId;
	Style style;
	
	public void Init(Unit unitBase, int levelAdd)
	{
		this.unitBase = unitBase;
		this.faction = unitBase.faction;
		this.playerId = unitBase.playerId;
		this.style = unitBase.style;
	}
	
	public void CreateBomb(Vector3 pos)
	{
		VSBattle.monoInstance.StartCoroutine(_CreateBomb(pos));
	}

	IEnumerator _CreateBomb(Vector3 pos)
	{
		// The bomb lands half a second after the request.
		yield return new WaitForSeconds(0.5f);

		BulletManager.CreateAOE(attackInfoBomb.aoeEffect, pos, attackInfoBomb, unitBase, faction, playerId);
	}
	
	public void CreateMissiles(Vector3 pos)
	{
		int channelIndex = 0;
		float channelDistance = 99999f;

		for (int i = 0; i < VSConst.battleVSmoveChannelPosX.Length; ++i)
		{
			if (Mathf.Abs(pos.x - VSConst.battleVSmoveChannelPosX[i]) < channelDistance)
			{
				channelIndex = i;
				channelDistance = Mathf.Abs(pos.x - VSConst.battleVSmoveChannelPosX[i]);
			}
		}

		// Snaps to the nearest movement lane and starts 100 below the negated base height.
		pos.x = VSConst.battleVSmoveChannelPosX[channelIndex];
		pos.y = -VSConst.battleVSBasePosY - 100;
	
		VSBattle.monoInstance.StartCoroutine(_CreateMissiles(pos));
	}

	IEnumerator _CreateMissiles(Vector3 pos)
	{
		// Spreads launches so the last fires about two seconds after the first; five missiles wait
		// 0.5 s between each.
		float time = 2f / (missilesCount - 1);
		
		for (int i = 0; i < missilesCount; ++i)
		{
			float range = 300;
			Vector3 p = new Vector3(Random.Range(pos.x - range, pos.x + range), Random.Range(pos.y - 100, pos.y), -1);
			Vector3 up = new Vector3(0, 1, 0);
			BulletManager.CreateBullet(missilesTypeName, up, p, unitBase, attackInfoMissiles);
		
			yield return new WaitForSeconds(time);
		}
	}
}
