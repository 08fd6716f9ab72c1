/*
 * Drives a computer opponent that spends build points on units across three channels and may cast
 * a skill. The constructor indexes units by configured position, settles rush and cheat levels,
 * rolls the first timers and starts one opening coroutine on VSBattle.monoInstance. Update must
 * run every frame: it does nothing until that coroutine clears _inOpenGambit, then counts every
 * timer down per frame but acts only once per second, right after refreshing analysis. Each acting
 * tick runs periodic cheating, skill use, speed attacks, risk defence and then either a large
 * stored wave or a small harassment wave, mostly spending points through _BuildGroup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VS3PlayerAI
{
	private VS2PlayerBuilding building;
	private BaseSkill skill;

	/// <summary>
	/// Counts down to the next analysis refresh; it is reset to one second after each refresh,
	/// which is also the only moment Update takes decisions.
	/// </summary>
	private float analysisTimer;

	private float _rushTimer;        // 蓄兵器计时
	private float _randomTimer;      // 全随机出兵
	private int _randomBuildPoint;    // 全随机出兵需要的点数
	private int _cheatBuildPoint;     // 作弊所用的点数
	/// <summary>
	/// Number of times the current cheat has been postponed; at 0 the next blocked expiry postpones
	/// instead of halving the points.
	/// </summary>
	private int _cheatDelay;

	public AIPreference aiPreference;

	private enum OpenGambit { No = 0, Probing, AllForce }

	/// <summary>
	/// Unit indices grouped by primary position, secondary position, and both combined; each array
	/// has six slots indexed by the VSUnitPosition value.
	/// </summary>
	private List<int>[] positionUnitIdx;
	private List<int>[] position2UnitIdx;
	private List<int>[] positionAllUnitIdx;
	private float[] _captureTimers = new float[3];

	/// <summary>
	/// While true, Update returns at once; the opening coroutine sets it false after its last wait.
	/// </summary>
	private bool _inOpenGambit = true;

	private float _cheatTimer = 90f;
	private float _cheatCycle = 90f;
	private float _cheatAtRiskTimer = 60;

	public VS3Analysis analysis = new VS3Analysis();

	public VS3PlayerAI(VS2PlayerBuilding building, BaseSkill skill, AIPreference aiPreference)
	{
		this.building = building;
		this.skill = skill;
		this.analysisTimer = 1f;

		this.positionUnitIdx = new List<int>[6];
		this.position2UnitIdx = new List<int>[6];
		this.positionAllUnitIdx = new List<int>[6];
		for (int i = 0; i < 6; i++)
		{
			this.positionUnitIdx[i] = new List<int>();
			this.position2UnitIdx[i] = new List<int>();
			this.positionAllUnitIdx[i] = new List<int>();
		}

		for (int i = 0; i < building.unitInfos.Count; i++)
		{
			// A unit with no config counts as Main in both positions, so it still lands in the
			// tables.
			var iconfig = VSUnitConfigDefine.Get(building.unitInfos[i].name);
			int pos = (int)(iconfig == null ? VSUnitPosition.Main : iconfig.position);
			int pos2 = (int)(iconfig == null ? VSUnitPosition.Main : iconfig.position2);

			this.positionUnitIdx[pos].Add(i);
			this.position2UnitIdx[pos2].Add(i);
			// The combined table gets the unit once when both positions are equal, e.g. Main/Main
			// adds it once while Main/Speed adds it to two slots.
			this.positionAllUnitIdx[pos].Add(i);
			if (pos2 != pos)
				this.positionAllUnitIdx[pos2].Add(i);

		}

		// A fresh AIPreference is filled here, so the caller's object is only read; only
		// cheatLevel and rushLevel are set.
		this.aiPreference = new AIPreference();
		this.aiPreference.cheatLevel = aiPreference.cheatLevel;
		if (VSSetting.IsHard())
			this.aiPreference.cheatLevel = 4;

		// rushLevel at or below 0 is kept; 1 becomes 0 or 1 and anything higher becomes 1 or 2,
		// because the integer Random.Range excludes its upper bound.
		if(aiPreference.rushLevel <= 0)
		{
			this.aiPreference.rushLevel = aiPreference.rushLevel;
		}
		else if(aiPreference.rushLevel == 1)
		{
			this.aiPreference.rushLevel = UnityEngine.Random.Range(0, 2);
		}
		else
		{
			this.aiPreference.rushLevel = UnityEngine.Random.Range(1, 3);
		}

		// Each cheat level adds 0.05 to skill recovery speed, e.g. level 4 adds 0.2.
		if (this.aiPreference.cheatLevel > 0)
			building.buffSkillRecoverSpeedAdd += this.aiPreference.cheatLevel * 0.05f;

		if (VSSetting.IsHard())
		{
			building.recoverSpeed = VSConst.battleHardModeBuildPointSpeed;
			building.point = VSConst.battleHardModeInitBuildPoint;
		}


		// _SetNextRushBuild also rerolls the random wave, replacing the values from the call
		// before it.
		_SetNextRandomBuild();
		_SetNextRushBuild();
		_SetNextCheatBuild();

		// Overrides the 60-second field default, so the first risk cheat can fire after 30
		// seconds.
		_cheatAtRiskTimer = 30f;
		for (int i = 0; i < this._captureTimers.Length; i++)
		{
			this._captureTimers[i] = 5f;
		}
		this._inOpenGambit = true;
		// rushLevel 0 or below always gets the 0–2 point opening; other levels pick one of three
		// openings.
		if (this.aiPreference.rushLevel <= 0)
		{
			VSBattle.monoInstance.StartCoroutine(_OpenGambit0());
		}
		else
		{
			var p3 = CibaProbability.New(3);
			if (p3.Test(1))
				VSBattle.monoInstance.StartCoroutine(_OpenGambit1());
			else if (p3.Test(1))
				VSBattle.monoInstance.StartCoroutine(_OpenGambit2());
			else
				VSBattle.monoInstance.StartCoroutine(_OpenGambit3());
		}
	}

	private void _SetNextCheatBuild()
	{
		// Levels 1 and up cheat only on a coin flip and otherwise reach the else branch, which
		// parks the timer at 99999 with no points; level 0 always cheats for 8 points. E.g. level
		// 4 passes 52 to the Gaussian draw and gets 24 points.
		if (aiPreference.cheatLevel >= 1 && UnityEngine.Random.Range(0, 2) == 1)
		{
			_cheatTimer = _cheatCycle = CibaRandom.GaussianDistribution(60 - aiPreference.cheatLevel - 4, 1);
			_cheatBuildPoint = 12 + 3 * aiPreference.cheatLevel;
		}
		else if(aiPreference.cheatLevel == 0)
		{
			_cheatTimer = _cheatCycle = CibaRandom.GaussianDistribution(30, 1);
			_cheatBuildPoint =  8;
		}
		else
		{
			_cheatTimer = 99999;
			_cheatBuildPoint = 0;
		}

		_cheatDelay = 0;
	}

	/// <summary>
	/// 设置下次出阵间隔。
	/// </summary>
	private void _SetNextRushBuild(int pointDelay = 0)
	{
		// With no delay a fresh interval is rolled by rushLevel (6–14, 15–24 or 25–39 seconds); a
		// non-zero delay instead shifts the current timer by pointDelay divided by
		// realRecoverSpeed, negative values bringing it forward.
		if (pointDelay == 0)
		{
			// 普通
			if (aiPreference.rushLevel == 0)
				_rushTimer = UnityEngine.Random.Range(6, 15);
			// 较长
			else if (aiPreference.rushLevel == 1)
				_rushTimer = UnityEngine.Random.Range(15, 25);
			// 超长
			else if (aiPreference.rushLevel == 2)
				_rushTimer = UnityEngine.Random.Range(25, 40);

			else
				_rushTimer = UnityEngine.Random.Range(6, 15);
		}
		else
		{
			_rushTimer += pointDelay / building.realRecoverSpeed;
		}

		// The harassment timer is always shifted or rerolled together with the rush timer.
		_SetNextRandomBuild(pointDelay);
	}

	private void _SetNextRandomBuild(int pointDelay = 0)
	{
		// Each rushLevel picks a point budget starting at 3 and a timer of a multiplier times that
		// budget divided by realRecoverSpeed; e.g. level 1 rolling 5 points at speed 1 waits 15
		// seconds. Levels outside -1..2 leave both values unchanged.
		if (pointDelay == 0)
		{
			int minPoint = 3;
			if(aiPreference.rushLevel == -1)
			{
				// Range(3, 4) can only return 3, so levels -1 and 0 always use 3 points.
				_randomBuildPoint = UnityEngine.Random.Range(minPoint, 4);
				_randomTimer = 1f * _randomBuildPoint / building.realRecoverSpeed;
			}
			else if (aiPreference.rushLevel == 0)
			{
				_randomBuildPoint = UnityEngine.Random.Range(minPoint, 4);
				_randomTimer = 2f * _randomBuildPoint / building.realRecoverSpeed;
			}
			else if (aiPreference.rushLevel == 1)
			{
				_randomBuildPoint = UnityEngine.Random.Range(minPoint, 6);
				_randomTimer = 3 * _randomBuildPoint / building.realRecoverSpeed;
			}
			else if (aiPreference.rushLevel == 2)
			{
				_randomBuildPoint = UnityEngine.Random.Range(minPoint, 8);
				_randomTimer = 4 * _randomBuildPoint / building.realRecoverSpeed;
			}
		}
		else
		{
			_randomTimer += pointDelay / building.realRecoverSpeed;
		}
	}

	private bool _HasUnit(VSUnitPosition position, bool onlyMainPosition = false)
	{
		if (positionUnitIdx[(int)position].Count > 0)
			return true;

		if (position2UnitIdx[(int)position].Count > 0 && onlyMainPosition == false)
			return true;

		return false;
	}

	private int _GetUnit(VSUnitPosition position)
	{
		// Primary matches are preferred and one is picked uniformly; secondary matches are used
		// only when there are none, and -1 means neither exists.
		if (positionUnitIdx[(int)position].Count > 0)
		{
			return positionUnitIdx[(int)position][UnityEngine.Random.Range(0, positionUnitIdx[(int)position].Count)];
		}
		else if (position2UnitIdx[(int)position].Count > 0)
		{
			return position2UnitIdx[(int)position][UnityEngine.Random.Range(0, position2UnitIdx[(int)position].Count)];
		}

		return -1;
	}

	private int _GetUnitFromAll(VSUnitPosition position)
	{
		if (positionAllUnitIdx[(int)position].Count > 0)
		{
			return positionAllUnitIdx[(int)position][UnityEngine.Random.Range(0, positionAllUnitIdx[(int)position].Count)];
		}

		return -1;
	}

	private int _BuildUnit(VSUnitPosition position, int channel, int countMin, int countMax = -1)
	{
		int idx = _GetUnit(position);
		// With no unit for the position, index 0 is built instead.
		if (idx == -1) idx = 0;

		if (countMax == -1)
		{
			return building.CreateUnit(idx, channel, countMin);
		}
		else
		{
			// Adding 1 makes countMax inclusive, since the integer Random.Range excludes its upper
			// bound.
			return building.CreateUnit(idx, channel, UnityEngine.Random.Range(countMin, countMax + 1));
		}
	}

	private int _BuildUnitPoints(VSUnitPosition position, int channel, int point, int pointMax = -1)
	{
		int idx = _GetUnit(position);

		if (idx < 0 || idx > building.unitBuildPoint.Count - 1)
			return 0;

		if (pointMax == -1)
		{
			// Budgets become counts by integer division by the unit cost; e.g. budget 3 to 6 with
			// cost 2 yields 1 to 3 units.
			var count = point / building.unitBuildPoint[idx];
			return building.CreateUnit(idx, channel, count);
		}
		else
		{
			var countMin = point / building.unitBuildPoint[idx];
			var countMax = pointMax / building.unitBuildPoint[idx];
			return building.CreateUnit(idx, channel, UnityEngine.Random.Range(countMin, countMax + 1));
		}
	}

	private int _BuildUnitMax(VSUnitPosition position, int channel)
	{
		int idx = _GetUnit(position);
		if (idx == -1)
			idx = UnityEngine.Random.Range(0, building.unitInfos.Count);
		return building.CreateUnit(idx, channel, building.MaxBuildCount(idx));
	}

	private int _RandomBuildUnitMax(int point, int channel)
	{
		// Picks any unit uniformly and spends as much of the budget as divides evenly by its cost.
		int idx = UnityEngine.Random.Range(0, building.unitInfos.Count);
		int count = point / building.unitBuildPoint[idx];
		return building.CreateUnit(idx, channel, count);
	}

	#region Update

	private void _Update_UseSkill()
	{
		if (this.skill == null)
			return;

		if (VSBattle.gameTimer < 20)
			return;

		// Each tick rolls a threshold of 10–19; every channel must hold at least that many own
		// points before casting.
		int mostEnemyPoint = UnityEngine.Random.Range(10, 20);


		var advSum = analysis.adv[0] + analysis.adv[1] + analysis.adv[2];
		var enemyPoint = analysis.oppData[0].point + analysis.oppData[1].point + analysis.oppData[2].point;
		var myPoint = analysis.myData[0].point + analysis.myData[1].point + analysis.myData[2].point;

		if (analysis.myData[0].point < mostEnemyPoint || analysis.myData[1].point < mostEnemyPoint || analysis.myData[2].point < mostEnemyPoint)
			return;

		// No cast while ahead overall, by summed advantage above 0.15 or a point lead of 10 or
		// more.
		if (advSum > 0.15f || myPoint - enemyPoint >= 10)
			return;

		// Also no cast when even the weakest channel still has positive advantage and at least
		// equal points.
		if (analysis.leastAdv != -1 && analysis.adv[analysis.leastAdv] > 0 && analysis.myData[analysis.leastAdv].point - analysis.oppData[analysis.leastAdv].point >= 0)
			return;

		if (this.skill.GetSkillState() == SkillState.Ready && building.skillPoint > this.skill.skillPoint && analysis.mostEnemyPoint != -1)
		{
			// The skill targets the channel from mostEnemyPoint, and its cost is deducted after
			// Cast.
			this.skill.castChannel = analysis.mostEnemyPoint;
			this.skill.Cast();
			this.building.skillPoint -= this.skill.skillPoint;
		}
	}

	private void _Update_Cheat()
	{
		// Every path out of this block either postpones the timer or rerolls the cycle.
		if (_cheatTimer < 0)
		{
			#region 判断比赛是否进行了较长时间

			int controlCount = 0;
			for (int i = 0; i < VS2BattleMain.instance.channelCaptures.Length; ++i)
			{
				if (VS2BattleMain.instance.channelCaptures[i].curOwn == VS2ChannelCapture.Own.Enemy)
					controlCount++;
			}

			// When at least two captures belong to Enemy, or summed advantage exceeds 0.15 below,
			// the first such expiry postpones by half a cycle; a later one halves the cheat points
			// instead, so both conditions together quarter them, e.g. 24 to 6.
			if (controlCount >= 2)
			{
				if (_cheatDelay <= 0)
				{
					this._cheatTimer = this._cheatCycle * 0.5f;
					_cheatDelay ++;
					return;
				}
				else
				{
					_cheatBuildPoint = _cheatBuildPoint / 2;
				}
			}

			var advSum = analysis.adv[0] + analysis.adv[1] + analysis.adv[2];
			if (advSum > 0.15f)
			{
				if (_cheatDelay <= 0)
				{
					this._cheatTimer = this._cheatCycle * 0.5f;
					_cheatDelay ++;
					return;
				}
				else
				{
					_cheatBuildPoint = _cheatBuildPoint / 2;
				}
			}

			// Clearing the count lets the next cycle be postponed once again.
			_cheatDelay = 0;
			#endregion

			// About a one-in-three chance (0–32 out of 0–99) to just grant the points when they
			// fit under maxPoint; the rush timer is then brought forward by those points.
			if (_cheatBuildPoint + building.point <= building.maxPoint && UnityEngine.Random.Range(0, 100) < 33)
			{
				this.building.AddPoint(_cheatBuildPoint);

				_SetNextRushBuild(-_cheatBuildPoint);
				_SetNextCheatBuild();
				return;
			}

			var p100 = CibaProbability.New(100);
			// Cheats over 20 points may split between the weakest channel and the next one modulo
			// 3; e.g. 25 points on channel 2 gives 12 to channel 2 and 13 to channel 0.
			if (_cheatBuildPoint > 20 && p100.Test(50))
			{
				int channel1 = analysis.leastAdv;
				if (channel1 == -1)
				{
					channel1 = UnityEngine.Random.Range(0, 3);
				}
				int channel2 = (channel1 + 1) % 3;

				DebugLog("周期作弊@" + channel1 + "," + channel2, true);

				// The cheat points are added to building.point first, then the same amount is
				// handed to _BuildGroup as its budget.
				building.point += _cheatBuildPoint;
				int buildCount1 = _cheatBuildPoint / 2;
				int buildCount2 = _cheatBuildPoint - buildCount1;

				_BuildGroup(buildCount1, channel1, true);
				_BuildGroup(buildCount2, channel2, true);
			}
			else
			{
				int channel = analysis.leastAdv;
				if (channel == -1)
				{
					channel = UnityEngine.Random.Range(0, 3);
				}
				DebugLog("周期作弊@" + channel, true);
				building.point += _cheatBuildPoint;
				_BuildGroup(_cheatBuildPoint, channel, true);
			}

			_SetNextCheatBuild();
		}
	}
	#endregion

	#region 危险防御
	/// <summary>
	/// Scratch list reused by Update for the normalised risk weights, cleared before each use.
	/// </summary>
	List<float> __riskBuildWeight = new List<float>();
	#endregion

	public void Update()
	{
		if (this._inOpenGambit)
			return;

		// Timers drop on every frame, including frames that return early below, so they follow
		// elapsed time.
		analysisTimer -= Time.deltaTime;
		_randomTimer -= Time.deltaTime;
		_rushTimer -= Time.deltaTime;
		_cheatTimer -= Time.deltaTime;
		_cheatAtRiskTimer -= Time.deltaTime;

		for (int i = 0; i < _captureTimers.Length; i++)
			_captureTimers[i] -= Time.deltaTime;

		// Everything after this runs at most once per second, on the frame the analysis is
		// refreshed.
		if (analysisTimer <= 0)
		{
			analysis.Analysis(VSBattle.chlUnits[1], VSBattle.chlUnits[0]);
			analysisTimer = 1f;
		}
		else
		{
			return;
		}

		_Update_Cheat();

		_Update_UseSkill();


		#region 速度攻击： 只有在基本不受威胁的情况生效
		// A channel qualifies for a speed attack when its cooldown is over, more than 10 points
		// are banked, the opponent has at most 3 points there and the capture is not owned by
		// Enemy.
		if (_HasUnit(VSUnitPosition.Speed, false))
		{
			for (int i = 0; i < VS2BattleMain.instance.channelCaptures.Length; i++)
			{
				if (_captureTimers[i] < 0f && building.point > 10)
				{
					bool canRush = false;

					if (analysis.oppData[i].point <= 3)
						canRush = true;

					if (VS2BattleMain.instance.channelCaptures[i].curOwn != VS2ChannelCapture.Own.Enemy)
					{
						if (canRush)
						{
							// Spends 3–10 points, capped by the bank; a success delays both waves
							// by that spend and restarts the 5-second cooldown, while a zero-count
							// build leaves the cooldown expired for the next tick.
							var buildPoint = Mathf.Min(building.point, UnityEngine.Random.Range(3, 11));
							var count = _BuildUnitPoints(VSUnitPosition.Speed, i, buildPoint);
							if (count > 0)
							{
								DebugLog("抢攻@" + i);
								_SetNextRushBuild(buildPoint);
								_captureTimers[i] = 5f;
							}
						}
					}
				}
			}
		}
		#endregion

		#region 危险防御
		bool _riskAlmostFull = false;
		if (analysis.riskChl.Count > 0)
		{
			// Each risky channel's weight is how far the opponent's points exceed ours there,
			// normalised so the weights sum to 1.
			__riskBuildWeight.Clear();
			float totalWeight = 0;
			for (int i = 0; i < analysis.riskChl.Count; i++)
			{
				float weight = analysis.oppData[analysis.riskChl[i]].point - analysis.myData[analysis.riskChl[i]].point;
				totalWeight += weight;

				__riskBuildWeight.Add(weight);
			}
			for (int i = 0; i < __riskBuildWeight.Count; i++)
			{
				__riskBuildWeight[i] = __riskBuildWeight[i] / totalWeight;
			}

			// 当前点数过少，以至于富余生产的力量不足以救当前危险区域
			if (building.point / totalWeight < 0.35f || building.point <= 3)
			{
				// The ratio of banked points to total deficit picks the response; e.g. 5 points
				// against 20 is 0.25, below 0.35, so nothing is built and only the risk cheat
				// below may act.
				_riskAlmostFull = true;
			}
			// 第一优先级的危险区域尝试爆发式进攻，扭转局面
			else if(building.point / totalWeight < 0.7f)
			{
				// Ratios from 0.35 up to 0.7, e.g. 10 against 20, spend the whole bank on the
				// first risky channel and reroll the rush timer.
				_BuildGroup(building.point, analysis.riskChl[0], true);
				_SetNextRushBuild(0);
				DebugLog("危险防御@" + analysis.riskChl[0]);
			}
			// 后续的危险区域尝试将功过抵消
			else
			{
				for (int i = 0; i < analysis.riskChl.Count; i++)
				{
					// At 0.7 or more the bank is split by weight; e.g. 30 points with weights 0.75
					// and 0.25 gives 22 and 7 after truncation.
					_BuildGroup((int)(building.point * __riskBuildWeight[i]), analysis.riskChl[i], true);
				}
				_SetNextRushBuild();

				string log = string.Empty;
				analysis.riskChl.ForEach(x => log += x + ",");
				DebugLog("危险防御@" + log);
			}
		}

		// 防止敌方无限用轻甲抵消己方重甲， 此时一方少数群体明显会被压制
		if(_riskAlmostFull && _cheatAtRiskTimer <= 0 && aiPreference.cheatLevel >= 0)
		{
			// Each risky channel gets a budget near its deficit; e.g. deficit 10 at cheat level 4
			// rolls 9–12, from ceil(8.4) up to ceil(12.4) excluded. Nothing is added to
			// building.point before these builds.
			for(int i = 0; i < analysis.riskChl.Count; ++i)
			{
				int diff = analysis.oppData[analysis.riskChl[i]].point - analysis.myData[analysis.riskChl[i]].point;
				if (diff < 0) diff *= -1;

				float baseCountDelta = aiPreference.cheatLevel * 0.1f;

				int count = UnityEngine.Random.Range(UnityEngine.Mathf.CeilToInt(diff * 0.8f + baseCountDelta), UnityEngine.Mathf.CeilToInt(diff * 1.2f + baseCountDelta));

				_BuildGroup(count, analysis.riskChl[i], true);
			}

			string log = string.Empty;
			analysis.riskChl.ForEach(x => log += x + ",");
			DebugLog("危险作弊@" + log, true);
			_cheatAtRiskTimer = CibaRandom.GaussianDistribution(45, 1);
		}
		#endregion

		#region 蓄兵
		// The large wave fires only once the bank exceeds the harassment budget; otherwise the
		// rush timer is held at 0, and since harassment is an else-if it stays blocked too.
		if (_rushTimer <= 0)
		{
			// 如果蓄兵时间已满， 点数却不够，让给random
			if (building.point > this._randomBuildPoint)
			{
				if (building.point >= 20 && CibaProbability.New(100).Test(50))
				{
					// The target is the mostEnemyPointDiff channel half of the time, otherwise or
					// when that is -1 a random one.
					int channel1 = analysis.mostEnemyPointDiff;
					if (channel1 == -1 || !CibaProbability.New(100).Test(50))
					{
						channel1 = UnityEngine.Random.Range(0, 3);
					}
					int channel2 = (channel1 + 1) % 3;

					DebugLog("大波蓄兵@" + channel1 + "," + channel2);

					// E.g. 20 banked points gives budgets 10 and 11; 21 also gives 10 and 11.
					int buildCount1 = building.point / 2;
					int buildCount2 = building.point / 2 + 1;

					_BuildGroup(buildCount1, channel1, true);
					_BuildGroup(buildCount2, channel2, true);
				}
				else
				{
					int channel = analysis.mostEnemyPointDiff;
					if (channel == -1 || !CibaProbability.New(100).Test(50))
					{
						channel = UnityEngine.Random.Range(0, 3);
					}
					DebugLog("大波蓄兵@" + channel);
					_BuildGroup(building.point, channel, true);
				}

				_SetNextRushBuild();
			}
			else
			{
				_rushTimer = 0;
			}
		}
		else if (_randomTimer <= 0)
		{
			// Harassment sends the rolled budget, capped by the bank, to one random channel, then
			// rolls the next budget and timer.
			int channel = UnityEngine.Random.Range(0, 3);
			DebugLog("小波骚扰@" + channel);
			int buildPoint = Mathf.Min(_randomBuildPoint, building.point);
			// 小波骚扰，不需要均分点数，资源就近分配
			_BuildGroup(buildPoint, channel, true);
			_SetNextRandomBuild();
		}
		#endregion
	}

	private int _BuildGroup(int point, int chl, bool allowBuildSupport)
	{
		// Returns the total number of units created; point is a budget shared among unit kinds.
		int cnt = 0;

		#region 优先用支援兵建造，会自动二次分配剩余点数
		int supportIdx = _GetUnitFromAll(VSUnitPosition.Support);
		// Support is built first only if it costs at most half the budget; its count runs from a
		// floor of 0, 1 or 2 (budget under 6, 6–12, over 12) to half the budget over its cost.
		// E.g. 14 points at cost 3 builds 2 units, leaving 8.
		if (supportIdx != -1 && building.unitBuildPoint[supportIdx] <= point / 2)
		{
			var eachPoint = building.unitBuildPoint[supportIdx];
			if (eachPoint <= 0) eachPoint = 1;

			int maxCount = (point / 2) / eachPoint;
			int minCount = 0;
			if (point > 12)
				minCount = 2;
			else if (point >= 6)
				minCount = 1;
			int count = UnityEngine.Random.Range(minCount, maxCount + 1);
			cnt += building.CreateUnit(supportIdx, chl, count);
			point -= eachPoint * cnt;
		}
		#endregion

		#region 其余兵种出兵
		// 找优先级最高的兵种
		int carry = _GetUnitFromAll(VSUnitPosition.Carry);  // 副破甲但是不在前线
		int tank = _GetUnitFromAll(VSUnitPosition.Tank);    // 前线
		int main = _GetUnitFromAll(VSUnitPosition.Main);    // 主破甲，在前线
		int existUnitCnt = 0;
		if (carry != -1) existUnitCnt++;
		if (tank != -1) existUnitCnt++;
		if (main != -1) existUnitCnt++;

		// 没有破甲轻甲时， 出一定随机兵种
		if (existUnitCnt == 0)
		{
			// With no carry, tank or main unit available, the whole budget goes to one random
			// unit.
			cnt += _RandomBuildUnitMax(point, chl);
			return cnt;
		}

		// 出三个兵种的时候有概率模拟随机
		if (existUnitCnt == 3 && CibaProbability.New(100).Test(40))
		{
			switch(UnityEngine.Random.Range(0, 3))
			{
			case 0:
				carry = -1;
				break;
			case 1:
				tank = -1;
				break;
			case 2:
				main = -1;
				break;
			}
		}

		// Each kind gets budget / kinds + 1, built in the order main, carry, tank; e.g. 8 points
		// over two kinds gives each 5, so a cost-2 unit is built twice.
		int eachRemainPoint = point / existUnitCnt + 1;
		// 建造数量不一定均分，而是按照当前优先级安排
		if (main != -1) // 主破甲
		{
			int eachPoint = building.unitBuildPoint[main] <= 0 ? 1 : building.unitBuildPoint[main];
			int count = eachRemainPoint / eachPoint;
			cnt += building.CreateUnit(main, chl, count);
		}
		if (carry != -1) // 副破甲
		{
			int eachPoint = building.unitBuildPoint[carry] <= 0 ? 1 : building.unitBuildPoint[carry];
			int count = eachRemainPoint / eachPoint;
			cnt += building.CreateUnit(carry, chl, count);
		}
		if (tank != -1) // 前线轻甲
		{
			int eachPoint = building.unitBuildPoint[tank] <= 0 ? 1 : building.unitBuildPoint[tank];
			int count = eachRemainPoint / eachPoint;
			cnt += building.CreateUnit(tank, chl, count);
		}
		#endregion

		return cnt;
	}

	private IEnumerator _OpenGambit0()
	{
		// Every opening waits 2 seconds, builds, then waits 1 more before handing control to
		// Update.
		yield return new WaitForSeconds(2);
		// Channels are filled in the order 1, 0, 2 with 0 to 2 points each, so a unit costing more
		// than 2 gets a count of 0.
		_BuildUnitPoints(VSUnitPosition.Main, 1, 0, 2);
		_BuildUnitPoints(VSUnitPosition.Main, 0, 0, 2);
		_BuildUnitPoints(VSUnitPosition.Main, 2, 0, 2);
		yield return new WaitForSeconds(1);
		_inOpenGambit = false;
	}

	private IEnumerator _OpenGambit1()
	{
		yield return new WaitForSeconds(2);
		// Same order as the first opening but with 3 to 6 points per channel.
		_BuildUnitPoints(VSUnitPosition.Main, 1, 3, 6);
		_BuildUnitPoints(VSUnitPosition.Main, 0, 3, 6);
		_BuildUnitPoints(VSUnitPosition.Main, 2, 3, 6);
		yield return new WaitForSeconds(1);
		_inOpenGambit = false;
	}

	private IEnumerator _OpenGambit2()
	{
		yield return new WaitForSeconds(2);
		// Only channel 1 gets a Main unit, in the count MaxBuildCount allows.
		_BuildUnitMax(VSUnitPosition.Main, 1);
		yield return new WaitForSeconds(1);
		_inOpenGambit = false;
	}

	private IEnumerator _OpenGambit3()
	{
		yield return new WaitForSeconds(2);
		// Each channel is tested on its own, so none, some or all three may get 4 to 6 Main units.
		if (CibaProbability.New(3).Test(1))
			_BuildUnit(VSUnitPosition.Main, 0, 4, 6);

		if (CibaProbability.New(3).Test(1))
			_BuildUnit(VSUnitPosition.Main, 1, 4, 6);

		if (CibaProbability.New(3).Test(1))
			_BuildUnit(VSUnitPosition.Main, 2, 4, 6);

		yield return new WaitForSeconds(1);
		_inOpenGambit = false;
	}

	public string ToText()
	{
		// Appends levels, banked points and every countdown to the analysis text, with timers
		// rounded to whole seconds.
		string s = analysis.ToText();
		s += "蓄兵等级:" + this.aiPreference.rushLevel + "作弊等级:" + this.aiPreference.cheatLevel + "\n";
		s += "电:" + this.building.point + "/" + this.building.realRecoverSpeed + "\n";
		s += "技:" + this.building.skillPoint + "/" + this.building.realSkillRecoverSpeed + "\n";
		s += "小波骚扰CD: " + this._randomTimer.ToString("f0") + "/" + this._randomBuildPoint + "\n";
		s += "大波蓄兵CD: " + this._rushTimer.ToString("f0") + "\n";
		s += "周期作弊CD: " + this._cheatTimer.ToString("f0") + "/" + this._cheatBuildPoint + "\n";
		s += "危险作弊CD: " + this._cheatAtRiskTimer.ToString("f0");

		return s;
	}

	/// <summary>
	/// The body is empty, so log calls in this class produce no output.
	/// </summary>
	public void DebugLog(string s, bool yellow = false)
	{
	}
}
