/*
 * Runs a guard that stays in place, spins at its rotate speed and fires until the lifetime given
 * to InitShootGuard runs out, then releases fire. Entering is immediate: the unit is validated and
 * marked entered unless it is another player's unit.
 */
using UnityEngine;

[RequireComponent(typeof(Unit))]
public class VSUnitAI_ShootGuard : VSUnitAI
{
    static GameObject hpBarType;
    protected Unit m_AttackTarget = null;
    private float _timer;

    public VSUnitAI_ShootGuard()
    {
    }

    public void InitShootGuard(float lifeDuration)
    {
        _timer = lifeDuration;
    }

    protected override bool CmdUpdate_VSEnter(Cmd cmd, bool firstIn)
    {
        if (isOtherUnit)
        {
            return false;
        }

        unit.Valid();

        isEntered = true;

        return false;
    }

    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
    {
		unit.Fire(FireControl.Hold);
		unit.MoveTo(Vector3.zero);
        // Rotation adds rotateSpeed times frame time to the z Euler angle on every tick, even
        // after the lifetime ends.
        unit.transform.eulerAngles = new Vector3(0, 0, unit.transform.eulerAngles.z + Time.deltaTime * unit.engine.rotateSpeed);

        if (_timer > 0)
        {
            _timer -= Time.deltaTime;
        }
        else
        {
            // After expiry, each tick still calls Hold first and then Release, and _timer stays
            // pinned at -1.
            unit.Fire(FireControl.Release);
            _timer = -1f;
        }

        return true;
    }
}
