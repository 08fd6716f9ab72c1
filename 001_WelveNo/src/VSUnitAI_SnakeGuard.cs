/*
 * Orbits a summoned guard around its summoner at a radius that eases toward 500, spinning as it
 * goes, and shoots a detected unit or an enemy base or turret. The orbit direction is chosen on
 * the first move tick from which side of the summoner the guard starts on, mirrored by march
 * direction. If the summoner's AI or unit is gone or invalid, the guard keeps circling the last
 * recorded summoner position and skips all targeting. Init needs a non-null summoner, whose
 * position seeds that fallback centre.
 */
using UnityEngine;

#pragma warning disable 0414
public class VSUnitAI_SnakeGuard : VSUnitAI_Summoned 
{
    private const float radius = 500f;
    private bool buildPosLeftOrRight = false;
    private Vector3 _lastSummonerPos;

    NormalShooterAutoUp shooter;

	public VSUnitAI_SnakeGuard()
	{}

    public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
    {
        base.Init(enemyBase, player, chl, summoner);
        // Seeds the fallback orbit centre in case the summoner disappears before the first move
        // tick.
        _lastSummonerPos = summoner.position;
        shooter = unit.GetComponent<NormalShooterAutoUp>();
    }

    protected override bool CmdUpdate_FreeAttack(Cmd cmd, bool firstIn)
    {
		return CmdUpdate_VSMove(cmd, firstIn);
    }

	protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
	{
        if (_summoner == null || _summoner.unit == null || !_summoner.unit.isValid)
        {
            transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + Time.deltaTime * unit.engine.rotateSpeed);

            float z = unit.position.z;
            var delta = unit.position - _lastSummonerPos;
            float angle = VSUtils.DirToAngle(delta);
            // The angle advances by moveSpeed / (2π) per second in the chosen direction, and the
            // radius moves toward 500 at half of moveSpeed per second. At speed 200, a guard 100
            // away reaches the full radius after 4 seconds.
            angle += Time.deltaTime * unit.engine.moveSpeed / Mathf.PI * 0.5f * (buildPosLeftOrRight ? 1 : -1);
            float length = Mathf.MoveTowards(delta.magnitude, radius, 0.5f * Time.deltaTime * unit.engine.moveSpeed );
            transform.position = VSUtils.Z(_lastSummonerPos + VSUtils.AngleToDir(angle) * length, z);
            return true;
        }
        if (firstIn)
        {
            if (moveEndPosY > 0)
            {
                // Marching up, the direction flag is set when the guard starts left of the
                // summoner; marching down, when it starts right.
                buildPosLeftOrRight = unit.position.x < _summoner.transform.position.x;
            }
            else
            {
                buildPosLeftOrRight = unit.position.x > _summoner.transform.position.x;
            }
        }
        transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + Time.deltaTime * unit.engine.rotateSpeed);
        
        {
            float z = unit.position.z;
            var delta = unit.position - summonerUnit.position;
            float angle = VSUtils.DirToAngle(delta);
            angle += Time.deltaTime * unit.engine.moveSpeed / Mathf.PI * 0.5f * (buildPosLeftOrRight ? 1 : -1);
            float length = Mathf.MoveTowards(delta.magnitude, radius, 0.5f * Time.deltaTime * unit.engine.moveSpeed);
            // The original z is kept so the orbit only changes x and y.
            transform.position = VSUtils.Z(summonerUnit.position + VSUtils.AngleToDir(angle) * length, z);
            // Recorded every tick so the fallback orbit centres on where the summoner was last
            // seen.
            _lastSummonerPos = summonerUnit.position;
        }
        
        m_AttackTargetUnit = _DetectTarget2(m_AttackTargetUnit, attackDistance);

        // Target priority is a detected unit first, then the enemy base or a turret.
        if (m_AttackTargetUnit == null)
        {
            m_AttackTargetUnit = _CanAttckEnemyBaseOrTurret();
        }

        if (m_AttackTargetUnit != null)
        {
            unit.targetLocked = m_AttackTargetUnit;
            unit.AimTarget(m_AttackTargetUnit);
            unit.Fire(FireControl.Hold);

        }
        else
        {
            unit.targetLocked = null;
            unit.AimTarget(null);
            unit.Fire(FireControl.Release);

        }

        return true;
    }
}
#pragma warning restore 0414
