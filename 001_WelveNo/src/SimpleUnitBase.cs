/*
 * Acts as a base slot whose damage lands on a shared BaseHull instead of its own health. Init
 * spawns a turret on each child named TurretPoint, faces it by player and disables the slot's
 * region collider, and Update turns the collider back on once no valid turret remains.
 * LockTurretShield toggles the turret's invincibility only when the lock state changes. TakeDamage
 * applies heals and hits to the hull and hands out kill and assist credit when it empties.
 */
using System;
using UnityEngine;

public class SimpleUnitBase : SimpleUnit
{
    [HideInInspector]
    public SimpleUnitTurret turret;

    protected BaseHull baseHull;

    protected Collider2D regionCollider;

    /// <summary>
    /// Starts locked; Init unlocks it, so the first LockTurretShield(false) after Init changes
    /// nothing.
    /// </summary>
    protected bool _isLock = true;

    protected new void Awake()
    {
        regionCollider = GetComponent<Collider2D>();
        base.Awake();
    }
    public bool destroyed
    {
        get
        {
            return baseHull.curHp <= 0;
        }
    }
  
    public virtual void Init(BaseHull baseHull, PlayerData player, string turretName, int level, int star, int channel)
    {
        Valid();

        this.channel = channel;
        this.baseHull = baseHull;
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (this.transform.GetChild(i).name.StartsWith("TurretPoint"))
            {
                // One turret is created per TurretPoint child; the field keeps only the last one
                // created.
                this.turret = (SimpleUnitTurret)UnitManager.CreateSimpleUnitNoReg(player, turretName, level, star);
                this.turret.transform.SetParent(this.transform.GetChild(i));
                this.turret.transform.localPosition = new Vector3(0, 0, 0);
                // Player 0's turret faces 0 degrees and every other player's faces 180.
                if (player.playerId == 0)
                {
                    this.turret.transform.eulerAngles = new Vector3(0, 0, 0);
                }
                else
                {
                    this.turret.transform.eulerAngles = new Vector3(0, 0, 180);
                }

                // The turret is made damageable here, since it starts invincible.
                this.turret.Invincible(false);
                this.turret.Valid();

                this.regionCollider.enabled = false;

                VSUnitAI_Turret ai = this.turret.gameObject.AddComponent<VSUnitAI_Turret>();
                ai.Init(player.playerId, channel);
            }
        }

        _isLock = false;
    }

    public void LockTurretShield(bool isLock)
    {
        if (isLock == _isLock)
        {
            return;
        }

        _isLock = isLock;

        if (this.turret != null && this.turret.isValid)
        {
            this.turret.Invincible(isLock);
        }
    }

    new public void Update()
    {
        if (Common.pause)
        {
            return;
        }

        if (this.turret == null || turret.isValid == false)
        {
            if(this.regionCollider.enabled == false)
            {
                this.regionCollider.enabled = true;
            }
        }

        base.Update();
    }

    public override void TakeDamage(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool crit, int damage, int damageRaw, IDamageSource damageSource)
    {
        if (Common.isInBattle == false)
        {
            return;
        }

        if (isValid == false)
        {
            return;
        }

        if (this.baseHull.curHp <= 0)
        {
            return;
        }

        // A negative result heals the hull, capped at this unit's hp; a positive one sets m_RTimer
        // to 3 and floors the hull at 0.
        int realDamage = AttackCalc.DamageOnUnit(this, attacker, target, attackFromPos, info, crit, damage, damageRaw, damageSource);
        if(realDamage == 0)
        {
            return;
        }

        if (realDamage > 0)
        {
            this.m_RTimer = 3f;
            baseHull.curHp -= realDamage;

            if (this.baseHull.curHp < 0)
            {
                this.baseHull.curHp = 0;
            }
        }
        else if (realDamage < 0)
        {
            baseHull.curHp -= realDamage;

            if (this.baseHull.curHp > hp)
            {
                this.baseHull.curHp = hp;
            }
        }

        // The attacker gets the kill, and every other valid unit in unitTakeDamage gets an assist.
        if (this.baseHull.curHp <= 0)
        {
            if (attacker != null && attacker.isValid)
            {
                attacker.OnKillEnemy(this);
            }

            this.unitTakeDamage.ForEach(delegate (Unit u)
            {
                if(u != null && u != attacker && u.isValid)
                {
                    u.OnKillAssist(this);
                }
            });
        }
    }
}
