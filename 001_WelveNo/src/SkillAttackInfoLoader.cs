/*
 * Builds AttackInfo objects from a skill. _LoadInfo reads static settings from the skill config or
 * its bullet. A shared static AntiListInfo then fills a fresh AntiList from the damage type and
 * the part's traits. Finally, _LoadAttr copies the computed SkillAttr values and caps some of
 * them. LoadAttackInfo, an extension on Skill, also records the source skill, while
 * CreateAttackInfo does the same work without it. GetDamageMode and GetAttackMode each read a
 * single setting without building anything.
 */
using System;

public static class SkillAttackInfoLoader
{
    // 使用技能信息建立一个攻击信息.
    public static AttackInfo LoadAttackInfo(this Skill skill)
    {
        // [External info] 属性列表等...
        // [Cache class]
        AttackInfo info = new AttackInfo();

        // Must run before the anti-list step, which reads the info.damageType set here.
        _LoadInfo(skill.infoSkill.info, info);      // 载入技能基础信息

        // .配置相关
        info.antiList = new AntiList();             // ?是否可以放在这里
        // _cacheListInfo is one static instance shared by every call. Clearing it first drops
        // whatever the previous skill left, and only the AntiList it fills is kept.
        _cacheListInfo.Clear();

        _cacheListInfo.LoadBase(info.damageType);
        _cacheListInfo.LoadChar(skill.part);
        _cacheListInfo.Apply(info.antiList);

        _LoadAttr(skill.attr, info);                // 获取动态攻击属性
        info.genericLevel = skill.genericLevel;     // 获取技能造成实际的通用等级

        info.srcSkill = skill;

        return info;
    }

    // 使用技能信息创建一个新的攻击信息.
    public static AttackInfo CreateAttackInfo(Skill skill)
    {
        AttackInfo info = new AttackInfo();

        _LoadInfo(skill.infoSkill.info, info);      // 载入技能基础信息

        // .配置相关
        info.antiList = new AntiList();             // ?是否可以放在这里
        _cacheListInfo.Clear();

        _cacheListInfo.LoadBase(info.damageType);
        _cacheListInfo.LoadChar(skill.part);
        _cacheListInfo.Apply(info.antiList);

        _LoadAttr(skill.attr, info);                // 获取动态攻击属性
        info.genericLevel = skill.genericLevel;     // 获取技能造成实际的通用等级
        return info;
    }

    public static DamageMode GetDamageMode(InfoSkill infoSkill)
    {
        // When a bullet is configured, its damageMode wins and the skill's own setting is not
        // read, matching the bullet path of _LoadInfo.
        String bulletId = infoSkill.info.GetStr("bullet", String.Empty);
        if (bulletId != String.Empty)
        {
            InfoBullet infoBullet = InfoBullet.Get(bulletId);
            return infoBullet.param.GetEnum<DamageMode>("damageMode", DamageMode.Normal);
        }

        return infoSkill.info.GetEnum<DamageMode>("damageMode", DamageMode.Normal);
    }

    public static AttackMode GetAttackMode(InfoSkill infoSkill)
    {
        return infoSkill.info.GetEnum<AttackMode>("attackMode", AttackMode.Normal);
    }

    // 从技能info载入攻击信息至info
    // param : m_Skill.infoSkill.info
    private static void _LoadInfo(Param info, AttackInfo attackInfo)
    {
        // 优先载入子弹ID
        // 载入子弹信息
        String bulletId = info.GetStr("bullet", String.Empty);
        // Bullet settings are read first. The skill-level keys after this branch then override
        // them only where present, since each default is the current value. Example: bullet speed
        // 10 and skill bulletSpeed 15 give 15; without bulletSpeed the value stays 10.
        if (bulletId != String.Empty)
        {
            InfoBullet infoBullet = InfoBullet.Get(bulletId);

            attackInfo.aoeEffect = infoBullet.param.GetStr("aoeEffect", String.Empty);
            attackInfo.hitEffect = infoBullet.param.GetStr("hitEffect", String.Empty);

            attackInfo.damageType = infoBullet.param.GetEnumCombin<DamageType>("damageType", DamageType.Normal);
            attackInfo.missileType = infoBullet.param.GetEnum<MissileType>("missileType", attackInfo.missileType);
            attackInfo.damageMode = infoBullet.param.GetEnum<DamageMode>("damageMode", attackInfo.damageMode);
            attackInfo.bulletSpeed = infoBullet.param.GetFloat("speed", 0.0f);
            attackInfo.bulletRotateSpeed = infoBullet.param.GetFloat("rotateSpeed", 0.0f);
            attackInfo.bulletDistance = infoBullet.param.GetFloat("distance", 0.0f);
        }
        else // 没有载入子弹信息.
        {
            attackInfo.hitEffect = info.GetStr("hitEffect", String.Empty);
            attackInfo.aoeEffect = info.GetStr("aoeEffect", String.Empty);

            attackInfo.damageType = info.GetEnumCombin<DamageType>("damageType", DamageType.Normal);
            attackInfo.damageMode = info.GetEnum<DamageMode>("damageMode", attackInfo.damageMode);
        }

        // Applies to both paths. On the bullet path, a missileType in the skill config overrides
        // the bullet's.
        attackInfo.missileType = info.GetEnum<MissileType>("missileType", attackInfo.missileType);

        attackInfo.ignoreUnitType = info.GetEnumCombin<UnitType>("ignoreUnitType", attackInfo.ignoreUnitType);

        attackInfo.bulletSpeed = info.GetFloat("bulletSpeed", attackInfo.bulletSpeed);
        attackInfo.bulletRotateSpeed = info.GetFloat("bulletRotateSpeed", attackInfo.bulletRotateSpeed);
        attackInfo.bulletDistance = info.GetFloat("bulletDistance", attackInfo.bulletDistance);

        attackInfo.dsc = info.GetFloat("dsc", attackInfo.dsc);
    }

    // 从技能属性列表 attr 载入
    private static void _LoadAttr(SkillAttr attr, AttackInfo attackInfo)
    {
        // A dsc attribute overrides the configured dsc. Without one, the value from _LoadInfo
        // stands.
        attackInfo.dsc = attr.Get("dsc", attackInfo.dsc);

        // The cast truncates, so 12.9 becomes 12. Missing attributes read as 0.
        attackInfo.attack = (int)attr.Get("attack");
        attackInfo.critProb = attr.Get("critProb");
        attackInfo.critAttackAddPercent = attr.Get("critAttackAddPercent");
        attackInfo.defencePenetration = attr.Get("defencePenetration");
        attackInfo.armorPenetration = attr.Get("armorPenetration");

        attackInfo.aoeRadius = attr.Get("aoeRadius");

        // 检查属性极限值
        if(attackInfo.critProb > AttackCalc.critProbMaxLimit)
        {
            // Only upper limits are enforced here and in the checks below. Values under the
            // limits, negatives included, pass through unchanged.
            attackInfo.critProb = AttackCalc.critProbMaxLimit;
        }
        if (attackInfo.defencePenetration > AttackCalc.defencePenetrationMaxLimit)
        {
            attackInfo.defencePenetration = AttackCalc.defencePenetrationMaxLimit;
        }
        if (attackInfo.armorPenetration > AttackCalc.armorPenetrationMaxLimit)
        {
            attackInfo.armorPenetration = AttackCalc.armorPenetrationMaxLimit;
        }  
    }

    // 缓存使用的各类中间变量
    private static AntiListInfo _cacheListInfo = new AntiListInfo();
}
