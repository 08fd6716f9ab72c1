/*
 * Spawns the effects of each side's base skills in a two-sided lane battle: volleys of missiles,
 * laser strikes, summoned units, a lane speed field, and point grants. Each subclass reads its
 * settings in OnNew and acts in OnStartCast at the lane in castChannel or the point in
 * castPosition. isPlayer0 mirrors everything: player 0 fires from below (negative y, heading up)
 * and the other side fires from above (heading down). Timed spawns run as coroutines on
 * VSBattle.monoInstance, so they keep running after OnStartCast returns. Skills that keep a
 * spawned unit check it in OnUpdate and call Cancel once it is gone.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Fires attackCount missiles up the cast lane, spread evenly over duration, with each shot's x
/// sweeping back and forth across a 600-wide band around the lane.
/// </summary>
public class SkillBaseAOEMissleArray : BaseSkill
{
    public float hpRecoverPercent;
    public float radius;
    /// <summary>
    /// Default bullet type, replaced by the "bullet" setting in OnNew when one is given.
    /// </summary>
    string flyerTypeName = "BigAOEMissile";
    int attackCount;
    AttackInfo attackInfo;

    public SkillBaseAOEMissleArray() { }
    protected override void OnEndCast()
    {
    }
    protected override void OnStartCast()
    {
        // The first missile fires at 0 and the last at duration. For example, duration 2 and
        // attackCount 5 give a 0.5 s step: 0, 0.5, 1.0, 1.5, 2.0.
        float timeBetween = duration / (attackCount - 1);
        for (int i = 0; i < attackCount; i++)
        {
            // All coroutines start now, and each waits out its own delay, so the volley's timing
            // comes only from i * timeBetween.
            VSBattle.monoInstance.StartCoroutine(_CreateOneMissiles(i * timeBetween, i));
        }
    }
    IEnumerator _CreateOneMissiles(float time,int idx)
    {
        yield return new WaitForSeconds(time);
        int count = 5;
        float dist = 300f;
        // With dist 300 and count 5, each step moves 120 across a 600-wide band.
        float _moveDist = dist * 2f / (count);
        Vector3 pos = Vector3.zero;
        // PingPong runs the offset 0..5 and then back down. idx 6 gives 4, so x = lane - 300 + 480
        // = lane + 180, and shots past the sixth sweep back toward the left.
        pos.x = VSConst.battleVSmoveChannelPosX[castChannel] - dist + _moveDist * Mathf.PingPong(idx, count);
        if (isPlayer0)
        {
            // The spawn point lies 400 past the player 0 base line; the other branch mirrors it
            // for the top side.
            pos.y = -VSConst.battleVSBasePosY - 400f;
        }
        else
        {
            pos.y = VSConst.battleVSBasePosY + 400f;
        }
        // Straight up for player 0 and straight down for the other side; x never changes in
        // flight.
        Vector3 dir = new Vector3(0f, isPlayer0 ? 1 : -1, 0f);
        BulletManager.CreateBullet(flyerTypeName, dir, pos, unit, attackInfo);
    }
    protected override void OnNew()
    {
        base.OnNew();
        // Defaults to Channel casting, so the player picks a lane and castChannel indexes
        // battleVSmoveChannelPosX.
        castType = attr.info.GetEnum<CastType>("castType", CastType.Channel);
        castRadius = attr.info.GetFloat("castRadius", 0);
        skillPoint = attr.info.GetInt("skillPoint", 0);
        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);

        attackCount = (int)attr.Get("attackCount", 0);
        flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
    }
}
/// <summary>
/// Fires circleCount waves from the middle lane, with each wave fanning attackCount missiles across
/// 120 degrees.
/// </summary>
public class SkillBaseAOEMissleCircle : BaseSkill
{
    public float hpRecoverPercent;
    public float radius;
    string flyerTypeName = "Missile";
    int attackCount;
    int circleCount;
    AttackInfo attackInfo;

    public SkillBaseAOEMissleCircle() { }
    protected override void OnEndCast()
    {
    }
    protected override void OnStartCast()
    {
        // Waves are spaced so that the last one starts at duration. For example, duration 3 and
        // circleCount 4 give a 1 s step.
        float timeBetween = duration / (circleCount - 1);
        for (int i = 0; i < circleCount; i++)
        {
            for (int j = 0; j < attackCount; j++)
            {
                // Starts circleCount × attackCount coroutines at once. Each one delays itself from
                // its wave's start time.
                VSBattle.monoInstance.StartCoroutine(_CreateOneMissiles(timeBetween * i,i, j));
            }
        }
    }
    IEnumerator _CreateOneMissiles(float time,int circle, int idx)
    {
        // The random bulletDistance change below is made on this Copy() result, not on the
        // attackInfo field that all missiles start from.
        AttackInfo info = attackInfo.Copy();
        float cirleTime = duration / (circleCount - 1);
        // Adds up to 10% of the wave spacing as jitter. With a 1 s spacing, a wave-2 missile fires
        // between 2.0 and 2.1 s.
        yield return new WaitForSeconds(Random.Range(time, time + cirleTime * 0.1f));
        Vector3 pos = Vector3.zero;
        // Always launches from index 1 of the lane positions, whatever castChannel is.
        pos.x = VSConst.battleVSmoveChannelPosX[1];
        if (isPlayer0)
        {
            pos.y = -VSConst.battleVSBasePosY - 500f;
        }
        else
        {
            pos.y = VSConst.battleVSBasePosY + 500f;
        }
        float ang = 0f;
        // With attackCount 5, the step is 30°. Player 0 then gets -60, -30, 0, 30, 60 and the
        // other side gets 120, 150, 180, 210, 240.
        float angWid = 120f / (attackCount - 1);
        if (isPlayer0)
            ang = -60f + angWid * idx;
        else
            ang = 120f + angWid * idx;
        // Each missile's range varies by ±20%, so a wave lands unevenly.
        info.bulletDistance *= Random.Range(0.8f, 1.2f);
        Vector3 dir = VSUtils.AngleToDir(ang);
        // Starts each missile 300 out along its own direction, so the wave begins as an arc rather
        // than a single point.
        BulletManager.CreateBullet(flyerTypeName, dir, pos + dir * 300f, unit, info);
    }
    protected override void OnNew()
    {
        base.OnNew();
        castType = attr.info.GetEnum<CastType>("castType", CastType.Click);
        castRadius = attr.info.GetFloat("castRadius", 0);
        skillPoint = attr.info.GetInt("skillPoint", 0);

        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
        attackCount = (int)attr.Get("attackCount", 0);
        circleCount = (int)attr.Get("circleCount", 0);
        flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
    }
}

/// <summary>
/// Drops attackCount missiles at random moments within duration. Each aims at a random point within
/// castRadius of castPosition and is launched vertically from the caster's side, directly below or
/// above its target.
/// </summary>
public class SkillBaseAOEMissleGroup : BaseSkill
{
    public float hpRecoverPercent;
    public float radius;
    string flyerTypeName = "PositionAOEMissile";
    int attackCount;
    AttackInfo attackInfo;

    public SkillBaseAOEMissleGroup() { }
    protected override void OnEndCast()
    {
    }
    protected override void OnStartCast()
    {
        for (int i = 0; i < attackCount; i++)
        {
            // The int 0 with a float duration picks the float overload, so each delay is anywhere
            // in [0, duration] and several shots may cluster.
            VSBattle.monoInstance.StartCoroutine(_CreateOneMissiles(Random.Range(0,duration)));
        }
    }
    IEnumerator _CreateOneMissiles(float time)
    {
        yield return new WaitForSeconds(time);
        AttackInfo info = attackInfo.Copy();
        // insideUnitCircle is a 2D point of length at most 1. Scaling it by castRadius gives a
        // target inside the click radius.
        Vector3 pos = this.castPosition + (Vector3)Random.insideUnitCircle * castRadius;
        pos.z = 0f;
        // The bullet's destination is the target point, and posSrc shares its x, so the missile
        // flies in a straight vertical line onto it.
        info.positionDest = pos;
        Vector3 posSrc = pos;
        if (isPlayer0)
        {
            posSrc.y = -VSConst.battleVSBasePosY - 400f;
        }
        else
        {
            posSrc.y = VSConst.battleVSBasePosY + 400f;
        }
        Vector3 dir = new Vector3(0f, isPlayer0 ? 1 : -1, 0f);
        BulletManager.CreateBullet(flyerTypeName, dir, posSrc, unit, info);
    }
    /// <summary>
    /// Sequential form of the same drop. One coroutine fires a missile, then waits duration /
    /// (attackCount - 1) before the next, so the shots are evenly spaced rather than random.
    /// </summary>
    IEnumerator _CreateMissiles()
    {
        float timeBetwwn = duration / (attackCount - 1);
        for (int i = 0; i < attackCount; i++)
        {
            AttackInfo info = attackInfo.Copy();
            Vector3 pos = this.castPosition + (Vector3)Random.insideUnitCircle * castRadius;
            pos.z = 0f;
            info.positionDest = pos;
            Vector3 posSrc = pos;
            if (isPlayer0)
            {
                posSrc.y = -VSConst.battleVSBasePosY - 400f;
            }
            else
            {
                posSrc.y = VSConst.battleVSBasePosY + 400f;
            }
            Vector3 dir = new Vector3(0f, isPlayer0 ? 1 : -1, 0f);
            BulletManager.CreateBullet(flyerTypeName, dir, posSrc, unit, info);
            yield return new WaitForSeconds(timeBetwwn);
        }
    }
    protected override void OnNew()
    {
        base.OnNew();
        castType = attr.info.GetEnum<CastType>("castType", CastType.Click);
        castRadius = attr.info.GetFloat("castRadius", 0);
        skillPoint = attr.info.GetInt("skillPoint", 0);
        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);

        attackCount = (int)attr.Get("attackCount", 0);
        flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
    }
};

/// <summary>
/// Fires a single missile straight up or down the cast lane from 450 past the base line, with no
/// delay.
/// </summary>
public class SkillBaseBigBomb : BaseSkill
{
    public float hpRecoverPercent;
    public float radius;
    string flyerTypeName = "BigAOEMissile";
    AttackInfo attackInfo;

    public SkillBaseBigBomb() { }
    protected override void OnEndCast()
    {
    }
    protected override void OnStartCast()
    {
        _CreateMissiles();
    }
    void _CreateMissiles()
    {
        Vector3 pos = Vector3.zero;
        pos.x = VSConst.battleVSmoveChannelPosX[castChannel];
        if (isPlayer0)
        {
            pos.y = -VSConst.battleVSBasePosY - 450f;
        }
        else
        {
            pos.y = VSConst.battleVSBasePosY + 450f;
        }
        Vector3 dir = new Vector3(0f, isPlayer0 ? 1 : -1, 0f);
        BulletManager.CreateBullet(flyerTypeName, dir, pos, unit, attackInfo);
    }
    protected override void OnNew()
    {
        base.OnNew();
        castType = attr.info.GetEnum<CastType>("castType", CastType.Click);
        castRadius = attr.info.GetFloat("castRadius", 0);
        skillPoint = attr.info.GetInt("skillPoint", 0);
        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);

        flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
    }

};

/// <summary>
/// Summons count units of unitName for the caster's player, one per second, at the caster's level
/// and star. The cast is cancelled once the last-created unit is gone.
/// </summary>
public class SkillBaseBuildUnit : BaseSkill
{
    string unitName;
    Unit _unit;
    int count;
    bool _inCast;
    bool isAll;
    public SkillBaseBuildUnit() { }
    protected override void OnEndCast()
    {
    }
    protected override void OnStartCast()
    {
        if (Common.isInBattle && VS2BattleMain.instance != null)
        {
            for (int i = 0; i < count; i++)
            {
                // Passing i as the wait makes unit i appear after i seconds. For count 3, they
                // appear at 0, 1 and 2 s.
                VSBattle.monoInstance.StartCoroutine(_CreateUnit(i));
            }
            // The coroutines have only been started here. Clearing _inCast keeps OnUpdate from
            // cancelling before the first unit exists, and each spawn sets it back to true.
            _inCast = false;
        }
    }
    public override void OnUpdate()
    {
        if (_inCast)
        {
            // _unit is overwritten by every spawn, so this check watches the most recently created
            // unit only.
            if (_unit == null || !_unit.isAlive)
            {
                this.Cancel();
            }
        }
        base.OnUpdate();
    }
    protected override void OnNew()
    {
        base.OnNew();
        castType = attr.info.GetEnum<CastType>("castType", CastType.Click);
        castRadius = attr.info.GetFloat("castRadius", 0);
        skillPoint = attr.info.GetInt("skillPoint", 0);

        count = attr.info.GetInt("count", 0);
        isAll = attr.info.GetBool("isAll", false);
        unitName = attr.info.GetStr("unitName","");

    }
    IEnumerator _CreateUnit(int waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // star comes from the caster's Part component, so summons match the caster's star rating.
        _unit = UnitManager.CreateSimpleUnit(unit.player, unitName, unit.level, unit.GetComponent<Part>().star);
        _inCast = true;
    }
};

/// <summary>
/// While casting, speeds up the caster's units in the cast lane and spawns a defence-field unit
/// there. It also plays a particle effect and shows the lane indicator. The cast is cancelled when
/// the field unit dies, and OnEndCast undoes the subscription, effect and indicator.
/// </summary>
public class SkillBaseDefenceField : BaseSkill
{
    public float lifeTimeAfterArrive;
    string defenceFieldUnitName = "Human_DefenceField";
    string effectName = "DefenceFieldSpeedUp";
    Unit _unitDefenceField;
    GameObject _goEffect;
    bool inCast;
    public SkillBaseDefenceField() { }
    /// <summary>
    /// The creation event fires for each lane of that side, so the channel check limits the buff to
    /// the cast lane.
    /// </summary>
    void OnUnitCreated(Unit unit, int channel)
    {
        if (channel == castChannel)
        {
            Buff.CreateAndAdd<BuffSpeedUp>(unit, this, "SpeedUp");
        }

    }
    void SetUnitBuffOnStart(Unit unit)
    {
        Buff.CreateAndAdd<BuffSpeedUp>(unit, this, "SpeedUp");
    }
    protected override void OnEndCast()
    {

        // Uses the same guard as OnStartCast, so the unsubscribe and hide here pair with the
        // subscribe and show made there.
        if (Common.isInBattle && VS2BattleMain.instance != null)
        {
            if (isPlayer0)
            {
                // Without this removal, the handler would keep buffing new units in that lane
                // after the field ends.
                VSBattle.onUnitCreatedPlayer0 -= OnUnitCreated;
            }
            else
            {
                VSBattle.onUnitCreatedEnemy1 -= OnUnitCreated;
            }
            if (_goEffect != null)
            {
                _goEffect.GetComponent<ParticleSystem>().Stop(true);
            }
            inCast = false;
            VS2BattleMain.instance.channelIndictor[castChannel].Hide();
        }

    }
    protected override void OnStartCast()
    {
        if (Common.isInBattle && VS2BattleMain.instance != null)
        {
            if (isPlayer0)
            {
                VSBattle.onUnitCreatedPlayer0 += OnUnitCreated;
                // chlUnits is indexed [side][channel]: side 0 is player 0 and side 1 the enemy.
                // Units already in the lane are buffed here, and later arrivals are buffed through
                // OnUnitCreated.
                CibaLinkedList<VSUnitAI> unitList = VSBattle.chlUnits[0][castChannel];
                unitList.ForEach((u) =>
                {
                    SetUnitBuffOnStart(u.unit);
                });
            }
            else
            {
                VSBattle.onUnitCreatedEnemy1 += OnUnitCreated;
                CibaLinkedList<VSUnitAI> unitList = VSBattle.chlUnits[1][castChannel];
                unitList.ForEach((u) =>
                {
                    SetUnitBuffOnStart(u.unit);
                });
            }
            // The field unit is created before inCast is set. This way OnUpdate's death check has
            // a unit to watch from its first run.
            _CreateUnit();


            float posX = VSConst.battleVSmoveChannelPosX[castChannel];
            if (_goEffect != null)
            {
                if (isPlayer0)
                {
                    // The effect sits 400 past the start line at z 10, and its up vector faces the
                    // enemy side.
                    _goEffect.transform.position = new Vector3(posX, -VSConst.battleVSStartPosY - 400f, 10f);
                    _goEffect.transform.up = Vector3.up;
                }
                else
                {
                    _goEffect.transform.position = new Vector3(posX, VSConst.battleVSStartPosY + 400f, 10f);
                    _goEffect.transform.up = Vector3.down;


                }
                _goEffect.GetComponent<ParticleSystem>().Play(true);
            }
            VS2BattleMain.instance.channelIndictor[castChannel].Show(isPlayer0);

            inCast = true;
        }
    }
    public override void OnUpdate()
    {
        if (inCast)
        {
            // When the field unit is missing or dead, Cancel ends the cast, which in turn reaches
            // the OnEndCast cleanup.
            if (_unitDefenceField == null || _unitDefenceField.isDie)
            {
                Cancel();
            }
        }
        base.OnUpdate();
    }
    protected override void OnNew()
    {
        base.OnNew();
        castType = attr.info.GetEnum<CastType>("castType", CastType.Channel);
        castRadius = attr.info.GetFloat("castRadius", 0);
        skillPoint = attr.info.GetInt("skillPoint", 0);

        // Passed to the field unit's AI through InitDefenceField when the unit is created.
        lifeTimeAfterArrive = attr.Get("lifeTimeAfterArrive", 0);
        //特效
        GameObject prefab = CibaResourceManager.instance.LoadAsset<GameObject>("Model/Effect", effectName);
        // The effect is instantiated once per skill instance under the "Effects" object and
        // stopped straight away, so it plays only during a cast. If the prefab is missing, the
        // start and end steps skip the effect.
        if (prefab != null)
        {
            _goEffect = MonoBehaviour.Instantiate(prefab) as GameObject;
            _goEffect.transform.SetParent(GameObject.Find("Effects").transform);
            _goEffect.GetComponent<ParticleSystem>().Stop(true);
        }
    }
    protected void _CreateUnit()
    {
        VS2BattleMain m = VS2BattleMain.instance;
        // The local unit shadows the skill's unit field, so the owner is read through
        // this.unit.playerId.
        Unit unit = m.CreateUnit(this.unit.playerId, new DataGenericUnit(defenceFieldUnitName, level, star), castChannel, -400f, true, 0f);
        unit.GetComponent<VSUnitAI_DefenceField>().InitDefenceField(lifeTimeAfterArrive);
        _unitDefenceField = unit;
    }
};

/// <summary>
/// Shared base for base skills. It holds the targeting data (castType, castChannel, castPosition)
/// and the owning side, and wraps Skill.Cast with audio, messages, reinforcements and a notify
/// callback.
/// </summary>
public abstract class BaseSkill : Skill
{
    /// <summary>
    /// Subclasses read their castType from config, each with its own default; Channel uses
    /// castChannel and Click uses castPosition.
    /// </summary>
    public enum CastType
    {
        Channel = 0,
        Position = 1,
        Click = 2,
        WayPoint = 3,
    }

    /// <summary>
    /// The reinforcement loops spawn into channels 0, 1 and 2.
    /// </summary>
    const int reinforcementChannels = 3;

    /// <summary>
    /// Invoked on each Cast, after the messages and before base.Cast, with this skill as its
    /// argument.
    /// </summary>
    public VSBaseSkillCastNotifyDelegate onCastNotify;
    public int skillPoint;
    public CastType castType;
    public int castChannel;
    public Vector3 castPosition;
    /// <summary>
    /// 0 means player 0. Any other value is treated as the opposing side by isPlayer0.
    /// </summary>
    public int playerId;

    public bool isPlayer0
    {
        get { return playerId == 0; }
    }

    protected BaseSkill() { }
    protected override void OnNew()
    {
        autoCast = false;
    }
    /// <summary>
    /// Plays the cast sound, posts a side-specific scroll message, and spawns reinforcements for
    /// player 0 only. It then raises onCastNotify and returns whatever Skill.Cast returns.
    /// </summary>
    public override bool Cast()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.SkillCast, 1f);
        if (isPlayer0)
        {
            // The message key differs by side, and the skill's name is localized through the
            // "Skill" table before formatting.
            string msg = CibaLocalization.FormatScene("MyCastSkillBase", new object[] { CibaLocalization.GetCore("Skill", name) });
            CibaMsgScrollManager.ShowMsg(msg);
            _SendReinforcements();
        }
        else
        {
            string msg = CibaLocalization.FormatScene("EnemyCastSkillBase", new object[] { CibaLocalization.GetCore("Skill", name) });
            CibaMsgScrollManager.ShowMsg(msg);
        }
        if (onCastNotify != null)
        {
            onCastNotify(this);
        }
        return base.Cast();
    }
    /// <summary>
    /// Each reinforce tech above level 0 adds a wave to every channel, and the waves always spawn
    /// for player id 0. Light adds 2 types × 6 rows × 3 channels = 36 units, middle adds 9, and
    /// heavy adds 6, for 51 with all three.
    /// </summary>
    void _SendReinforcements()
    {
        int lightTech = VSWorldData.talentTech.GetTech(VSTalentTechType.CommonReinforceLight);
        int middleTech = VSWorldData.talentTech.GetTech(VSTalentTechType.CommonReinforceMiddle);
        int heavyTech = VSWorldData.talentTech.GetTech(VSTalentTechType.CommonReinforceHeavy);
        if (lightTech > 0)
        {
            DataGenericUnit flash = _CreateReinforcementData("Human_Flash");
            DataGenericUnit rogue = _CreateReinforcementData("Human_Rogue");
            VS2BattleMain m = VS2BattleMain.instance;
            _SpawnColumns(m, flash, 6);
            _SpawnColumns(m, rogue, 6);
        }
        if (middleTech > 0)
        {
            DataGenericUnit cruiser = _CreateReinforcementData("Human_Cruiser");
            DataGenericUnit medic = _CreateReinforcementData("Human_Medic");
            for (int channel = 0; channel < reinforcementChannels; channel++)
            {
                VS2BattleMain m = VS2BattleMain.instance;
                m.CreateUnit(0, cruiser, channel, 0f, false, 0f);
                // The second cruiser is placed 50 behind the first, at offset -50.
                m.CreateUnit(0, cruiser, channel, -50f, false, 0f);
                m.CreateUnit(0, medic, channel, 0f, false, 0f);
            }
        }
        if (heavyTech > 0)
        {
            DataGenericUnit guard = _CreateReinforcementData("Human_Guard");
            DataGenericUnit factory = _CreateReinforcementData("Human_Factory");
            for (int channel = 0; channel < reinforcementChannels; channel++)
            {
                VS2BattleMain m = VS2BattleMain.instance;
                m.CreateUnit(0, guard, channel, 0f, false, 0f);
                m.CreateUnit(0, factory, channel, -50f, false, 0f);
            }
        }
    }
    /// <summary>
    /// Reinforcements take their level and star from this skill.
    /// </summary>
    DataGenericUnit _CreateReinforcementData(string unitName)
    {
        DataGenericUnit data = new DataGenericUnit();
        data.name = unitName;
        data.level = level;
        data.star = star;
        return data;
    }
    /// <summary>
    /// Rows step back 50 each, so 6 rows sit at offsets 0, -50 … -250 in each channel.
    /// </summary>
    void _SpawnColumns(VS2BattleMain m, DataGenericUnit data, int rows)
    {
        for (int channel = 0; channel < reinforcementChannels; channel++)
        {
            for (int row = 0; row < rows; row++)
            {
                m.CreateUnit(0, data, channel, row * -50f, false, 0f);
            }
        }
    }
}

/// <summary>
/// Reuses two RayPierce objects built in OnNew. On cast, a coroutine runs attackCount rounds; in
/// each round, ray strikes at a random x within 300 of the lane, and ray2 follows 150–300 to the
/// right, wrapped back into the band.
/// </summary>
public class SkillBaseLaser : BaseSkill
{

    public float hpRecoverPercent;
    public float radius;
    string flyerTypeName = "RayLaser";
    AttackInfo attackInfo;
    int attackCount;
    RayPierce ray;
    RayPierce ray2;

    public SkillBaseLaser() { }
    protected override void OnEndCast()
    {
    }
    protected override void OnStartCast()
    {
        // If the first ray could not be created, the cast does nothing.
        if (ray == null)
        {
            return;
        }
        Vector3 pos = Vector3.zero;
        pos.x = VSConst.battleVSmoveChannelPosX[castChannel];
        if (isPlayer0)
        {
            pos.y = -VSConst.battleVSBasePosY - 1000f;
        }
        else
        {
            pos.y = VSConst.battleVSBasePosY + 1000f;
        }
        VSBattle.monoInstance.StartCoroutine(_CreateRayLaser(pos));
    }
    IEnumerator _CreateRayLaser(Vector3 pos)
    {
        // For example, duration 3 and attackCount 4 give a 1 s step: ray fires at 0, ray2 at 0.35
        // s, and the next round starts at 1.0 s.
        float timeBetween = duration / (attackCount - 1);
        for (int i = 0; i < attackCount; i++)
        {
            // Only x is randomized. y stays at the spawn row and z is set to -1.
            Vector3 pos1 = new Vector3(Random.Range(pos.x - 300f, pos.x + 300f), pos.y, -1f);
            Vector3 dir1 =new Vector3(0, 1, 0);
            ray.transform.position = pos1;
            if (isPlayer0)
            {
                ray.transform.up = new Vector3(0, 1, 0);
            }
            else
            {
                ray.transform.up = new Vector3(0, -1, 0);
            }
            // The same attackInfo object is passed to every shot of both rays.
            ray.Attack(attackInfo);
            yield return new WaitForSeconds(timeBetween * 0.35f);

            Vector3 pos2 = pos1 + new Vector3(Random.Range(150f, 300f), 0, 0);
            // Wraps back into the ±300 band. With the lane at 0, ray at 200 and an offset of 250,
            // the result is 450, which becomes -150.
            if (pos2.x > pos.x + 300f)
            {
                pos2.x -= 600f;
            }
            if (pos2.x < pos.x - 300f)
            {
                pos2.x += 600f;
            }
            ray2.transform.position = pos2;
            if (isPlayer0)
            {
                ray2.transform.up = new Vector3(0, 1, 0);
            }
            else
            {
                ray2.transform.up = new Vector3(0, -1, 0);
            }
            ray2.Attack(attackInfo);
            yield return new WaitForSeconds(timeBetween * 0.65f);
        }
    }
    protected override void OnNew()
    {
        base.OnNew();
        castType = attr.info.GetEnum<CastType>("castType", CastType.Click);
        castRadius = attr.info.GetFloat("castRadius", 0);
        skillPoint = attr.info.GetInt("skillPoint", 0);
        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);

        attackCount = (int)attr.Get("attackCount", 0);
        flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);

        // The rays are parented to the caster with zero local offset and initialized with it. Each
        // shot then sets their world position and facing.
        GameObject go = BulletManager.CreateUnmanaged(flyerTypeName, unit);
        if (go)
        {
            ray = go.GetComponent<RayPierce>();
            ray.transform.parent = unit.transform;
            ray.transform.localPosition = Vector3.zero;
            ray.transform.localEulerAngles = Vector3.zero;
            ray.Init(unit);
        }
        GameObject go2 = BulletManager.CreateUnmanaged(flyerTypeName, unit);
        if (go2)
        {
            ray2 = go2.GetComponent<RayPierce>();
            ray2.transform.parent = unit.transform;
            ray2.transform.localPosition = Vector3.zero;
            ray2.transform.localEulerAngles = Vector3.zero;
            ray2.Init(unit);
        }
    }
};

/// <summary>
/// On start, adds pointAdd to the side's building and raises its buffRecoverSpeedAdd by recoverAdd.
/// On end, it subtracts recoverAdd again, while the granted points stay.
/// </summary>
public class SkillBasePointAdd : BaseSkill
{
    public float hpRecoverPercent;
    public float radius;
    public float recoverAdd;
    public int pointAdd;
    public SkillBasePointAdd() { }
    protected override void OnEndCast()
    {
        if (Common.isInBattle && VS2BattleMain.instance != null)
        {
            CibaMsgScrollManager.ShowSceneMsgWithKey("SkillBasePointAddOver");
            if (isPlayer0)
            {
                // Subtracting the same recoverAdd field that OnStartCast added returns the rate to
                // where it was before the cast.
                VS2BattleMain.instance.player0Building.buffRecoverSpeedAdd -= recoverAdd;
            }
            else
            {
                VS2BattleMain.instance.enemy1Building.buffRecoverSpeedAdd -= recoverAdd;
            }
        }
    }
    protected override void OnStartCast()
    {
        if (Common.isInBattle && VS2BattleMain.instance != null)
        {
            CibaMsgScrollManager.ShowSceneMsgWithKey("SkillBasePointAddStart");
            if (isPlayer0)
            {
                VS2BattleMain.instance.player0Building.AddPoint(pointAdd);
                VS2BattleMain.instance.player0Building.buffRecoverSpeedAdd += recoverAdd;
            }
            else
            {
                VS2BattleMain.instance.enemy1Building.AddPoint(pointAdd);
                VS2BattleMain.instance.enemy1Building.buffRecoverSpeedAdd += recoverAdd;
            }
        }
    }
    protected override void OnNew()
    {
        castType = attr.info.GetEnum<CastType>("castType", CastType.Click);
        castRadius = attr.info.GetFloat("castRadius", 0);
        skillPoint = attr.info.GetInt("skillPoint", 0);
        pointAdd = (int)attr.Get("pointAdd", 0);
        // Both values come from attr.Get, and pointAdd is truncated to an int.
        recoverAdd = attr.Get("recoverAdd", 0);
    }

};

/// <summary>
/// Launches one missile at the clicked point, then builds a shoot-guard unit where it landed. The
/// cast is cancelled once that unit is gone.
/// </summary>
public class SkillBaseShootGuard : BaseSkill
{
    public float hpRecoverPercent;
    public float radius;
    float lifeDuration;
    string flyerTypeName = "BigPositionAOEMissile";
    string unitName = "Human_ShootGuard";
    /// <summary>
    /// 0 before cast, 1 while the missile flies, 2 while waiting to build, and 3 once the guard
    /// exists and is being watched.
    /// </summary>
    int state;
    MissilePositionAOE _bullet;
    Unit _shootGuard;
    Vector3 _buildPoint;
    AttackInfo attackInfo = new AttackInfo();
    int _channel;
    public SkillBaseShootGuard() { }

    protected override void OnEndCast()
    {
    }
    protected override void OnStartCast()
    {
        // The z is flattened before castPosition becomes the missile's destination and the x of
        // its launch point.
        castPosition.z = 0f;
        attackInfo.positionDest = castPosition;
        Vector3 posSrc = castPosition;
        if (isPlayer0)
        {
            posSrc.y = -VSConst.battleVSBasePosY - 400f;
        }
        else
        {
            posSrc.y = VSConst.battleVSBasePosY + 400f;
        }
        Vector3 dir = new Vector3(0f, isPlayer0 ? 1 : -1, 0f);
        _bullet = BulletManager.CreateBullet(flyerTypeName, dir, posSrc, unit, attackInfo) as MissilePositionAOE;
        state = 1;
        //计算落在哪条兵道
        int c = 0;
        // Strict < keeps the lower index on ties. With lanes at -300, 0 and 300, a cast at x 140
        // has distances 440, 140 and 160, so it picks lane 1.
        float dist = 99999;
        for (int i = 0; i < VSConst.battleVSmoveChannelPosX.Length; i++)
        {
            if (Mathf.Abs(castPosition.x - VSConst.battleVSmoveChannelPosX[i]) < dist)
            {
                c = i;
                dist = Mathf.Abs(castPosition.x - VSConst.battleVSmoveChannelPosX[i]);
            }
        }
        _channel = c;
    }
    protected override void OnNew()
    {
        base.OnNew();
        castType = attr.info.GetEnum<CastType>("castType", CastType.Click);
        castRadius = attr.info.GetFloat("castRadius", 0);
        skillPoint = attr.info.GetInt("skillPoint", 0);
        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);

        flyerTypeName = attr.info.GetStr("bullet", flyerTypeName);
        // The configured castRadius is replaced by the attack's aoeRadius, so the targeting circle
        // matches the blast size.
        castRadius = attackInfo.aoeRadius;
        lifeDuration = attr.Get("lifeDuration", 0f);
    }
    public override void OnUpdate()
    {
        if (state == 1)
        {
            // The bullet going inactive is the landing signal. Until then, _buildPoint tracks its
            // position, so the guard appears where the missile ended.
            if (!_bullet.gameObject.activeSelf)
            {
                state = 2;
                VSBattle.monoInstance.StartCoroutine(_CreateShootGuard());
                // Clearing the reference keeps later updates from reading the deactivated bullet.
                _bullet = null;
            }
            else
            {
                _buildPoint = _bullet.transform.position;
            }
        }
        else if (state == 3)
        {
            if (_shootGuard == null || !_shootGuard.isAlive)
            {
                Cancel();
            }
        }
        base.OnUpdate();
    }
    IEnumerator _CreateShootGuard()
    {
        yield return new WaitForSeconds(0.25f);

        VS2BattleMain m = VS2BattleMain.instance;
        // If the battle main object is gone, state stays at 2 and OnUpdate never cancels the cast.
        if (m != null)
        {
            _shootGuard = m.CreateUnit(unit.playerId, new DataGenericUnit(unitName, level, star), _channel, -400f, true, 0f);
            // The unit is created on the nearest lane and then moved to the landing point. It is
            // turned 180 for the non-zero player so it faces the opposite way.
            _shootGuard.ResetPosition(_buildPoint, unit.playerId != 0 ? 180 : 0);
            _shootGuard.GetComponent<VSUnitAI_ShootGuard>().InitShootGuard(lifeDuration);
            state = 3;
        }
    }
}
