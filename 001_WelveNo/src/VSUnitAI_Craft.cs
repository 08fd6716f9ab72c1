/*
 * Steers a summoned craft around a stretched orbit between its summoner and a point beyond the
 * summoner's attack target, firing at whatever it can reach, and flies it home once that target is
 * gone. Awake registers CmdUpdate_Return under command id 101. CmdUpdate_VSMove, also used for
 * free attack, follows the orbit and sets _arriveTop when near the far point. If the summoner's
 * target then disappears, VSMove pushes Return. Return pushes VSMove back when a new target
 * appears, or unsummons the craft when it reaches the summoner. Without a live summoner the craft
 * just flies straight ahead.
 */
using System;
using UnityEngine;

public class VSUnitAI_Craft : VSUnitAI_Summoned
{
	public const int Return = 101;

	private Vector3 _orign;
	private float _xOffset;
	private Vector3 _point;
	private float _r;
	private float _destYOffset;
	private bool _arriveTop;
	private bool buildPosLeftOrRight;
	private float inReturnTimer;
	private Vector3 _lastTargetPoint;
	public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
	{
		base.Init(enemyBase, player, chl, summoner);
		this._arriveTop = false;
		this.isMiniUnit = true;
		this.specialMoveMode = true;
	}

	private void Awake()
	{
		base.Awake();
		this.m_CmdList.Add(Return, new VSUnitAI.CmdUpdate(this.CmdUpdate_Return));
	}

	protected override bool CmdUpdate_FreeAttack(VSUnitAI.Cmd cmd, bool firstIn)
	{
		return this.CmdUpdate_VSMove(cmd, firstIn);
	}

	protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
	{
		// The summoner counts as alive only if both references exist and its unit is still valid;
		// otherwise the craft keeps its heading and flies on.
		bool summonerAlive = this._summoner != null && this.summonerUnit != null && this.summonerUnit.isValid;
		bool result;
		if (!summonerAlive)
		{
			base.transform.position += base.transform.up * this.unit.engine.moveSpeedBuffed * Time.deltaTime;
			result = true;
		}
		else
		{
			// A lost target sends the craft home only after it has reached the far point; before
			// that it keeps orbiting toward _lastTargetPoint.
			if (this._arriveTop)
			{
				if (this._summoner.attackTargetUnit == null || !this._summoner.attackTargetUnit.isValid)
				{
					this._arriveTop = false;
					base.PushCmd(Return, 0f);
					return false;
				}
			}
			if (firstIn)
			{
				// The orbit direction comes from which side of the summoner the craft is on, and
				// the test is mirrored when moveEndPosY is negative, so the two sides turn in
				// opposite senses.
				if (this.moveEndPosY > 0f)
				{
					this.buildPosLeftOrRight = (this.unit.position.x < this.summonerUnit.position.x);
				}
				else
				{
					this.buildPosLeftOrRight = (this.unit.position.x > this.summonerUnit.position.x);
				}
				// Per-craft random values are drawn once per entry: a horizontal shift of the
				// orbit centre, how far past the target the far point lies, and the horizontal
				// stretch factor.
				this._xOffset = UnityEngine.Random.Range(-50f, 50f);
				this._destYOffset = UnityEngine.Random.Range(200f, 450f);
				this._r = UnityEngine.Random.Range(2f, 3f);
				this._arriveTop = false;
				if (this._summoner.attackTargetUnit == null || !this._summoner.attackTargetUnit.isValid)
				{
					// With no target, the far point is 800 units above or below the summoner,
					// following the sign of moveEndPosY.
					if (this.moveEndPosY > 0f)
					{
						this._point = this._summoner.unit.position + new Vector3(0f, 800f, 0f);
					}
					else
					{
						this._point = this._summoner.unit.position - new Vector3(0f, 800f, 0f);
					}
					this._lastTargetPoint = this._point;
				}
				else
				{
					// Example: a target 1000 units straight above the summoner with _destYOffset
					// 300 puts the far point 1300 units above it.
					Vector3 toTarget = this._summoner.attackTargetUnit.position - this.summonerUnit.position;
					Vector3 normalized = toTarget.normalized;
					float magnitude = toTarget.magnitude;
					this._lastTargetPoint = (this._point = this.summonerUnit.position + (magnitude + this._destYOffset) * normalized);
				}
			}
			else if (this._summoner.attackTargetUnit == null || !this._summoner.attackTargetUnit.isValid)
			{
				this._point = this._lastTargetPoint;
			}
			else
			{
				Vector3 toTarget = this._summoner.attackTargetUnit.position - this.summonerUnit.position;
				Vector3 normalized = toTarget.normalized;
				float magnitude = toTarget.magnitude;
				this._lastTargetPoint = (this._point = this.summonerUnit.position + (magnitude + this._destYOffset) * normalized);
			}
			// The orbit centre lies midway between summoner and far point, shifted by _xOffset; in
			// the example above it is 650 units above the summoner plus the shift.
			this._orign = (this._point + this.summonerUnit.position) / 2f + new Vector3(this._xOffset, 0f, 0f);
			Vector3 fromOrign = base.transform.position - this._orign;
			// Weighting the horizontal offset by _r (2 to 3) before normalizing bends the steering
			// into a stretched path rather than a circle.
			fromOrign.x *= this._r;
			fromOrign.Normalize();
			// Crossing the radial direction with +z turns it 90 degrees clockwise and with -z
			// counterclockwise, giving the heading along the orbit.
			Vector3 tangent = Vector3.Cross(fromOrign, new Vector3(0f, 0f, (!this.buildPosLeftOrRight) ? -1 : 1));
			base.transform.eulerAngles = new Vector3(0f, 0f, CibaDir2D.DirToAngle(tangent));
			base.transform.position += base.transform.up * this.unit.engine.moveSpeedBuffed * Time.deltaTime;
			// Target priority is a detected enemy unit, then the enemy base, then an enemy turret;
			// the craft keeps moving while it fires.
			Unit target = this._DetectTarget(this.m_AttackTargetUnit, this.attackDistance);
			this.unit.targetLocked = target;
			this.m_AttackTargetUnit = target;
			if (this.m_AttackTargetUnit != null)
			{
				this.unit.AimTarget(this.m_AttackTargetUnit);
				this.unit.Fire(FireControl.Hold);
			}
			else
			{
				Unit enemyBase = this._CanAttckEnemyBase();
				this.m_AttackTargetUnit = enemyBase;
				if (enemyBase != null)
				{
					this.unit.AimTarget(this.m_AttackTargetUnit);
					this.unit.Fire(FireControl.Hold);
				}
				else if ((this.m_AttackTargetUnit = this._CanAttckEnemyTurret()) != null)
				{
					this.unit.AimTarget(this.m_AttackTargetUnit);
					this.unit.Fire(FireControl.Hold);
				}
			}
			// 90000 is 300 squared, so the far point counts as reached within 300 units.
			if ((this._point - base.transform.position).sqrMagnitude < 90000f)
			{
				this._arriveTop = true;
			}
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Flies back to the summoner while it has no valid target and unsummons the craft on arrival;
	/// a returning target sends it back to VSMove.
	/// </summary>
	protected bool CmdUpdate_Return(VSUnitAI.Cmd cmd, bool firstIn)
	{
		if (firstIn)
		{
			this.inReturnTimer = 0f;
		}
		bool summonerGone = this._summoner == null || this._summoner.unit == null || !this.summonerUnit.isValid;
		bool result;
		if (summonerGone)
		{
			base.PushCmd(FreeAttack, 0f);
			result = false;
		}
		else
		{
			if (this._summoner.attackTargetUnit != null && this._summoner.attackTargetUnit.isValid)
			{
				base.PushCmd(VSMove, 0f);
				result = false;
			}
			else
			{
				this.inReturnTimer += Time.deltaTime;
				// After 15 seconds of returning, the turn rate triples.
				float turnRate = (this.inReturnTimer <= 15f) ? this.unit.engine.rotateSpeed : (this.unit.engine.rotateSpeed * 3);
				Vector3 position = base.transform.position;
				Vector3 position2 = this._summoner.transform.position;
				Vector3 dir = this._summoner.transform.position - base.transform.position;
				// z is zeroed so the arrival check against the summoner's bound radius is purely
				// 2D.
				dir.z = 0f;
				if (dir.sqrMagnitude < this._summoner.unit.boundRadius * this._summoner.unit.boundRadius)
				{
					this._summoner.skill.Unsummon(this.unit);
					result = false;
				}
				else
				{
					VSUtils.RotateToDir(dir, base.transform, turnRate);
					base.transform.position += base.transform.up * this.unit.engine.moveSpeedBuffed * Time.deltaTime;
					result = true;
				}
			}
		}
		return result;
	}
}
