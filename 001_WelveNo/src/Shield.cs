/*
 * Runs a unit's shield in battle: it tracks current hp, absorbs damage before the unit does,
 * regenerates over time, and enters a repair state when broken. Stats arrive from
 * ShieldMainInfo.Apply. Init then sizes the shield and attaches it to its unit, Start builds the
 * glow and shine effects and fills curHp, and TakeDamage spends curHp and passes any overflow
 * back. Update adds hp every RECOVERY_CYCLE seconds. Broken and RepairComplete toggle the collider
 * and the glow together, and several methods return early while _shieldCollider is unset, which
 * holds until Start has run in battle.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shield : MonoBehaviour
{
    /// <summary>
    /// Regeneration and healing clamp it at hp, and damage clamps it at 0.
    /// </summary>
    [HideInInspector]
    public int curHp;
    [HideInInspector]
    public int hp;
    [HideInInspector]
    public int defence;
    [HideInInspector]
    public int defenceBuffAdd;
    [HideInInspector]
    public int rps;
    [HideInInspector]
    public int rpsBuffAdd;

    [HideInInspector]
    public float genericLevel;

    /// <summary>
    /// Base defence plus the buff-added amount.
    /// </summary>
    public int defenceBuffed
    {
        get
        {
            return defence + defenceBuffAdd;
        }
    }
    
    /// <summary>
    /// Used for the size of regeneration ticks, although regeneration outside repair runs only when
    /// the unbuffed rps is positive.
    /// </summary>
    public int rpsBuffed
    {
        get
        {
            return rps + rpsBuffAdd;
        }
    }

    /// <summary>
    /// Set by Broken. While true, TakeDamage passes the whole damage through and Update refills at
    /// the repair rate until RepairComplete.
    /// </summary>
    [HideInInspector]
    public bool inRepiar;

    /// <summary>
    /// Instantiates the shield prefab through the resource manager and returns its Shield
    /// component, or null when the asset fails to load.
    /// </summary>
    public static Shield CreateShield()
    {
        string loadPath = "Shield/Shield";
        GameObject original = CibaResourceManager.instance.LoadAsset<GameObject>("Model/Shield", "Shield");
        if (original == null)
        {
            Debug.LogError("Load Skill/Shield fail: " + loadPath);
            return null;
        }
        else
        {
            GameObject obj = GameObject.Instantiate(original);
            obj.name = "Shield";
            return obj.GetComponent<Shield>();
        }
    }
    [HideInInspector]
    public float shieldRadiusX;
    [HideInInspector]
    public float shieldRadiusY;
    [HideInInspector]
    public float shieldOffsetX;
    [HideInInspector]
    public float shieldOffsetY;

    public Unit unit;

    /// <summary>
    /// Regeneration ticks every 0.5 s, a hit postpones the next tick to 3 s, and repair multiplies
    /// the rate by 1.5.
    /// </summary>
    const float RECOVERY_CYCLE = 0.5f;
    const float RECOVERY_STOP_ON_DAMAGE = 3f;
    const float RECOVERY_FACTOR_IN_REPAIR = 1.5F;
    /// <summary>
    /// Countdown to the next regeneration tick; TakeDamage and Broken reset it.
    /// </summary>
    float m_RTimer;
    Collider2D _shieldCollider;

    public GameObject shineEffectProto;
    public GameObject onEffectProto;
    public ResistanceList resistanceList = new ResistanceList();

    ShieldOnEffect m_EffectOn;
    List<ShieldShineEffect> m_EffectShine = new List<ShieldShineEffect>();

    bool _shieldBigSize;

    private bool _invincible = false;

    /// <summary>
    /// Restores full hp, leaves repair, lifts invincibility, and hides the shield when hp is 0.
    /// </summary>
    public void Reinit()
    {
        if (_shieldCollider == null)
            return;
        curHp = hp;
        inRepiar = false;
        _shieldCollider.enabled = true;
        if (m_EffectOn != null)
        {
            m_EffectOn.gameObject.SetActive(true);
        }
        m_RTimer = 0;
        if (hp == 0)
            gameObject.SetActive(false);
        else
            gameObject.SetActive(true);
        _invincible = false;
    }
    /// <summary>
    /// Reactivates the shield only if it still has hp left.
    /// </summary>
    public void Renew()
    {
        if (_shieldCollider == null)
            return;
        if (curHp > 0)
        {
            gameObject.SetActive(true);
            inRepiar = false;
            _shieldCollider.enabled = true;
            m_EffectOn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Turning invincibility off hides the shield and sets inRepiar, so TakeDamage then passes
    /// damage through.
    /// </summary>
    public void Invincible(bool yes)
    {
        gameObject.SetActive(yes);
        inRepiar = !yes;
        _invincible = yes;
    }

    public void EnableShield(bool yes)
    {
        gameObject.SetActive(yes);
        inRepiar = !yes;
    }

    public void Init(Unit u)
    {
        unit = u;
        gameObject.layer = LayerManager.GetLayer(unit).unitLayer;
        transform.parent = null;

        // With both radii at zero, both become boundRadius*1.1+50, so a bound radius of 100 gives
        // 160. With only one radius at zero, that one copies the other.
        if (shieldRadiusX == 0f && shieldRadiusY == 0f)
        {
            shieldRadiusX = shieldRadiusY = unit.boundRadius*1.1f + 50;

        }
        else if (shieldRadiusY == 0f)
        {
            shieldRadiusY = shieldRadiusX;
        }
        else if (shieldRadiusX == 0f)
        {
            shieldRadiusX = shieldRadiusY;
        }
        // The scale is set while the shield has no parent. SetParent keeps the world transform by
        // default, so the radii act as world-space sizes regardless of the unit's own scale.
        transform.localScale = new Vector3(shieldRadiusX, shieldRadiusY);
        transform.SetParent(u.transform);
        transform.localPosition = new Vector3(shieldOffsetX, shieldOffsetY);
        transform.localEulerAngles = Vector3.zero;

        if (!Common.isInBattle || hp <= 0)
        {
            gameObject.SetActive(false);
        }
    }
    public void Recalc()
    {
        if (!Common.isInBattle || hp <= 0)
        {
            gameObject.SetActive(false);
        }
    }
    void Start()
    {
        if(unit == null)
        {
            return;
        }
        if (!Common.isInBattle)
        {
            return;
        }
        _shieldCollider = GetComponent<Collider2D>();
        Color col = Common.factions[unit.faction].mainColor;

        // Shields with a radius above 250 get their effects drawn at 0.66 alpha.
        _shieldBigSize = shieldRadiusX > 250f;

        // The glow effect is parented to the shield, scaled by 2.35 and placed slightly in front
        // on z.
        var goOn = GameObject.Instantiate(onEffectProto);
        goOn.transform.SetParent(transform);
        goOn.transform.localScale = Vector3.one * 2.35f;
        goOn.transform.localPosition = new Vector3(0, 0, -0.1f);
        goOn.transform.localEulerAngles = Vector3.zero;
        m_EffectOn = goOn.GetComponent<ShieldOnEffect>();
        m_EffectOn.alphaScale = _shieldBigSize ? 0.66f : 1.0f;
        m_EffectOn.SetColor(col);
        Effect.SetOrder(unit, m_EffectOn.gameObject, 30);

        // Three shine effects form a pool for hit flashes, and _FindShine picks one per hit.
        for (int i = 0; i < 3; i++)
        {
            var goShine = GameObject.Instantiate(shineEffectProto);
            goShine.transform.SetParent(m_EffectOn.transform);
            goShine.transform.localScale = Vector3.one;
            goShine.transform.localPosition = new Vector3(0, 0, -0.01f);
            goShine.transform.localEulerAngles = new Vector3(0, 0, -30);
            var shine = goShine.GetComponent<ShieldShineEffect>();
            m_EffectShine.Add(shine);
            shine.alphaScale = _shieldBigSize ? 0.66f : 1.0f;
            shine.SetColor(col);
            Effect.SetOrder(unit, goShine, 30);
        }

        // The shield starts full, and it is hidden when it has no hp.
        curHp = hp;
        if(hp == 0)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the damage left over for the unit. That is 0 when the damage is absorbed or ignored,
    /// the whole damage during repair, and the overflow on a break. For example, with curHp 40 and
    /// a shield damage of 100, it returns 60 and calls Broken.
    /// </summary>
    public int TakeDamage(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool crit, int damage, int damageRaw, IDamageSource damageSource)
    {
        if (!Common.isInBattle)
        {
            return 0;
        }

        if (_invincible)
        {
            return 0;
        }

        if (damage <= 0)
        {
            return 0;
        }

        if (inRepiar)
        {
            return damage;
        }

        // The shield-side damage comes from AttackCalc, and a negative value is handled below as
        // healing.
        int shieldDmg = AttackCalc.DamageOnShield(unit, this, attacker, target, attackFromPos, info, crit, damage, damageRaw, damageSource);
        if(shieldDmg == 0)
        {
            return 0;
        }
        int afterDmg = 0;
        if (shieldDmg >= curHp)
        {
            afterDmg = shieldDmg - curHp;
            
            Broken(target.point);
        }
        else if(shieldDmg > 0)
        {
            Vector3 dir = (Vector3)target.point - transform.position;
            float angle = CibaDir2D.DirToAngle(dir);
            angle = Mathf.Repeat(angle, 360);
            // Snaps the hit direction to the nearest 60 degrees; 95 becomes 95/60=1.58, which
            // rounds to 2 and gives 120.
            angle = Mathf.RoundToInt(angle / 60) * 60;

            m_EffectShine[_FindShine()].Play(angle);

            // Any hit pushes the next regeneration tick 3 s away.
            m_RTimer = RECOVERY_STOP_ON_DAMAGE;

            curHp -= shieldDmg;
            if (curHp < 0) curHp = 0;
        }
        else if (shieldDmg < 0)//治疗
        {
            // Negative damage heals the shield, capped at hp.
            curHp -= shieldDmg;
            if (curHp > hp) curHp = hp;
        }

        return afterDmg;
    }

    /// <summary>
    /// Returns the first idle shine. If all are playing, it returns the one with the least play
    /// time left.
    /// </summary>
    int _FindShine()
    {
        int res = -1;

        float tm = 9999;
        for(int i = 0; i < m_EffectShine.Count; ++i)
        {
            if(m_EffectShine[i].playLeftTime < tm)
            {
                res = i;
                tm = m_EffectShine[i].playLeftTime;
            }

            if (!m_EffectShine[i].inPlay)
            {
                return i;
            }
        }

        return res;
    }

    public void Update()
    {
        if (Common.pause || !Common.isInBattle)
        {
            return;
        }
        // Resets the world rotation each frame so the shield does not turn with its unit.
        gameObject.transform.eulerAngles = Vector3.zero;
        if (inRepiar)
        {
            m_RTimer -= Time.deltaTime;
            if (m_RTimer < 0)
            {
                // The repair rate falls back to 5 when the buffed rps is zero or negative.
                float rp = rpsBuffed;
                if(rp <= 0)
                {
                    rp = 5f;
                }
                m_RTimer += RECOVERY_CYCLE;
                // Each 0.5 s tick adds int(0.5*rp*1.5), truncated, so rp 20 adds 15 and the
                // fallback of 5 adds 3.
                curHp += (int)(RECOVERY_CYCLE * rp * RECOVERY_FACTOR_IN_REPAIR);
                if (curHp >= hp)
                {
                    RepairComplete();
                }
            }
        }
        else
        {
            if (rps > 0)
            {
                m_RTimer -= Time.deltaTime;
                if (m_RTimer < 0)
                {
                    m_RTimer += RECOVERY_CYCLE;
                    // Each 0.5 s tick adds int(0.5*rpsBuffed), so rps 10 adds 5, capped at hp.
                    curHp += (int)(RECOVERY_CYCLE * rpsBuffed);
                    if (curHp > hp)
                    {
                        curHp = hp;
                    }
                }
            }
        }
    }
    /// <summary>
    /// A shield counts as working only with hp above zero and outside repair.
    /// </summary>
    public bool IsWork()
    {
        return curHp > 0 && !inRepiar;
    }

    /// <summary>
    /// Refills hp, re-enables the collider and glow, restarts the tick timer and shows the repair
    /// text.
    /// </summary>
    public void RepairComplete()
    {
        if (_shieldCollider == null)
            return;
        inRepiar = false;
        m_RTimer = RECOVERY_CYCLE;
        _shieldCollider.enabled = true;
        m_EffectOn.gameObject.SetActive(true);
        curHp = hp;
        BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("ShieldRepair"), unit.faction, transform.position, false, unit.boundRadius);
    }

    /// <summary>
    /// Empties hp, starts repair, and disables the collider and glow. It also spawns an explosion
    /// sized by unit size, adding a screen blink for unit sizes of 4 and above.
    /// </summary>
    public void Broken(Vector3 attackPos)
    {
        if (_shieldCollider == null)
        {
            return;
        }
        curHp = 0;
        BattleTextPopManager.DrawBadState(CibaLocalization.GetScene("ShieldBroken"), unit.faction, attackPos, true, unit.boundRadius);
        inRepiar = true;
        m_RTimer = RECOVERY_CYCLE;
        _shieldCollider.enabled = false;
        m_EffectOn.gameObject.SetActive(false);
        Color col = Common.factions[unit.faction].mainColor;
        EffectManager.CreateEffect("ShieldExplode", unit.unitSize.ToString(), col, unit.style, unit.position,null);
        if ((int)unit.unitSize >= 4)
        {
            EffectManager.CreateEffect("ScreenBlink", "Lightning", col, unit.style, Vector3.zero, null);
        }
    }
}
