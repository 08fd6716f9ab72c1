/*
 * Base AI that never targets or fires. It only stops on game stop, ticks its detection timer and
 * reports its own death through the Init callback. Init must run after Awake, which fetches unit.
 */
using UnityEngine;

[RequireComponent(typeof(Unit))]
public class VSUnitAI_TowerBase : VSUnitAI
{
    private OnTowerBaseEvent callOnDead;

    static GameObject hpBarType;
    public void Init(int player, int chl, OnTowerBaseEvent callOnDead)
    {
        this.channel = chl;
        this.player = player;

        if (hpBarType == null)
        {
            hpBarType = CibaResourceLoad.LoadAsset<GameObject>("Prefab/HpBar/UnitHpBarNoShield");
        }
        var go = GameObject.Instantiate(hpBarType);
        go.GetComponent<UnitHpBarNoShield>().Init(unit, player);
        this.callOnDead = callOnDead;
        // Each Init call adds another handler, so calling it twice runs callOnDead twice per
        // death.
        unit.onDie += OnDie;
    }

    protected override void Awake()
    {
        unit = GetComponent<Unit>();
    }

    protected override void Update()
    {
        if (VSBattle.isGameStop)
        {
            unit.MoveTo(Vector3.zero);
            return;
        }

        if (_detectTimer > 0)
        {
            _detectTimer -= Time.deltaTime;
            if (_detectTimer < 0)
                _detectTimer = 0;
        }
    }

    private void OnDie(Unit unit)
    {
        callOnDead();
    }
}
