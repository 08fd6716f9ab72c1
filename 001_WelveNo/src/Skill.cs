/*
 * Base class for a unit's skill. New copies the configuration from SkillInfo, builds the SkillAttr
 * values, creates the target finder and effects, then calls _NewState to build a StateMachine
 * shaped by the mode. OnUpdate drives that machine each tick and, for TriggerCast skills in Ready,
 * finds a target and casts automatically; Cast and Cancel fire the "Cast" and "Cancel" events.
 * Subclasses hook in through OnNew, OnStartCast, OnCasting, OnEndCast and the other virtuals. The
 * effect helpers play effects either from effectPlays, built in New, or through the unit's model.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能
/// </summary>
public abstract class Skill
{
    // 模式
    public SkillMode mode;

    public String name;             // 名称
    public InfoSkill infoSkill;     // 技能配置
    public SkillInfo skillInfo;     // 技能数据
    public int star;                // 星。
    public int level;               // 等级。
    public float genericLevel;      // 战斗时则是 （等级*稀有度）开根号 战斗外则为 0.1

    public bool special;            // 特殊技能，比如基础攻击不显示在技能栏等

    public float castDistance;      // 施法距离。技能对目标的施法范围（例如，施法需要安置在离单位1.0m的模块上？
    public float castRadius;        // 施法半径。-1表示不需要指向目标施放。需要施法。为扇型的打击范围（例如，需要对准1.0m内目标单位进行施法？

    public float duration;          // 施法持续时间。
    public float cooldown;          // 技能cd。

    // 目标选择器
    public ISkillTargetFinder targetFinder;

    /// <summary>
    /// Kept between updates. FindTarget, SetTarget and OnUpdate replace it, and OnCasting re-checks
    /// it while casting.
    /// </summary>
    protected SkillTarget target;   // 当前技能目标

    // 所属单位
    public Unit unit;

    public Part part;           // 所属模块

    // 属性
    public SkillAttr attr;

    // 是否闲置。
    public bool isFree;

    // 状态
    // 在该任务执行阶段
    protected StateMachine<SkillState, string> m_States;

    /// <summary>
    /// 限制条件 ?
    /// 是否可用。
    /// </summary>
    public bool enable = true;

    /// <summary>
    /// 可否中断。
    /// </summary>
    public bool cancelable = true;

    /// <summary>
    /// 互斥组名
    /// </summary>
    public String exclusive = String.Empty;

    /// <summary>
    /// 开关：手动：只有在设置允许施放后才能使用这个技能
    /// </summary>
    public bool allowCast = true;

    /// <summary>
    /// 开关：自动：只有在设置允许施放后才能使用这个技能
    /// </summary>
    public bool autoCast = true;

    /// <summary>
    /// When false, OnUpdate stops calling the finder, so the target stays whatever SetTarget or
    /// FindTarget left.
    /// </summary>
    public bool autoFind = true;

    /// <summary>
    /// Keyed by effect name and filled in New with one effect per PlayLoop or PlayOneTime entry, so
    /// PlayEffect and StopEffect reuse the same instance. Dictionary.Add throws if two such entries
    /// share a name.
    /// </summary>
    protected Dictionary<string, Effect> effectPlays = new Dictionary<string, Effect>();

    #region Interface

    protected abstract void OnNew();                    // 初始化时.

    // 新初始化时
    protected virtual void OnStartCast() {              // 开始使用这个技能的时候。注意。被动技能开始就会执行
        // Takes the exclusive-group lock on the unit's skill list and OnEndCast releases it, so
        // overrides that skip the base call leave the pair unbalanced.
        if (unit != null && exclusive != String.Empty) {
            unit.skillList.ExclusiveLock(exclusive);
        }
    }
    /// <summary>
    /// A false result makes State_Casting move the machine to Cooldown. The target is re-checked
    /// only for TriggerCast skills with a positive duration whose config sets checkTargetOnCasting.
    /// The check uses the finder's Check when a finder exists and CheckTarget otherwise.
    /// </summary>
    protected virtual bool OnCasting() {                // 施放正式技能的过程

        // 当持续施法时检查。
        if (mode == SkillMode.TriggerCast && duration > 0.0f && infoSkill.generic.checkTargetOnCasting
            && target != null) {

            bool check = false;
            if (targetFinder != null) { check = targetFinder.Check(target, this); }
            else { check = CheckTarget(target); }

            if (check == false) return false;
        }
        return true;    
    }
    protected virtual void OnEndCast() {                // 技能施法完毕时执行
        if (unit != null && exclusive != String.Empty) {
            unit.skillList.ExclusiveUnlock(exclusive);
        }
    }
    protected virtual void OnReady() { }                // 技能进入准备施法状态

    // 直接重写其中一个即可。
    protected virtual void OnFree() { }                 // 方法不在使用的时候
    protected virtual void OnDelete() { }               // 技能被彻底删除时

    protected virtual void OnInit() { }                 // 方法被初始化时。执行，等同于OnNew

    // 检查是否合法的技能目标.
    public virtual bool CheckTarget(SkillTarget target) { return true; }

    #endregion

    #region  Logic

    /// <summary>
    /// Instances come from SkillFactory, which calls New right after construction.
    /// </summary>
    protected Skill() { }

    /// <summary>
    /// 获取有效的所属单位，技能闲置或单位无效时返回空
    /// </summary>
    /// <returns></returns>
    public Unit CheckUnit() {
        if (isFree) { return null; }
        if (unit == null || !unit.isValid) { return null; }
        return unit;
    }

    /// <summary>
    /// 初始化自身
    /// </summary>
    public void Init() {
        // Reactivates a skill after Free. m_States is built in New, so Init must come after New.
        // Skills that are neither special nor passive go back to Ready. Passive skills run
        // OnStartCast again, which takes the exclusive lock again.
        isFree = false;

        if (targetFinder != null) {
            targetFinder.OnInit(this);        // 初始化查找器
        }

        OnInit();

        if (mode != SkillMode.Special && mode != SkillMode.Passive) {
            m_States.ResetCurState(SkillState.Ready);
        }
        if (mode == SkillMode.Passive) {
            OnStartCast();
        }
    }

    /// <summary>
    /// Undoes Init. Active skills get Cancel, which moves Casting to Cooldown and so runs
    /// OnEndCast. Passive skills get OnEndCast directly because their machine has no Cancel event.
    /// </summary>
    public void Free() {
        if (mode != SkillMode.Special && mode != SkillMode.Passive) {
            m_States.TriggerEvent("Cancel");
        }
        if (mode == SkillMode.Passive) {
            OnEndCast();
        }

        OnFree();
        isFree = true;
    }

    /// <summary>
    /// Unlike Free, this neither cancels the machine nor releases the exclusive lock. It only runs
    /// OnDelete and marks the skill idle.
    /// </summary>
    public void Delete() {
        OnDelete();
        isFree = true;
    }

    /// <summary>
    /// 建立一个新的技能
    /// </summary>
    /// <param name="skillInfo"></param>
    /// <param name="unit"></param>
    public void New(SkillInfo skillInfo, Unit unit, Part part) {
        // Order matters here. attr must be loaded before duration is read from it, and duration
        // and cooldown must be set before _NewState uses them as auto-advance times.
        infoSkill = skillInfo.infoSkill;
        this.skillInfo = skillInfo;
        this.unit = unit;
        this.part = part;

        this.name = skillInfo.name;
        this.level = skillInfo.level;
        this.star = skillInfo.star;

        this.genericLevel = skillInfo.genericLevel;

        this.castDistance = infoSkill.target.castDistance;
        this.castRadius = infoSkill.target.castRadius;

        this.mode = infoSkill.generic.mode;             // 模式
        this.cancelable = infoSkill.generic.cancelable; // 可否主动取消技能释放
        this.special = infoSkill.generic.special;       // 特殊技能
        this.exclusive = infoSkill.generic.exclusive;   // 互斥组名
        // The finder class is looked up by its configured type name. If that fails, the error is
        // logged and the skill continues with no finder, so CheckTarget is used instead.
        if (infoSkill.target.finder != String.Empty) {

            try { this.targetFinder = (ISkillTargetFinder)Activator.CreateInstance(Type.GetType(infoSkill.target.finder)); }
            catch (Exception e) {
                Debug.LogError("Create SkillTargetFinder : " + skillInfo.name + ":" + infoSkill.target.finder + ":" + e.Message);
            }
        }

        if (targetFinder != null) {
            targetFinder.OnNew(this);
        }

        // 获取技能属性值
        attr = new SkillAttr();
        // attrAddPercentChar and the unit feed the percentage, power, stat-point and summary
        // bonuses in SkillAttr.Load. infoSkill.generic.duration, when positive, overrides the
        // configured duration.
        attr.Load(infoSkill, level, star, skillInfo.attrAddPercentChar, 
            infoSkill.generic.duration, unit);

        // cool down
        cooldown = SkillInfo.GetCooldown(infoSkill, skillInfo.cdReducePercentChar);

        // 获取技能持续时间
        duration = attr.Get("duration");

        // 获取技能的特效
        foreach (InfoEffect ie in infoSkill.infoEffectList.Values)
        {
            // Always effects are created once here and not kept. Looping and one-shot effects are
            // created now and stored in effectPlays for later Play and Stop.
            if (ie.playMode == EffectPlayMode.Always)
            {
                unit.model.CreateEffect(ie);
            }
            else if (ie.playMode == EffectPlayMode.PlayLoop || ie.playMode == EffectPlayMode.PlayOneTime)
            {
                effectPlays.Add(ie.name, unit.model.CreateEffect(ie));
            }
        }

        // 创建状态情况。根据不同的技能模式进行区分
        OnNew();
        // OnInit runs here as well as from Init, so a fresh skill is initialised without a
        // separate Init call.
        OnInit();

        // 初始化查找器
        if (targetFinder != null) {
            targetFinder.OnInit(this);
        }
        // Built last, so a passive skill's OnStartCast inside _NewState sees the loaded attributes
        // and effects.
        _NewState();
    }

    // 是状态函数。是函数体，不是状态变更的触发器
    #region State Func
    // 是状态函数。是函数体，不是状态变更的触发器
    private SkillState State_Casting() { return (this.OnCasting() || mode == SkillMode.Passive) ? SkillState.Casting : SkillState.Cooldown; }
    #endregion
    #region State Trigger

    // 进入技能施法阶段
    private void StateTrigger_Casting(SkillState leave, SkillState enter, String e) {
        // Runs on entering Casting, so OnStartCast fires once per cast, not once per update.
        OnStartCast();
    }

    // 技能施放结束
    private void StateTrigger_CastEnd(SkillState leave, SkillState enter, String e) {
        // Entering Cooldown ends the cast, whether it got there by timeout or by Cancel.
        OnEndCast();
    }

    // 进入技能准备状态
    private void StateTrigger_Ready(SkillState leave, SkillState enter, String e) { OnReady(); }
    #endregion

    // 根据模式创建技能状态
    /*
    mode: TriggerCast         Ready <--[Cancel]--> Casting --> Cooldown
    mode: ToggleCast          Ready <--[Cancel]--> Casting               // 状态逻辑：未开启-->Ready  已开启-->Casting
    mode: Passive             (init)Casting
     */
    private void _NewState() {
        // TriggerCast works as follows. Ready goes to Casting on Cast. Casting auto-advances to
        // Cooldown after duration, and Cooldown to Ready after cooldown. Cancel cuts Casting short
        // into Cooldown. Example: duration 2 and cooldown 5 give 2 s of casting, then 5 s before
        // Ready again.
        m_States = new StateMachine<SkillState, String>();

        // 不同类型的技能创建不同的状态
        if (mode == SkillMode.TriggerCast) {

            m_States.AddState(SkillState.Casting, State_Casting, StateTrigger_Casting);
            m_States.AddState(SkillState.Cooldown, null, StateTrigger_CastEnd);
            m_States.AddState(SkillState.Ready, null, StateTrigger_Ready);

            m_States.SetStateAutoNext(SkillState.Casting, SkillState.Cooldown, duration);
            m_States.SetStateAutoNext(SkillState.Cooldown, SkillState.Ready, cooldown);

            m_States.AddEvent(SkillState.Casting, "Cancel", SkillState.Cooldown);
            m_States.AddEvent(SkillState.Ready, "Cast", SkillState.Casting);

            m_States.initState = SkillState.Ready;
        }
        else if (mode == SkillMode.ToggleCast) {

            // ToggleCast has no timed exit from Casting. It stays on until Cancel, then waits
            // cooldown in Cooldown before Ready.
            m_States.AddState(SkillState.Casting, State_Casting, StateTrigger_Casting);
            m_States.AddState(SkillState.Cooldown, null, StateTrigger_CastEnd);
            m_States.AddState(SkillState.Ready, null, StateTrigger_Ready);

            m_States.SetStateAutoNext(SkillState.Cooldown, SkillState.Ready, cooldown);

            m_States.AddEvent(SkillState.Casting, "Cancel", SkillState.Cooldown);
            m_States.AddEvent(SkillState.Ready, "Cast", SkillState.Casting);

            m_States.initState = SkillState.Ready;

            // Forced to true because Cancel is the only way out of Casting for a toggle.
            cancelable = true;
        }
        else if (mode == SkillMode.Passive) {

            // Passive skills have a single Casting state. Cast fails because the state is never
            // Ready, and Cancel fails because cancelable is false.
            cancelable = false;

            // No enter trigger is given, so OnStartCast is called by hand right after.
            m_States.AddState(SkillState.Casting, State_Casting, null); // 不触发状态变更事件
            m_States.initState = SkillState.Casting;

            // 立刻执行
            OnStartCast();
        }
    }

    /// <summary>
    /// 设置当前技能的目标
    /// </summary>
    /// <param name="newTarget"></param>
    /// <returns></returns>
    public virtual bool SetTarget(SkillTarget newTarget) {
        // 设置目标为空
        if (newTarget == null) {
            // A null target is always accepted and clears the current one.
            target = null;
            return true;
        }        

        // 检查目标是否合法
        if (targetFinder != null) {
            // The finder's Check takes precedence, and CheckTarget runs only when there is no
            // finder. A rejected target leaves the previous one in place.
            if (targetFinder.Check(newTarget, this) == false) {
                return false;
            }
        }
        else {
            if (CheckTarget(newTarget) == false) {
                return false;
            }
        }

        target = newTarget;
        return true;
    }

    /// <summary>
    /// Searches only in Ready, so this call cannot change the target mid-cast.
    /// </summary>
    public virtual void FindTarget() { 
        if (targetFinder != null && m_States.curState == SkillState.Ready) { target = targetFinder.Find(target, this); } }

    /// <summary>
    /// 检查技能是否具备释放的条件。
    /// </summary>
    /// <returns>true = 状态满足，目标满足等，可以释放</returns>
    public virtual bool CanCast() {

        // 不具备的情况：释放完毕的情况，需要施法

        // 检查技能状态
        if (m_States.curState != SkillState.Ready) { return false; }

        // 检查开关
        if (this.allowCast == false) return false;

        // 如果需要施放，检查目标
        if (targetFinder != null && target == null && infoSkill.target.allowNoTargetCast == false) {
            // With a finder, a missing target blocks casting unless the config allows casting
            // without one. Skills with no finder never need a target here.
            return false;
        }

        // enable is checked last, after the state, the switch and the target.
        return enable;
    }

    /// <summary>
    /// 开始释放技能。
    /// </summary>
    /// <returns>true = 使用成功</returns>
    public virtual bool Cast() {
        if (CanCast() == false) return false;

        // 开始正式施放技能
        return m_States.TriggerEvent("Cast");
    }

    /// <summary>
    /// 立刻终止技能释放
    /// </summary>
    /// <returns></returns>
    public virtual bool Cancel() {

        // ToggleCast skills are always cancelable and passive ones never are, as set in _NewState.
        if (cancelable == false) return false;

        return m_States.TriggerEvent("Cancel");
    }

    public virtual void OnUpdate() {

        // 特殊技能，外部控制。比如获取技能信息的时候
        if (mode == SkillMode.Special) { return; }

        // The machine is advanced even when the unit is gone, so timers keep running. Only the
        // auto-find and auto-cast below need a valid unit.
        m_States.OnUpdate();

        if (unit == null || !unit.isValid) return;

        // Only TriggerCast skills cast automatically. Toggles switch only through explicit Cast
        // and Cancel calls.
        if (mode == SkillMode.TriggerCast && GetSkillState() == SkillState.Ready) {

            if (autoFind && targetFinder != null) {
                target = targetFinder.Find(target, this);
            }

            if (allowCast && autoCast) {
                if (targetFinder != null) {
                    // With a finder, auto-cast waits for a target even when allowNoTargetCast is
                    // set. Cast still runs CanCast.
                    if (target != null) {
                        Cast();
                    }
                }
                else {
                    Cast();
                }
            }
        }
    }

    #endregion

    /// ***********模型** ******************

    /// <summary>
    /// 播放某特效
    /// </summary>
    /// <param name="name"></param>
    public Effect UseEffect(String name)
    {
        // Looks the name up in the skill's own effect list first, then in the model's. A
        // skill-owned looping or one-shot effect replays its instance in effectPlays, while a
        // model-owned one is played by the model by name. Always effects create a fresh instance
        // on every call. Unknown names and other play modes return null.
        bool needCreate = false;
        // find infoEffect.
        InfoEffect ie = infoSkill.infoEffectList.Get(name);
        
        if (ie == null)
        {
            ie = unit.model.infoEffectList.Get(name); // 如果没有找到 尝试这载入全属于模型的配置
            if(ie == null) return null;

            needCreate = true;
        }
        
        if (needCreate)
        {
            if (ie.playMode == EffectPlayMode.PlayLoop || ie.playMode == EffectPlayMode.PlayOneTime)
            {
                return unit.model.PlayEffect(name);
            }
            else if(ie.playMode == EffectPlayMode.Always)
            {
                // 执行特效
                return unit.model.CreateEffect(ie);
            }
        }
        else
        {
            if (ie.playMode == EffectPlayMode.PlayLoop || ie.playMode == EffectPlayMode.PlayOneTime)
            {
                return this.PlayEffect(name);
            }
            else if (ie.playMode == EffectPlayMode.Always)
            {
                // 执行特效
                return unit.model.CreateEffect(ie);
            }
        }

        return null;
    }

    /// <summary>
    /// 关于技能技能动作
    /// </summary>
    /// <param name="onExec"></param>
    public void UseAnimAndEffect(Action onExec = null)
    {
        InfoUseEffect infoUseEffect = infoSkill.infoUseEffect;
        InfoUseAnim infoUseAnim = infoSkill.infoUseAnim;

        // 播放方式: 有动画技能动作播放。
        // 技能模型播放通过动作决定
        if (infoSkill.infoUseAnim.anim == String.Empty)
        {
            // No animation: onExec goes to the effect, so it fires at the effect's exec time
            // point.
            this._UseEffect(infoUseEffect, onExec);
        }
        else
        {
            // With an animation, only the animation receives onExec and the effect starts without
            // it, so onExec does not run twice.
            unit.model.UseAnim(infoUseAnim.anim, onExec);

            // 播放技能关联特效.
            this._UseEffect(infoUseEffect);
        }
    }

    public void UseAnimAndEffectStop()
    {
        InfoUseEffect infoUseEffect = infoSkill.infoUseEffect;
        InfoUseAnim infoUseAnim = infoSkill.infoUseAnim;

        // 播放方式: 有动画技能动作播放。
        // 技能模型播放通过动作决定
        if (infoSkill.infoUseAnim.anim != String.Empty)
        {
            unit.model.UseAnimStop(infoUseAnim.anim);
        }

        // 特效结束
        if (infoSkill.infoUseEffect.effect != String.Empty)
        {
            // Prefers the kept instance in effectPlays; otherwise asks the model to stop the
            // effect by that name.
            Effect effect = null;
            // stop effect
            if(effectPlays.TryGetValue(infoSkill.infoUseEffect.effect, out effect))
            {
                effect.Stop();
            }
            else
            {
                unit.model.StopEffect(infoSkill.infoUseEffect.effect);
            }
        }    
    }

    /// <summary>
    /// 使用某特效，用于动作播放
    /// </summary>
    /// <param name="infoEffect"></param>
    private Effect _UseEffect(InfoUseEffect infoUseEffect, Action onExec = null)
    {
        // 只有播放动作
        if (infoUseEffect.effect == String.Empty)
        {   
            // No effect is configured, so the exec callback and the follow-up effect fire at once.
            if( onExec != null){ onExec(); }
            if (infoUseEffect.onExecEffect != String.Empty)
            {
                UseEffect(infoUseEffect.onExecEffect);
            }
            return null;
        }

        InfoEffect infoEffect = infoSkill.infoEffectList.Get(infoUseEffect.effect);
        if (infoEffect == null)
        {
            // Not in the skill's list, so the model's list is tried. If the effect is found there,
            // the model's UseEffect handles playing and the exec callbacks.
            infoEffect = unit.model.infoEffectList.Get(infoUseEffect.effect);
            if (infoEffect == null)
            {   
                // The effect is unknown everywhere, so the callbacks still fire immediately.
                if( onExec != null){ onExec(); }
                if (infoUseEffect.onExecEffect != String.Empty)
                {
                    UseEffect(infoUseEffect.onExecEffect);
                }
                return null;
            }

            return unit.model.UseEffect(infoUseEffect, onExec);
        }

        if(infoUseEffect.onExecEffect != String.Empty || onExec != null)
        {
            // The callbacks wait execTimePoint seconds through a DOTween delayed call, with this
            // skill set as the tween id. Example: execTimePoint 0.4 runs onExec 0.4 s after this
            // call. Zero or less runs them at once, before the effect is played.
            if (infoEffect.execTimePoint > 0)
            {
                DOVirtual.DelayedCall(infoEffect.execTimePoint, () =>
                {
                    if(onExec != null){ onExec(); }
                    if (infoUseEffect.onExecEffect != String.Empty)
                    {
                        UseEffect(infoUseEffect.onExecEffect);
                    }
                }).SetId(this);
            }
            else
            {
                if( onExec != null){ onExec(); }
                if (infoUseEffect.onExecEffect != String.Empty)
                {
                    UseEffect(infoUseEffect.onExecEffect);
                }
            }
        }

        // 播放特效
        if (infoEffect.playMode == EffectPlayMode.PlayLoop || infoEffect.playMode == EffectPlayMode.PlayOneTime)
        {
            // Plays only effects already held in effectPlays and returns null for any other name.
            return PlayEffect(infoEffect.name);
        }
        else if (infoEffect.playMode == EffectPlayMode.Always)
        {
            return unit.model.CreateEffect(infoEffect);
        }

        return null;
    }

    public Effect PlayEffect(string name)
    {
        Effect effect;
        // Names not created in New return null; no effect is created here.
        if (effectPlays.TryGetValue(name, out effect))
        {
            effect.Play();
            return effect;
        }

        return null;
    }

    public void StopEffect(string name)
    {
        Effect effect;
        if (effectPlays.TryGetValue(name, out effect))
        {
            effect.Stop();
        }
    }

    // 获取状态
    public virtual SkillState GetSkillState()
    {
        // Special skills always report Casting, whatever m_States holds.
        if (this.mode == SkillMode.Special) { return SkillState.Casting; }
        return m_States.curState;
    }
    public virtual float GetLeftTime()
    {
        // Passive and special skills have no timers, so they report 0.
        if (this.mode == SkillMode.Passive || this.mode == SkillMode.Special) { return 0; }
        return m_States.leftTime;
    }
    public virtual float GetTotalTime()
    {
        if (this.mode == SkillMode.Passive || this.mode == SkillMode.Special) { return 0; }
        return m_States.duration;
    }

    /// <summary>
    /// Returns the fraction of the current timed state still to run. It is 1 for passive skills,
    /// special skills and toggles in Ready, and 0 for a TriggerCast skill in Ready or a zero-length
    /// state. Otherwise it is leftTime / duration. Example: 1.5 s left of a 6 s cooldown gives
    /// 0.25.
    /// </summary>
    public virtual float GetLeftRatio()
    {
        if (this.mode == SkillMode.Passive || this.mode == SkillMode.Special) {
            return 1.0f;
        }

        // 可以使用的状态。
        if (mode == SkillMode.ToggleCast && GetSkillState() == SkillState.Ready)
        {
            return 1.0f;
        }

        if(GetSkillState() == SkillState.Ready) { return 0.0f; }

        if(m_States.duration <= 0.0f) { return 0.0f; }

        return m_States.leftTime / m_States.duration;
    }
}
