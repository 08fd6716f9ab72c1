/*
 * Builds a unit from a tree of Part components rooted at one slot and derives every stat from
 * those parts. CreateParts creates the root part and then calls Recalc. Recalc rebuilds the unit
 * in a fixed order: collect the parts, clear skills, buffs and info blocks, spread
 * characteristics, then compute stat points, attributes, power use and summary values, and finally
 * add skills. SetLevel writes level and star into the collected parts before recalculating. Update
 * calls Die once a valid unit's hp reaches zero, and Die frees the unit half a second later.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
///     由零件组装的机械体单位: 主体(MainFrame)插在rootSlot上, 其它零件插在主体的插槽里。
///     属性全部来自零件: 主体给基础值, 其它零件加成; 供电由零件提供, 零件安装消耗供电。
/// </summary>
public abstract class AssembleUnit : Unit
{
    [HideInInspector]
    public Part rootPart;
    [HideInInspector]
    public Slot rootSlot;
    [HideInInspector]
    public Part[] allParts = new Part[0];
    [HideInInspector]
    public ShieldGen shieldGen;
    [HideInInspector]
    public Armor armorLeft;
    [HideInInspector]
    public Armor armorRight;
    [HideInInspector]
    public Armor armorBack;
    [HideInInspector]
    public bool partError;                  // 有零件创建失败
    [HideInInspector]
    public int curPowerUsed;                // 已用的供电

    /// <summary>
    /// Backs the powerSupply override; only the setter writes it here, and leftPower and
    /// CalcSummaryAttr read it.
    /// </summary>
    private int _powerSupply;
    /// <summary>
    /// Kept so Update can move the explosion along with the dying unit; Free clears it.
    /// </summary>
    private Effect explodeEffect;

    public abstract DataAssembleUnit dataAssembleUnit { get; }

    #region base
    public override Model model
    {
        get
        {
            // Null until CreateParts has created a root part.
            return rootPart == null ? null : rootPart.model;
        }
    }

    public override int powerSupply
    {
        get
        {
            return _powerSupply;
        }
        set
        {
            _powerSupply = value;
        }
    }

    public override int score
    {
        get
        {
            return dataAssembleUnit == null ? 0 : dataAssembleUnit.GetScore(player);
        }
    }
    #endregion

    /// <summary>
    /// 剩余供电占总供电的百分比(0~100)
    /// </summary>
    public int leftPower
    {
        get
        {
            // The guard avoids dividing by zero and a negative result. For example, a supply of
            // 200 with 50 used gives 150 * 100 / 200 = 75, and integer division truncates, so 3
            // with 1 used gives 66.
            if (powerSupply <= 0 || curPowerUsed >= powerSupply)
            {
                return 0;
            }
            return (powerSupply - curPowerUsed) * 100 / powerSupply;
        }
    }

    public bool isError
    {
        // True when the last CreateParts failed or CreateParts never ran.
        get { return partError || rootPart == null; }
    }

    /// <summary>
    /// 按数据创建全部零件(主体插在rootSlot上), 然后计算属性
    /// </summary>
    protected void CreateParts(DataAssembleUnit data)
    {
        partError = false;
        gameObject.layer = LayerManager.GetLayer(this).unitLayer;
        // One entry per AttrKey, indexed by its value.
        summaryAttr = new int[(int)AttrKey.MaxSummaryAttrKey];
        statPointGrowth = new StatPointGrowth();

        // The root slot is created once and reused by later CreateParts calls. It only accepts a
        // MainFrame part.
        if (rootSlot == null)
        {
            var slotGo = new GameObject("RootSlot");
            slotGo.transform.SetParent(transform, false);
            rootSlot = slotGo.AddComponent<Slot>();
            rootSlot.slotEnable = PartSub.MainFrame;
        }

        GameObject rootGo = Part.CreatePart(data.rootId, data.slots, rootSlot, this);
        // On failure it returns before Recalc, so no stats are rebuilt.
        if (rootGo == null)
        {
            partError = true;
            return;
        }
        rootPart = rootGo.GetComponent<Part>();
        mainFrame = rootPart.GetComponent<MainFrame>();

        Recalc();
    }

    public override void SetLevel(int level, int star, bool recalc = true)
    {
        // Covers the parts collected by the last Recalc, so before the first one the array is
        // empty and nothing changes. Pass recalc false to set several values with a single
        // rebuild.
        for (int i = 0; i < allParts.Length; i++)
        {
            allParts[i].levelBase = level;
            allParts[i].star = star;
        }
        if (recalc)
        {
            Recalc();
        }
    }

    public override void Recalc()
    {
        if (rootPart == null)
        {
            return;
        }

        // Must run first, because every later step reads allParts and the shield and armor
        // references.
        _CollectParts();

        skillList.Clear();

        this.buffList.Free(true);

        this.shieldInfo.Clear();
        this.engineInfo.Clear();
        this.mainInfo.Clear();

        // Characteristics come first so stat points and attributes see them. CalcAttribute must
        // precede CalcSummaryAttr, which reads hp, defence and the shield it sets up.
        CalApplyChar();
        CalcStatPoint();
        CalcAttribute();
        CalcPower();
        CalcSummaryAttr();
        for (int i = 0; i < allParts.Length; i++)
        {
            skillList.Add(this, allParts[i], allParts[i].skillInfoList);
        }
    }

    void _CollectParts()
    {
        rootPart.SetUnit(this);
        // Includes the root part itself as well as the parts plugged in below it.
        allParts = rootPart.GetComponentsInChildren<Part>();

        shieldGen = null;
        armorLeft = null;
        armorRight = null;
        armorBack = null;
        // If two parts share a sub kind, the later one in the array wins. A part whose partImp is
        // not the expected type leaves the field null.
        for (int i = 0; i < allParts.Length; i++)
        {
            switch (allParts[i].partSub)
            {
                case PartSub.ShieldGen:
                    shieldGen = allParts[i].partImp as ShieldGen;
                    break;
                case PartSub.ArmorLeft:
                    armorLeft = allParts[i].partImp as Armor;
                    break;
                case PartSub.ArmorRight:
                    armorRight = allParts[i].partImp as Armor;
                    break;
                case PartSub.ArmorBack:
                    armorBack = allParts[i].partImp as Armor;
                    break;
            }
        }
    }

    /// <summary>
    /// 零件的属性: 玩家的全局属性, 其它零件的全局(Global)属性, 父零件给子零件(DirectedChild)的属性
    /// </summary>
    void CalApplyChar()
    {
        // Every part's list is reset before any part pushes characteristics into it, so this pass
        // must finish before the next one starts.
        for (int i = 0; i < allParts.Length; i++)
        {
            allParts[i].charList.ClearOthers();
            allParts[i].ApplyGlobalChar();
        }

        for (int i = 0; i < allParts.Length; i++)
        {
            Part from = allParts[i];
            List<Characteristic> chars = from.charList.charList;
            for (int n = 0; n < chars.Count; n++)
            {
                Characteristic c = chars[n];
                // Skips characteristics a part received from others, so they are not passed on a
                // second time, and skips Self ones, which stay on their owner.
                if (c.provider != from.charList.provider || c.scope == CharScope.Self)
                {
                    continue;
                }
                for (int j = 0; j < allParts.Length; j++)
                {
                    Part to = allParts[j];
                    if (to == from)
                    {
                        continue;
                    }
                    // DirectedChild reaches only a plugged part whose grandparent transform is the
                    // giver, that is a part sitting in a slot that is a direct child of the giver.
                    if (c.scope == CharScope.DirectedChild && (to.slotPlug == null || to.transform.parent.parent != from.transform))
                    {
                        continue;
                    }
                    if (CharAppliable.ApplyCheck(to, c.type))
                    {
                        to.charList.ApplyFromOther(c);
                    }
                }
            }
        }

        // Runs only after all cross-part characteristics have landed, so skills and common values
        // see the final lists.
        for (int i = 0; i < allParts.Length; i++)
        {
            allParts[i].skillInfoList.LoadChar(allParts[i]);
            allParts[i].LoadCommonChar();
        }

        // The unit's level is read from the root part after its characteristics are loaded.
        this.level = rootPart.level;
        this.genericLevel = rootPart.genericLevel;
    }

    void CalcStatPoint()
    {
        var statPointNode = PartDefine.GetStatePoint(rootPart.name);
        // Without a stat point definition for the root part, statPoint is cleared and growth is
        // not applied.
        if (statPointNode == null)
        {
            statPoint = null;
            return;
        }
        // Order: base growth at the root's level, then the root part's characteristics, then the
        // unit's saved data, then apply.
        statPointGrowth.Load(statPointNode, rootPart.level);
        statPointGrowth.LoadChar(rootPart);
        if (dataAssembleUnit != null)
        {
            statPointGrowth.LoadData(dataAssembleUnit);
        }
        statPointGrowth.Apply(this);
    }

    void CalcAttribute()
    {
        // The info blocks start from the root part's definition. The broadcast then lets each part
        // add to them before they are applied to the unit.
        this.mainInfo.LoadInfo(PartDefine.GetInfo(rootPart.name));
        this.engineInfo.LoadInfo(PartDefine.GetInfoEngine(rootPart.name));

        //先计算部件的属性
        rootPart.BroadcastMessage("MC_CalAttributeAtPart", SendMessageOptions.DontRequireReceiver);

        this.mainInfo.Apply(this);
        this.engineInfo.Apply(this);

        // The shield is created the first time it is enabled and kept on later recalculations;
        // whenever it exists it is applied and initialised again.
        if (this.shieldInfo.shieldEnable && this.shield == null)
        {
            this.shield = Shield.CreateShield();
        }
        if (this.shield != null)
        {
            this.shieldInfo.Apply(this.shield, this, this.genericLevel);
            this.shield.Init(this);
        }

        // Each recalculation restores full hp.
        curHp = hp;
    }

    void CalcPower()
    {
        // Power use is summed from the root part through the tree.
        curPowerUsed = rootPart.GetPowerCostAll();
    }

    void CalcSummaryAttr()
    {
        // Cleared first, because the weapon and armor entries are accumulated with +=.
        for (int i = 0; i < this.summaryAttr.Length; ++i)
        {
            this.summaryAttr[i] = 0;
        }

        for (int i = 0; i < allParts.Length; i++)
        {
            Weapon weapon = allParts[i].partImp as Weapon;
            if (weapon != null)
            {
                this.summaryAttr[(int)AttrKey.Attack] += weapon.dps;
                this.summaryAttr[(int)AttrKey.ProfitAttackShow] += weapon.dph;
            }
            Armor armor = allParts[i].partImp as Armor;
            if (armor != null)
            {
                this.summaryAttr[(int)AttrKey.Armor] += armor.armor;
                this.summaryAttr[(int)AttrKey.ArmorHp] += armor.armorHp;
                this.summaryAttr[(int)AttrKey.ArmorRps] += armor.armorRps;
            }
        }
        // Without a shield these entries are 0. ShieldHpRecoveryShow repeats the shield's rps.
        this.summaryAttr[(int)AttrKey.Shield] = this.shield == null ? 0 : this.shield.hp;
        this.summaryAttr[(int)AttrKey.ShieldRps] = this.shield == null ? 0 : this.shield.rps;
        this.summaryAttr[(int)AttrKey.ShieldHpRecoveryShow] = this.shield == null ? 0 : this.shield.rps;
        this.summaryAttr[(int)AttrKey.HpShow] = this.hp;
        this.summaryAttr[(int)AttrKey.Defence] = this.defence;
        this.summaryAttr[(int)AttrKey.MoveSpeed] = this.engine.moveSpeed;
        this.summaryAttr[(int)AttrKey.PowerSupply] = this.powerSupply;
    }

    public void Die()
    {
        state = UnitState.Dying;
        dieTime = Time.time;
        curHp = 0;

        // The effect variant is chosen by the unit size's name.
        explodeEffect = EffectManager.CreateEffect("Explode", unitSize.ToString(), Color.white, style, transform.position, null);

        buffList.OnDie();
        if (onDie != null)
        {
            onDie.Invoke(this);
        }

        // The id ties the delayed call to this unit through DOTween, so it can be found or killed
        // by that id. The item drop happens before the unit is freed.
        DOVirtual.DelayedCall(0.5f, delegate ()
        {
            if (GetComponent<VSItemDropper>() != null)
            {
                GetComponent<VSItemDropper>().Drop();
            }
            this.Free();
        }).SetId(this);
    }

    public override void Free()
    {
        base.Free();
        explodeEffect = null;
    }

    public override void Update()
    {
        // While paused or outside battle, base.Update is skipped as well.
        if (Common.pause)
        {
            return;
        }

        if (Common.isInBattle == false)
        {
            return;
        }

        if (this.explodeEffect != null)
        {
            this.explodeEffect.transform.position = this.transform.position;
        }

        // Checked every frame, so any path that drops curHp to zero ends up in Die.
        if (isValid && curHp <= 0)
        {
            Die();
        }

        base.Update();
    }
}
