/*
 * Builds a simple combat unit from an XML definition each time it enters play. Init reads the unit
 * document and attaches Weapon, Armor and ShieldGen components as the document and the owner's
 * talents call for. It then tints and reskins sprites for the faction, and derives stats through
 * CalApplyChar, CalcAttribute, CalcShowOnlySkill and CalcSummaryAttr before registering skills and
 * bounds. Recalc reruns that same stat chain after clearing skills, buffs and the info objects, so
 * SetLevel can apply a level or star change in place. New must run before Init, because it sets
 * the model and allocates the summaryAttr array that CalcSummaryAttr fills. Update calls Die once
 * curHp reaches zero, and Teleport shrinks, moves and regrows the unit while the inTelport flag
 * blocks aiming.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Xml;
using System;
using System.Collections.Generic;

public class SimpleUnit : Unit
{   
    [HideInInspector]
    public Part part;
    [HideInInspector]
    public Weapon weapon;
    [HideInInspector]
    public ShieldGen shieldGen;
    [HideInInspector]
    public Armor armor;
    /// <summary>
    /// Kept so that Recalc can pass the same summoner to CalApplyChar as Init did.
    /// </summary>
    private Unit summoner;

    private  Model _model;
    /// <summary>
    /// Set in Die and moved to the unit's position each Update so the explosion follows the wreck;
    /// Free sets it back to null.
    /// </summary>
    private Effect explodeEffect;
    /// <summary>
    /// Created on the first StartHullDamage call, parented to this unit and reused by later calls.
    /// </summary>
    private Effect m_hullDamage;
    //Initialize时调用初始化下属组件
    //Instantiate时调用，初始化基本物理属性

    #region base
    public override Model model
    {
        get
        {
            return _model;
        }
    }

    /// <summary>
    /// A simple unit reports no power supply: the getter always returns 0 and the setter discards
    /// the value.
    /// </summary>
    public override int powerSupply
    {
        get
        {
            return 0;
        }
        set
        {
        }
    }

    public override int score
    {
        get
        {
            // Units listed in the unit config and owned by a player (playerId not -1) are scored
            // through that player's unit entry; any other unit gets a generic score from its name,
            // level and part star, so part must already be set by Init.
            if(VSUnitConfigDefine.Has(this.unitName) && this.playerId != -1)
            {
                return this.player.units.Get(this.unitName).GetScore(this.player, 0);
            }
            return DataGenericUnit.GetScore_(null, this.unitName, this.level, this.part.star);
        }
    }

    public virtual void New(Model model)
    {
        _model = model;
        // One slot per summary attribute key, indexed by casting an AttrKey to int.
        summaryAttr = new int[(int)AttrKey.MaxSummaryAttrKey];
    }

    //每次上场时初始化
    public void Init(PlayerData player, string nameIn, int levelIn, int starIn, bool isSummoner = false, Unit summoner = null)
    {
        unitClass = UnitClass.Simple;
        unitName = nameIn;
        this.player = player;
        name = nameIn;
        gameObject.layer = LayerManager.GetLayer(this).unitLayer;
        this.summoner = summoner;

        // Each component here is fetched first and added only if absent, so running Init again on
        // a reused object does not stack duplicate components.
        part = GetComponent<Part>();
        if(part == null)
        {
            part = gameObject.AddComponent<Part>();
        }

        mainFrame = GetComponent<MainFrame>();

        XmlDocument doc = SimpleUnitDefine.GetUnitDoc(this.unitName);

        // Without a document nothing further is loaded, and neither stats, bounds nor base.Init
        // are run for this unit.
        if (doc == null)
        {
            Debug.LogError("SimpleUnit GetUnitDoc fail: " + this.unitName);
            return;
        }

        XmlElement unitInfo = (XmlElement)doc.SelectSingleNode("/" + ObjectType.SimpleUnit.ToString() + "/Info");

        //size used in hull dmaage effect, and shield remove effect
        mainInfo.defenceType = SimpleUnitDefine.GetDefenceType(doc);
        // Defence types below Super map straight onto UnitSize by value, Super becomes Huge, and
        // Building or any later type stays Large; for example Super gives Huge.
        UnitSize us = UnitSize.Large;
        if (mainInfo.defenceType < DefenceType.Super)
        {
            us = (UnitSize)mainInfo.defenceType;
        }
        else if (mainInfo.defenceType == DefenceType.Super)
        {
            us = UnitSize.Huge;
        }
        else if (mainInfo.defenceType == DefenceType.Building)
        {
            us = UnitSize.Large;
        }


        //---------------------------Begin Load Models---------------------------

        #region 加载组件

        //加载 MainFrame
        XmlElement node_MainFrame = SimpleUnitDefine.GetPartInfo(doc, PartType.MainFrame);
        mainInfo.LoadInfo(node_MainFrame, us);
        shieldInfo.LoadInfo(node_MainFrame);
        //MainFrame end

        //加载 Engine
        XmlElement node_engine = SimpleUnitDefine.GetEngineInfo(doc);
        engineInfo.LoadInfo(node_engine);
        //Engine end

        //加载 Weapon
        XmlElement node_Weapon = (XmlElement)doc.SelectSingleNode("/" + ObjectType.SimpleUnit.ToString() + "/" + PartType.Weapon.ToString());
        // The weapon node's class attribute names the Weapon type, which is resolved with
        // Type.GetType; an empty value skips weapon setup entirely.
        string weaponCalss = VSUtils.ReadAttrStr(node_Weapon, "class", string.Empty);
        if (weaponCalss != string.Empty)
        {
            this.weapon = (Weapon)this.gameObject.GetComponent(System.Type.GetType(weaponCalss));
            if(this.weapon == null)
            {
                this.weapon = (Weapon)this.gameObject.AddComponent(System.Type.GetType(weaponCalss));
            }
            this.weapon.LoadWeaponInfoSimpleUnit(doc);
        }
        //Weapon End

        //加载 Armor
        XmlElement node_Armor = (XmlElement)doc.SelectSingleNode("/" + ObjectType.SimpleUnit.ToString() + "/" + PartType.Armor.ToString());
        // Armor is attached whenever the Armor node exists; no attribute of that node is read
        // here.
        if (node_Armor != null)
        {
            armor = this.gameObject.GetComponent<Armor>();
            if(armor == null)
            {
                armor = this.gameObject.AddComponent<Armor>();
            }
        }
        //Armor End

        //加载Shield
        bool shield = VSUtils.ReadAttrBool(unitInfo, "shield", false);
        // A unit whose Info does not enable a shield still gets one if a player owns it, its
        // defence type is Heavy and that player's HeavyShield talent is above 0; Recalc applies
        // the same rule.
        if (!shield && this.playerId != -1)
        {
            bool isHeavy = this.mainInfo.defenceType == DefenceType.Heavy;
            bool hasHeavyShield = isHeavy && this.player.talentTech.GetTech(VSTalentTechType.HeavyShield) > 0;
            if(hasHeavyShield)
            {
                shield = true;
            }
        }
        if (shield)
        {
            shieldGen = this.gameObject.GetComponent<ShieldGen>();
            if(shieldGen == null)
            {
                shieldGen = this.gameObject.AddComponent<ShieldGen>();
            }
        }
        //Shield Gen End

        #endregion 加载组件

        part.LoadSimpleUnit(doc, levelIn, starIn);

        #region 设置样式
        this.style = Common.factions[this.faction].style;
        SpriteRenderer rf = this.gameObject.GetComponent<SpriteRenderer>();
        {
            // Every sprite is dimmed to 90% grey; if the faction has a nonzero defaultPartLooks, a
            // sprite named "<current sprite>_<looks>" is tried, so "hull" with looks 2 loads
            // "hull_2", and the current sprite stays when none is found.
            float cf = 0.9f;
            rf.color = new Color(cf, cf, cf, 1);
            if (Common.factions[this.faction].defaultPartLooks != 0)
            {
                string sSpriteName = (rf.sprite).name + "_" + Common.factions[this.faction].defaultPartLooks;
                Sprite sprite = CibaResourceManager.instance.LoadAsset<UnityEngine.Sprite>("Model/SimpleUnit", "Sprite/" + sSpriteName);
                if (sprite != null)
                {
                    rf.sprite = sprite;
                }
            }
        }
        // Child objects tagged UnitSub get the same tint and faction reskin as the root sprite.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if(this.transform.GetChild(i).tag == "UnitSub")
            {
                SpriteRenderer sr = this.transform.GetChild(i).GetComponent<SpriteRenderer>();
                float c = 0.9f;
                sr.color = new Color(c, c, c, 1);
                if (Common.factions[this.faction].defaultPartLooks != 0)
                {
                    string sSpriteName = (sr.sprite).name + "_" + Common.factions[this.faction].defaultPartLooks;
                    var sprite = CibaResourceManager.instance.LoadAsset<UnityEngine.Sprite>("Model/SimpleUnit", "Sprite/" + sSpriteName);
                    if (sprite != null)
                    {
                        sr.sprite = sprite;
                    }
                }
            }
        } 
        #endregion 设置样式

        // Order matters: CalApplyChar sets level and genericLevel, which CalcAttribute uses for
        // the shield; CalcAttribute may create the shield, which CalcSummaryAttr then reads.
        CalApplyChar(summoner);
        CalcAttribute(doc);
        CalcShowOnlySkill();
        CalcSummaryAttr();
        skillList.Add(this, part, part.skillInfoList);

        // Bounds are measured after components and sprites are in place; StartHullDamage later
        // reads boundRadius.
        _CalcBound();

        if(this.shield != null)
        {
            this.shield.Init(this);
        }
        

        base.Init();
    }

    /// <summary>
    /// Writes the new base level and star to the part; with recalc true, the stats are rebuilt at
    /// once; with no part, nothing changes.
    /// </summary>
    public override void SetLevel(int level, int star, bool recalc)
    {
        if(part != null)
        {
            part.levelBase = level;
            part.star = star;
            if (recalc)
            {
                this.Recalc();
            }
        }
    }

    /// <summary>
    /// Collider2D bounds are world-space and axis-aligned, so rotation is zeroed while measuring
    /// and restored afterwards. The center is shifted into a local offset, and boundRadius is the
    /// extents' length: extents (1, 1) gives about 1.414.
    /// </summary>
    void _CalcBound()
    {
        var td = this.transform.eulerAngles;
        this.transform.eulerAngles = new Vector3(0, 0, 0);

        var c2d = gameObject.GetComponent<Collider2D>();
        this.bound = c2d.bounds;
        bound.center = bound.center - transform.position;

        boundRadius = this.bound.extents.magnitude;

        this.transform.eulerAngles = td;
    }

    /// <summary>
    /// Merges the bounds of every Collider2D on the object, then mirrors them about the unit's
    /// origin. For example, max.x 2 with min.x -1 becomes -2 to 2. The radius is the extents'
    /// length scaled by 0.707.
    /// </summary>
    void _CalcBound_Old()
    {
        var td = this.transform.eulerAngles;
        this.transform.eulerAngles = new Vector3(0, 0, 0);

        this.bound = new Bounds();
        this.bound.center = Vector3.zero;
        this.bound.extents = Vector3.zero;

        Collider2D[] colliders = gameObject.GetComponents<Collider2D>();
        if(colliders.Length > 0)
        {
            this.bound = colliders[0].bounds;
        }
        for(int i = 1; i < colliders.Length; ++i)
        {
            var b = colliders[i].bounds;
            Vector3 max = this.bound.max;
            Vector3 min = this.bound.min;

            if(b.max.x > max.x)
            {
                max.x = b.max.x;
            }
            if (b.max.y > max.y)
            {
                max.y = b.max.y;
            }
            if (b.min.x < min.x)
            {
                min.x = b.min.x;
            }
            if (b.min.y < min.y)
            {
                min.y = b.min.y;
            }
            bound.SetMinMax(min, max);
        }

        bound.center = bound.center - transform.position;
        float x = Mathf.Max(bound.max.x, -bound.min.x);
        float y = Mathf.Max(bound.max.y, -bound.min.y);
        float x1 = Mathf.Min(bound.min.x, -bound.max.x);
        float y1 = Mathf.Min(bound.min.y, -bound.max.y);
        this.bound.max = new Vector3(x, y, 0);
        this.bound.min = new Vector3(x1, y1, 0);

        boundRadius = this.bound.extents.magnitude * 0.707f;
        this.transform.eulerAngles = td;
    }

    /// <summary>
    /// Unlike Init, this leaves the weapon, armor, sprites and bounds alone. It only reconciles the
    /// ShieldGen, adding it or destroying it at once, then clears skills, buffs and the shield,
    /// engine and main info before recomputing them.
    /// </summary>
    public override void Recalc()
    {
        XmlDocument doc = SimpleUnitDefine.GetUnitDoc(this.unitName);

        if (doc == null)
        {
            return;
        }

        XmlElement unitInfo = (XmlElement)doc.SelectSingleNode("/" + ObjectType.SimpleUnit.ToString() + "/Info");
        bool shield = VSUtils.ReadAttrBool(unitInfo, "shield", false);

        if (!shield && this.playerId != -1)
        {
            bool isHeavy = this.mainInfo.defenceType == DefenceType.Heavy;
            bool hasHeavyShield = isHeavy && this.player.talentTech.GetTech(VSTalentTechType.HeavyShield) > 0;
            if (hasHeavyShield)
            {
                shield = true;
            }
        }

        if (shield && this.shieldGen == null)
        {
            shieldGen = this.gameObject.AddComponent<ShieldGen>();
        }
        else if(!shield && this.shieldGen != null)
        {
            GameObject.DestroyImmediate(shieldGen);
            shieldGen = null;
        }

        skillList.Clear();

        this.buffList.Free(true);

        this.shieldInfo.Clear();
        this.engineInfo.Clear();
        this.mainInfo.Clear();

        CalApplyChar(summoner);
        CalcAttribute(doc);
        CalcShowOnlySkill();
        CalcSummaryAttr();
        skillList.Add(this, part, part.skillInfoList);
    }

    /// <summary>
    /// Every slot is zeroed first, so keys not written below stay 0, and a missing weapon, armor or
    /// shield contributes 0. Both ShieldRps and ShieldHpRecoveryShow take the shield's rps.
    /// </summary>
    void CalcSummaryAttr()
    {
        for (int i = 0; i < this.summaryAttr.Length; ++i)
        {
            this.summaryAttr[i] = 0;
        }

        this.summaryAttr[(int)AttrKey.Attack] = this.weapon == null ? 0 : this.weapon.dps;
        this.summaryAttr[(int)AttrKey.ProfitAttackShow] = this.weapon == null ? 0 : this.weapon.dph;
        this.summaryAttr[(int)AttrKey.Armor] = this.armor == null ? 0 : this.armor.armor;
        this.summaryAttr[(int)AttrKey.ArmorHp] = this.armor == null ? 0 : this.armor.armorHp;
        this.summaryAttr[(int)AttrKey.ArmorRps] = this.armor == null ? 0 : this.armor.armorRps;
        this.summaryAttr[(int)AttrKey.Shield] = this.shield == null ? 0 : this.shield.hp;
        this.summaryAttr[(int)AttrKey.ShieldRps] = this.shield == null ? 0 : this.shield.rps;
        this.summaryAttr[(int)AttrKey.ShieldHpRecoveryShow] = this.shield == null ? 0 : (this.shield.rps);
        this.summaryAttr[(int)AttrKey.HpShow] = this.hp;
        this.summaryAttr[(int)AttrKey.Defence] = this.defence;
        this.summaryAttr[(int)AttrKey.MoveSpeed] = this.engine.moveSpeed;
        this.summaryAttr[(int)AttrKey.PowerSupply] = this.powerSupply;
    }

    /// <summary>
    /// These entries exist only for display: DefencePenetration shows while the weapon has
    /// penetration above 0, and Shield shows while shieldInfo has the shield enabled.
    /// </summary>
    void CalcShowOnlySkill()
    {
        if(this.weapon != null && this.weapon.attackInfo.defencePenetration > 0)
        {
            this.part.skillInfoList.AddForShow("DefencePenetration", this.part);
        }
        else
        {
            this.part.skillInfoList.DeleteForShow("DefencePenetration");
        }

        if (shieldInfo.shieldEnable)
        {
            this.part.skillInfoList.AddForShow("Shield", this.part);
        }
        else
        {
            this.part.skillInfoList.DeleteForShow("Shield");
        }
    }

    void CalcAttribute(XmlDocument doc)
    {
        //先计算部件的属性
        this.SendMessage("MC_CalAttributeAtUnit", doc, SendMessageOptions.DontRequireReceiver);

        this.mainInfo.Apply(this);
        this.engineInfo.Apply(this);

        // A shield is created only once and reused by later recalculations.
        if (this.shieldInfo.shieldEnable && this.shield == null)
        {
            this.shield = Shield.CreateShield();
        }
        if(this.shield != null)
        {
            this.shieldInfo.Apply(this.shield, this, this.genericLevel);
        }

        // Health is refilled to the new maximum, so a Recalc also heals the unit fully.
        curHp = hp;
    }

    void CalApplyChar(Unit summoner)
    {
        // Characteristics are rebuilt from scratch, then the part's resulting level and
        // genericLevel are copied onto the unit for the attribute step that follows.
        this.part.charList.ClearOthers();
        part.ApplyGlobalCharSimpleUnit(this, summoner);
        this.part.skillInfoList.LoadChar(this.part);
        part.LoadCommonChar();

        this.level = this.part.level;
        this.genericLevel = this.part.genericLevel;
    }
    #endregion

    /// <summary>
    /// Marks the unit Dying, records the time and zeroes its health. Without an AOEHolder it spawns
    /// an explosion sized by unitSize, fires buff and onDie callbacks, and drops items and frees
    /// after 0.5 s; the delayed call's id is this unit. With an AOEHolder it starts the AOE and
    /// frees at once.
    /// </summary>
    public void Die()
    {
        state = UnitState.Dying;
        dieTime = Time.time;
        curHp = 0;

        if(GetComponent<AOEHolder>() == null)
        {
            explodeEffect = EffectManager.CreateEffect("Explode", unitSize.ToString(), Color.white, style, transform.position, null);
            float delayDestroyTime = 0.5f;

            buffList.OnDie();
            if (onDie != null)
            {
                onDie.Invoke(this);
            }

            DOVirtual.DelayedCall(delayDestroyTime, delegate ()
            {
                if (GetComponent<VSItemDropper>() != null)
                {
                    GetComponent<VSItemDropper>().Drop();
                }
                this.Free();
            }).SetId(this);
        }
        else
        {
            GetComponent<AOEHolder>().StartAOE();
            if(GetComponent<VSItemDropper>() != null)
            {
                GetComponent<VSItemDropper>().Drop();
            }
            if (onDie != null)
            {
                onDie.Invoke(this);
            }
            buffList.OnDie();
            this.Free();
        }
    }

    public override void Free()
    {
        base.Free();
        explodeEffect = null;
    }

    /// <summary>
    /// Nothing happens while paused or outside battle; an invalid unit only gets the base update,
    /// and a live unit with curHp at or below 0 dies first.
    /// </summary>
    public void Update()
    {
        if (Common.pause)
        {
            return;
        }

        if(Common.isInBattle == false)
        {
            return;
        }

        if(this.explodeEffect != null)
        {
            this.explodeEffect.transform.position = this.transform.position;
        }

        if (isValid == false)
        {
            base.Update();
            return;
        }

        if (curHp <= 0)
        {
            Die();
        }

        base.Update();
    }

    public override void StartSmoke()
    {
    }

    public override void StopSmoke()
    {
    }

    /// <summary>
    /// The particle shape radius comes from boundRadius, so bounds must already be measured; the
    /// effect sits 0.1 in front of the unit on z.
    /// </summary>
    public override void StartHullDamage()
    {
        if(m_hullDamage == null)
        {
            m_hullDamage = EffectManager.CreateUnmanagedEffect("HullDamage", string.Empty, model.color, style, null);
            m_hullDamage.transform.SetParent(this.transform);
            m_hullDamage.transform.localPosition = new Vector3(0, 0, -0.1f);
            m_hullDamage.transform.localScale = new Vector3(1, 1, 1);

            var shape = m_hullDamage.GetComponent<ParticleSystem>().shape;
            shape.radius = this.boundRadius; 
        }

        if (m_hullDamage)
        {
            m_hullDamage.GetComponent<ParticleSystem>().Play();
        }
    }

    /// <summary>
    /// Only stops the particles; the effect object is kept for the next StartHullDamage.
    /// </summary>
    public override void StopHullDamage()
    {
        if (m_hullDamage)
        {
            m_hullDamage.GetComponent<ParticleSystem>().Stop();
        }
    }

    /// <summary>
    /// Aim requests are ignored for invalid or teleporting units; otherwise the facing callback
    /// runs before the aiming one.
    /// </summary>
    public override void AimTo(Vector3 dir)
    {
        if (isValid == false)
        {
            return;
        }

        if(inTelport)
        {
            return;
        }

        if (onFaceTo != null)
        {
            onFaceTo.Invoke(dir);
        }

        if (onAimTo != null)
        {
            onAimTo.Invoke(dir);
        }
    }


    #region Teleport

    /// <summary>
    /// After a 0.5 s wait, this starts a 0.3 s scale back to the saved scale, whose oncomplete
    /// message calls _CompleteTeleport by name. It then moves and rotates the unit and ends the
    /// frame's teleport.
    /// </summary>
    IEnumerator _TeleportTo(Vector3 position, Vector3 face)
    {
        yield return new WaitForSeconds(0.5f);

        {
            Hashtable arg = new Hashtable();
            arg.Add("x", orignScale.x);
            arg.Add("y", orignScale.y);
            arg.Add("time", 0.3f);
            arg.Add("delay", 0);
            arg.Add("space", Space.Self);
            arg.Add("easetype", iTween.EaseType.linear);
            arg.Add("oncomplete", "_CompleteTeleport");

            iTween.ScaleTo(this.gameObject, arg);
        }

        this.position = position;
        rotateZ = VSUtils.DirToAngle(face);

        mainFrame.EndTeleport(position, face);
    }

    /// <summary>
    /// Called by name through iTween's oncomplete message, so renaming it would leave inTelport
    /// stuck true.
    /// </summary>
    void _CompleteTeleport()
    {
        inTelport = false;
    }

    /// <summary>
    /// Movement, fire, facing, aim and target are cleared before inTelport is set. The From and To
    /// effects are raised to z 2. Scale is saved before the coroutine's first wait ends, then
    /// shrunk to 10% over 0.3 s after a 0.3 s delay: scale 2 becomes 0.2.
    /// </summary>
    public override void Teleport(Vector3 position, Vector3 face)
    {
        MoveTo(Vector3.zero);
        Fire(FireControl.Release);
        FaceTo(Vector3.zero);
        AimTo(Vector3.zero);
        AimTarget(null);

        inTelport = true;

        mainFrame.StartTeleport();

        Effect fromEffect = EffectManager.CreateEffect("Teleport", "From", Color.white, style, CibaMath.Z(transform.position, 2f), null);
        Effect toEffect = EffectManager.CreateEffect("Teleport", "To", Color.white, style, CibaMath.Z(position, 2f), null);

        StartCoroutine(_TeleportTo(position, face));

        orignScale.x = transform.localScale.x;
        orignScale.y = transform.localScale.y;

        {
            Hashtable arg = new Hashtable();
            arg.Add("x", orignScale.x*0.1f);
            arg.Add("y", orignScale.y * 0.1f);
            arg.Add("time", 0.3f);
            arg.Add("delay", 0.3f);
            arg.Add("space", Space.Self);
            arg.Add("easetype", iTween.EaseType.linear);

            iTween.ScaleTo(this.gameObject, arg);
        }
    }

    #endregion Teleport
}
