/*
 * Drains 3 percent of maximum HP per second in 0.1-second ticks, at least 1 HP per tick.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffEventDamageDPC : Buff
{
    private float _hpDa;

    private float _timer = 0.1f;

    public override void OnCancel()
    {
    }

    public override void OnStart()
    {
        _hpDa = unitOn.hp / 100f * 3f;
        _timer = 0f;
    }

    public override void OnUpdate()
    {
        _timer -= Time.deltaTime;
        if (!(_timer > 0f))
        {
            _timer = 0.1f;
            // Example: hp 1000 gives _hpDa 30, which is 3 per tick. hp 200 gives 6, whose tenth
            // cuts to 0, so the minimum of 1 applies.
            unitOn.curHp -= Mathf.Max(1, (int)_hpDa / 10);
        }
    }
}
