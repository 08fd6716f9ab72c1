/*
 * Drives a fortress that switches between a retracted, advancing form (state 0) and a stationary
 * turret form (state 2), with state 1 covering the half-second change. Awake gathers the Wing and
 * Cannon children with their rest positions. The _ReadyFor methods start iTween slides between
 * those positions and the hull centre, and an Invoke 0.5 seconds later runs the matching
 * _OnComplete method to finish the switch. CmdUpdate_VSMove, also used for free attack, deploys
 * when an enemy is detected or the destination is reached. It rotates and fires while deployed and
 * regenerates hp in both forms. A deployed fortress folds up when idle near a retracted ally
 * fortress or, outside VS battles, after 5 seconds without a target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class VSUnitAI_Fortress : VSUnitAI
{
    private int _fortressState =0;//0:收缩；1:变形过程;2:炮台状态
    private float _noAttackTimer;
    private float _hpRecoverTimer;
    private float _hpRps;
    private List<Transform> wings = new List<Transform>();
    private List<Vector3> wingPos = new List<Vector3>();
    private List<Transform> cannons = new List<Transform>();
    private List<Vector3> cannonPos = new List<Vector3>();
    private float _recoverDuration = 40f;
    private const float noAttackDuration = 3f;
    private float _destPos;
    private float _offset;

    /// <summary>
    /// Time spent deployed without a target; it is used only outside VS battles and reset whenever
    /// a target is found or the fortress is not deployed.
    /// </summary>
    private float freeAttackStateChangeTimer = 0;

	protected override void Awake()
	{
        // Children are collected in child order, and each position list shares its index with its
        // transform list; OnDisable and the _OnComplete methods restore positions by that index.
        for (int i = 0; i < transform.childCount; ++i)
		{
            Transform child = transform.GetChild(i);
            if (child.name.StartsWith("Wing"))
            {
                wings.Add(transform.GetChild(i));
                wingPos.Add(transform.GetChild(i).localPosition);
            }
            else if(child.name.StartsWith("Cannon"))
            {
                cannons.Add(transform.GetChild(i));
                cannonPos.Add(transform.GetChild(i).localPosition);
            }
		}
		base.Awake();
	}
    public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
    {
        _fortressState = 0;
        base.Init(enemyBase, player, chl, summoner);
        // Every Init starts retracted, with cannons hidden and wings shown.
        cannons.ForEach((t => { t.gameObject.SetActive(false); }));
        wings.ForEach((t => { t.gameObject.SetActive(true); }));

        // Example: hp 4000 gives 100 hp per second, so a full recovery at this rate takes about 40
        // seconds.
        this._hpRps = unit.hp / _recoverDuration;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Stops any slide in progress and snaps every part back to its rest position, so the next
        // Init starts from the original layout.
        int i = 0;
        cannons.ForEach((t =>
        {
            iTween.Stop(t.gameObject); t.localPosition = this.cannonPos[i];
            i++;
        }));
        i = 0;
        wings.ForEach((t => 
        {
            iTween.Stop(t.gameObject); t.localPosition = this.wingPos[i];
            i++;
        }));
    }

    /// <summary>
    /// Finishes deploying: wings are hidden and reset, the main frame block is turned off, and hp
    /// regeneration waits for the 3-second idle timer.
    /// </summary>
    private void _OnComplete0to2()
    {
        int i = 0;
        wings.ForEach((t => { t.gameObject.SetActive(false); t.localPosition = wingPos[i]; i++; }));
        _fortressState = 2;

        unit.mainFrame.BlockEnable(false);

        _noAttackTimer = 3f;
        _hpRecoverTimer = 0f;
	}
    private void _OnComplete2to0()
    {
        int i = 0;
        cannons.ForEach((t => { t.gameObject.SetActive(false); t.localPosition = cannonPos[i]; i++;}));
        _fortressState = 0;

        unit.mainFrame.BlockEnable(true);

        // The 0.5-second value delays the first regeneration tick after retracting.
        _hpRecoverTimer = 0.5f;
    }

	private void _ReadyFor0to2()
	{
        cannons.ForEach((t => { t.gameObject.SetActive(true); }));
        // MoveFrom slides the newly shown cannons out from the centre point (0, 0, 0.01) to their
        // rest positions over 1 second, while MoveTo pulls the wings into that point.
        cannons.ForEach((t => { iTween.MoveFrom(t.gameObject, iTween.Hash("position", new Vector3(0, 0, 0.01f), "time", 1, "islocal", true)); }));
        wings.ForEach((t => { iTween.MoveTo(t.gameObject, iTween.Hash("position", new Vector3(0, 0, 0.01f), "time", 1, "islocal", true)); }));
    }
    private void _ReadyFor2to0()
	{
        wings.ForEach((t => { t.gameObject.SetActive(true); }));
        wings.ForEach((t => { iTween.MoveFrom(t.gameObject, iTween.Hash("position", new Vector3(0, 0, 0.01f), "time", 1, "islocal", true)); }));
        cannons.ForEach((t => { iTween.MoveTo(t.gameObject, iTween.Hash("position", new Vector3(0, 0, 0.01f), "time", 1, "islocal", true)); }));
    }

    protected override bool CmdUpdate_FreeAttack(VSUnitAI.Cmd cmd, bool firstIn)
    {
        return CmdUpdate_VSMove(cmd, firstIn);
    }

    protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
        if (firstIn)
        {
            unit.mainFrame.BlockEnable(true);
            transform.position = new Vector3(transform.position.x, transform.position.y, 0.05f);
            // The integer Random.Range excludes its upper bound, so _offset is attackDistance
            // minus 200 to 399.
            this._offset = this.attackDistance - UnityEngine.Random.Range(200, 400);
            this._destPos = this.moveEndPosY;
        }

        if (!VSBattle.isBattleVS)
		{
            if(_fortressState == 2)
			{
                freeAttackStateChangeTimer += Time.deltaTime;
                // Outside VS battles, 5 seconds deployed without any target starts the fold back
                // to state 0.
                if(freeAttackStateChangeTimer > 5f)
				{
                    _fortressState = 1;
                    unit.MoveTo(Vector3.zero);
                    unit.Fire(FireControl.Release);
                    _ReadyFor2to0();
                    Invoke("_OnComplete2to0", 0.5f);
                }
			}
			else
			{
                freeAttackStateChangeTimer = 0;
			}
        }
        if (_fortressState == 0)
        {
            // The detection starts fresh with no current target, so any enemy in range triggers
            // deployment.
            Unit target = this._DetectTarget(null, attackDistance);
            if (target != null)
            {
                _fortressState = 1;
                unit.MoveTo(Vector3.zero);
				unit.Fire(FireControl.Release);
				_ReadyFor0to2();
                Invoke("_OnComplete0to2", 0.5f);
            }
            else if(IsFrontOf(_destPos, -_offset))
			{
                _fortressState = 1;
                unit.MoveTo(Vector3.zero);
                unit.Fire(FireControl.Release);
                _ReadyFor0to2();
                Invoke("_OnComplete0to2", 0.5f);
            }
            else
            {
                unit.MoveTo(new Vector3(unit.transform.position.x, _destPos, 1f));
                unit.Fire(FireControl.Release);

                // Advancing regeneration adds the truncated half-second share every 0.5 seconds
                // and is capped at hp; in the example above that is 50 hp per tick.
                _hpRecoverTimer -= Time.deltaTime;
                if (unit.curHp < unit.hp && _hpRecoverTimer <= 0f)
                {
					unit.curHp += (int)(_hpRps * 0.5f);
                    if (unit.curHp > unit.hp)
                    {
                        unit.curHp = unit.hp;
                    }
                    _hpRecoverTimer += 0.5f;
                }
            }
        }
        else if(_fortressState == 2)
        {
            Vector3 dirToTarget = Vector3.zero;
            unit.MoveTo(new Vector3(0, 0, -1));
            this.m_AttackTargetUnit = this._DetectTarget(this.m_AttackTargetUnit, this.attackDistance);
            if (this.m_AttackTargetUnit != null)
            {
                dirToTarget = this.m_AttackTargetUnit.transform.position - unit.transform.position;
            }
            else
            {
                Unit tb = this._CanAttckEnemyBase();
                this.m_AttackTargetUnit = tb;
                if (tb != null)
                {
                    dirToTarget = tb.transform.position - unit.transform.position;
                }
                else
                {
                    Unit tt = this._CanAttckEnemyTurret();
                    this.m_AttackTargetUnit = tt;
                    if (tt != null)
                    {
                        dirToTarget = tt.transform.position - unit.transform.position;
                    }
                }
            }

            if (this.m_AttackTargetUnit != null)
			{
                freeAttackStateChangeTimer = 0;

                dirToTarget.Normalize();
                // A dot product above 0.965 means the target is within about 15 degrees of the
                // right side (cos 15 degrees is about 0.966), and below -0.965 means the left
                // side; the matching face fires.
                float dot = Vector3.Dot(base.transform.right, dirToTarget);
                if (dot > 0.965f)
				{
                    unit.GetComponent<NormalShooterTwoFace>().leftOrRightFace = false;
					unit.Fire(FireControl.Hold);
                    // Rotation always increases z, so the hull keeps spinning one way; with no
                    // face lined up it spins five times faster and holds fire.
                    base.transform.eulerAngles = new Vector3(0.0f, 0.0f, base.transform.eulerAngles.z + Time.deltaTime * unit.engine.rotateSpeed);
                }
                else if(dot < -0.965f)
				{
                    unit.GetComponent<NormalShooterTwoFace>().leftOrRightFace = true;
                    unit.Fire(FireControl.Hold);
                    base.transform.eulerAngles = new Vector3(0.0f, 0.0f, base.transform.eulerAngles.z + Time.deltaTime * unit.engine.rotateSpeed);
                }
				else
				{
                    unit.Fire(FireControl.Release);
                    base.transform.eulerAngles = new Vector3(0.0f, 0.0f, base.transform.eulerAngles.z + Time.deltaTime * unit.engine.rotateSpeed * 5.0f);
				}

                // Any target resets the idle timer to 3 seconds and clears the regeneration delay.
                _noAttackTimer = noAttackDuration;
                _hpRecoverTimer = 0f;
            }
            else
            {
                unit.Fire(FireControl.Release);
                base.transform.eulerAngles = new Vector3(0.0f, 0.0f, base.transform.eulerAngles.z + Time.deltaTime * unit.engine.rotateSpeed);

                _noAttackTimer -= Time.deltaTime;
                if (_noAttackTimer < 0f)
                {
                    _noAttackTimer = 0f;
                    _hpRecoverTimer -= Time.deltaTime;
                    if (unit.curHp < unit.hp && _hpRecoverTimer <= 0f)
                    {
						// Idle regeneration doubles the truncated share; in the example above that
						// is 100 hp every 0.5 seconds.
						unit.curHp += 2 * (int)(_hpRps * 0.5f);
                        if (unit.curHp > unit.hp)
                        {
                            unit.curHp = unit.hp;
                        }
                        _hpRecoverTimer += 0.5f;
                    }

					// While idle it scans its own channel for another valid fortress within 200
					// units in y; if that fortress is retracted, this one folds up too and stops
					// scanning.
					CibaLinkedList<VSUnitAI> chanUnits = VSBattle.chlUnits[this.player][this.channel];
					foreach (var unitAi in chanUnits)
					{
						if(unitAi == null || unitAi.unit == null || !unitAi.unit.isValid)
						{
							continue;
						}
						if(Mathf.Abs(unitAi.unit.position.y) > 2000f)
						{
							continue;
						}

						// The cast relies on the "_Fortress" name suffix to identify a fortress.
						if (unitAi != this && unitAi.unit.name.EndsWith("_Fortress"))
						{
							if (Mathf.Abs(unitAi.unit.position.y - unit.position.y) < 200f)
							{
								VSUnitAI_Fortress unitAI = (VSUnitAI_Fortress)unitAi;
								if (unitAI._fortressState == 0)
								{
									_fortressState = 1;
									unit.MoveTo(Vector3.zero);
									unit.Fire(FireControl.Release);
									_ReadyFor2to0();
									Invoke("_OnComplete2to0", 0.5f);
									break;
								}
							}
						}
					}
				}
            }
        }
        
        return true;
    }
}
