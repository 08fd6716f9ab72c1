// Battle rules through the game's own classes: a unit assembled from parts (stats and power budget
// out of its parts, then hit through its armour), the damage calculation of AttackCalc (crit,
// block, resistances, shield and armour) and a buff that is applied to a unit and expires on its
// own as the player loop runs frames. The definitions the code reads are XML files written to a
// temporary data folder.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Joins the shared collection, so xUnit never runs this class at the same time as other classes in
/// that collection that drive the same player loop.
/// </summary>
[Collection("UnityPlayerLoop")]
public class BattleTests : IDisposable
{
    /// <summary>
    /// A temporary folder unique to this instance. xUnit builds a new instance for every test, so
    /// each test writes its XML into a fresh folder, and Dispose deletes that folder.
    /// </summary>
    readonly string dir;

    /// <summary>
    /// Runs before every test. It points the engine's data and persistent paths into the temporary
    /// folder, then sets up localization, the protector, the battle scene and the text pop manager
    /// that the game code below relies on.
    /// </summary>
    public BattleTests()
    {
        // Makes number formatting and parsing on this thread use '.' as the decimal point. The
        // game code that reads values such as "0.5" from the XML then gets the same numbers on any
        // machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The "N" format gives 32 hex digits with no hyphens, so two tests never share a folder
        // name.
        dir = Path.Combine(Path.GetTempPath(), "welveno_battle_" + Guid.NewGuid().ToString("N"));
        UnityPlayerLoop.Reset();
        UnityPlayerLoop.realTime = false;
        UnityPlayerLoop.dataPath = Path.Combine(dir, "Assets");
        UnityPlayerLoop.persistentDataPath = Path.Combine(dir, "Persistent");
        // Only the persistent folder is created here. Write creates the Resources folders when a
        // file first needs them.
        Directory.CreateDirectory(UnityPlayerLoop.persistentDataPath);
        CibaLocalization.InitEnv(new string[] { "Story", "Shop" }, "BadWord", "Data/Lang", SystemLanguage.ChineseSimplified);
        CibaTPProtector.Init<GameTPProtector>();
        Common.InitScene(GameState.Battle, "VSBattle");
        BattleTextPopManager.Init();
    }

    /// <summary>
    /// Resets the player loop after each test so the next test starts without this one's state. The
    /// recursive delete removes every file the test wrote.
    /// </summary>
    public void Dispose()
    {
        UnityPlayerLoop.Reset();
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Writes text under Assets/Resources in the temporary folder, creating any missing folders and
    /// replacing an existing file. For example, "Data/Config/BattleCalc.xml" ends up at
    /// dir/Assets/Resources/Data/Config/BattleCalc.xml.
    /// </summary>
    void Write(string resourcesPath, string text)
    {
        string path = Path.Combine(UnityPlayerLoop.dataPath, "Resources", resourcesPath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    /// <summary>
    /// Takes name/value pairs and turns each into a self-closing element. Fields("A", 0.5, "B", 2)
    /// gives &lt;A value="0.5"/&gt;&lt;B value="2"/&gt;. With no arguments it returns an empty
    /// string. The pairs must be complete, because with an odd count the read of nameValues[i + 1]
    /// goes past the end and throws.
    /// </summary>
    static string Fields(params object[] nameValues)
    {
        string s = string.Empty;
        for (int i = 0; i < nameValues.Length; i += 2)
            s += "<" + nameValues[i] + " value=\"" + Convert.ToString(nameValues[i + 1], CultureInfo.InvariantCulture) + "\"/>";
        return s;
    }

    // The battle formulas' tuning values; blockProbBase decides whether a hit weaker than the armour is blocked.
    void LoadBattleCalc(float blockProbBase)
    {
        // The tests pass -1 where a weak hit must not be blocked and 1000 where it must be.
        // ImmuneCondition 40 is the resistance that the immunity cases below go above with 50.
        Write("Data/Config/BattleCalc.xml", "<BattleCalc>" + Fields(
            "DodgeMaxLimit", 80, "AbsorptivityMaxLimit", 70, "DeflectionMaxLimit", 70, "ResistanceMaxLimit", 90,
            "CritProbMaxLimit", 80, "ArmorPenetrationMaxLimit", 90, "ResistancePenetrationMaxLimit", 50,
            "DefencePenetrationMaxLimit", 90, "DefaultCritAttackAddPercent", 100, "ArmorRealDefenceBaseRate", 0.5,
            "ArmorHullDamageTransmittance", 0.5, "ImmuneCondition", 40, "DodgeScaleOnEnergyExplosive", 0.75,
            "AbsorptivityRateBase", 0.5, "AbsorptivityRateAdd", 0, "AbsorptivityProbBase", 100, "AbsorptivityProbAdd", 0,
            "AbsorptivityProbScaleOnEnergyExplosive", 1, "AbsorptivityProbScaleOnParticle", 1, "AbsorptivityRateDHFactor", 0,
            "AbsorptivityProbDHFactor", 0, "ResistCondition", 30, "ResistProbBase", 0, "ResistProbAdd", 1,
            "ResistProbDHFactor", 0, "DeflectionProbBase", 0, "DeflectionProbAdd", 1, "DeflectionProbDHFactor", 0,
            "DeflectionBlockProbBase", blockProbBase, "DeflectionBlockProbAdd", 0, "DeflectionBlockDefenceAdd", 0,
            "DeflectionHullDamageTransmittanceSubtract", 0) + "</BattleCalc>");
        // ApplyConfig is reached only after Init has loaded the file and returned true. A
        // malformed file therefore fails the test here and never reaches the damage calls.
        Assert.True(ConfigBattleCalc.Init());
        AttackCalc.ApplyConfig();
    }

    /// <summary>
    /// Gives the new unit a GameObject named after its type and a PlayerData with the given faction
    /// and player id 0. No definition files are needed, so the rule tests can set stats directly.
    /// </summary>
    static T AddUnit<T>(int faction) where T : Unit
    {
        var unit = new GameObject(typeof(T).Name).AddComponent<T>();
        unit.player = new PlayerData { faction = faction, playerId = 0 };
        return unit;
    }

    // A hull part whose model has two slots, a module (power consumer, extra hull) and a left armour.
    CustomUnit BuildCustomUnit()
    {
        // The growth factors are 0 or 1 here, so a part's stats come out as its base values plus
        // level-up steps. That is what lets the stat test assert exact sums. Enumerable.Repeat
        // fills ten PartSub factors, each 1.
        Write("Data/Config/PartGrowth.xml", "<PartGrowth>" + Fields("StarUpAddFactor", 0.5, "PotentialAttrLevelUpFactor", 0,
            "PotentiaCharLevelUpFactor", 0, "PotentiaCharBaseFactor", 0, "BaseValueRandomQualityFactor", 1,
            "BaseValueSpecialQualityFactor", 1, "ScoreIlvlAddRate", 0) +
            "<BaseValuePartSubFactor>" + string.Concat(System.Linq.Enumerable.Repeat("<PartSub value=\"1\"/>", 10)) + "</BaseValuePartSubFactor></PartGrowth>");
        // Hull: 1000 hp plus 100 per level, defence 50, heavy defence type and a power supply of
        // 100. It costs no power itself.
        Write("Data/Define/Part/TestHull.xml",
            "<Part type=\"MainFrame\" sub=\"MainFrame\"><ModelRef name=\"Hull/TestHull\" color=\"FFFFFFFF\"/>" +
            "<Info defenceType=\"Heavy\" unitName=\"TestShip\"><AttrBase hp=\"1000\" defence=\"50\" powerSupply=\"100\"/><AttrLevelUp hp=\"100\"/></Info>" +
            "<Generic powerCost=\"0\" baseValue=\"10\"/></Part>");
        // The module costs 30 power and adds 200 hp. The armour below costs 20 power and carries
        // armour 40 with 300 armour hp.
        Write("Data/Define/Part/TestModule.xml",
            "<Part type=\"Module\" sub=\"ModuleNormal\"><Info><AttrBase hp=\"200\"/></Info><Generic powerCost=\"30\" baseValue=\"5\"/></Part>");
        Write("Data/Define/Part/TestArmor.xml",
            "<Part type=\"Armor\" sub=\"ArmorLeft\"><Info><AttrBase armor=\"40\" armorHp=\"300\"/></Info><Generic powerCost=\"20\" baseValue=\"5\"/></Part>");
        // The shield generator is defined here but is not part of the design. The first test fits
        // it later.
        Write("Data/Define/Part/TestShieldGen.xml",
            "<Part type=\"ShieldGen\" sub=\"ShieldGen\"><Info><AttrBase shieldHp=\"300\"/></Info><Generic powerCost=\"25\" baseValue=\"5\"/></Part>");
        // Faction 1 has to exist for InfoFaction.Init, and Common.factions is then pointed at the
        // loaded table.
        Write("Data/Info/Faction/1.xml", "<Faction><Name>Human</Name><MainColor>4080FFFF</MainColor><Style>Human</Style></Faction>");
        // Each Init is asserted, so a definition that fails to load stops the test at this point
        // rather than as a confusing stat mismatch later.
        Assert.True(ConfigPartGrowth.Init());
        Assert.True(InfoFaction.Init());
        Common.factions = InfoFaction.factions;
        Assert.True(InfoModel.Init());
        Assert.True(PartDefine.Init());

        // the hull's model prefab, as the asset would be: model, part and main frame components,
        // slots are children tagged "Slot"
        GameObject model = Resources.Load<GameObject>("Model/Hull/TestHull");
        model.AddComponent<Model>();
        model.AddComponent<Part>();
        model.AddComponent<MainFrame>();
        // Adds three slots, but the design below fills only the module and left armour slots. The
        // shield generator slot therefore stays empty until the first test plugs a part into it.
        foreach (var (slotName, sub) in new[] { ("SlotModule", PartSub.ModuleNormal), ("SlotArmorLeft", PartSub.ArmorLeft), ("SlotShieldGen", PartSub.ShieldGen) })
        {
            var slotGo = new GameObject(slotName);
            slotGo.tag = "Slot";
            slotGo.AddComponent<Slot>().slotEnable = sub;
            slotGo.transform.SetParent(model.transform, false);
        }

        // The design refers to parts by id, so the parts are added to the player's list before the
        // design reads hull.id, module.id and armor.id.
        var player = new PlayerData { faction = Common.playerFaction, playerId = Const.PLAYERID_MAIN_PLAYER, parts = new DataPartList(), customUnits = new DataCustomUnitList(), prefabUnits = new DataPrefabUnitList() };
        // Level 2 on the hull means one level-up step: 1000 + 100 hp.
        var hull = new DataPart { name = "TestHull", level = 2, quality = 1 };
        var module = new DataPart { name = "TestModule", level = 1, quality = 1 };
        var armor = new DataPart { name = "TestArmor", level = 1, quality = 1 };
        player.parts.AddInList(hull);
        player.parts.AddInList(module);
        player.parts.AddInList(armor);
        // Each slot entry is matched by name to a child of the model created above, so the names
        // must match "SlotModule" and "SlotArmorLeft" exactly.
        var design = new DataCustomUnit { rootId = hull.id, nickName = "Alpha" };
        design.slots.Add(new DataAssembleUnit.SSlot { name = "SlotModule", id = module.id });
        design.slots.Add(new DataAssembleUnit.SSlot { name = "SlotArmorLeft", id = armor.id });
        player.customUnits.AddInList(design);

        return UnitManager.CreateCustomUnitNoReg(player, design.id);
    }

    // ---- features -------------------------------------------------------------------------------

    [Fact]
    public void AssembleUnit_StatsAndPowerBudgetComeFromItsParts()
    {
        CustomUnit unit = BuildCustomUnit();

        Assert.False(unit.isError);
        Assert.Equal("TestShip", unit.unitName);
        // Hull, module and armour: the three parts the design names.
        Assert.Equal(3, unit.allParts.Length);
        Assert.Same(unit.rootPart, unit.rootSlot.partPlugin);
        Assert.NotNull(unit.armorLeft);
        Assert.Null(unit.armorRight);
        Assert.Equal(DefenceType.Heavy, unit.defenceType);
        // hull base 1000 + level-up 100 for level 2, plus the module's 200
        Assert.Equal(1300, unit.hp);
        Assert.Equal(1300, unit.curHp);
        Assert.Equal(50, unit.defence);
        // the hull supplies 100, the module and the armour use 30 + 20: half is left
        Assert.Equal(100, unit.powerSupply);
        Assert.Equal(50, unit.curPowerUsed);
        Assert.Equal(50, unit.leftPower);
        // 300 is the left armour's armour hp, summed into the unit's attributes.
        Assert.Equal(300, unit.summaryAttr[(int)AttrKey.ArmorHp]);

        // taking the module out gives its power back and drops its hull bonus
        Part moduleOnUnit = Array.Find(unit.allParts, p => p.partSub == PartSub.ModuleNormal);
        // The order matters. PlugOut removes the part, SaveSlots writes the remaining slots back
        // to the design, which leaves one slot and sets dirtySlots, and Recalc recomputes the
        // stats. That gives 1000 + 100 hp and 20 power used by the armour alone.
        moduleOnUnit.PlugOut();
        unit.SaveSlots();
        unit.Recalc();
        Assert.Equal(1100, unit.hp);
        Assert.Equal(20, unit.curPowerUsed);
        Assert.Single(unit.dataCustomUnit.slots);
        Assert.True(unit.dataCustomUnit.dirtySlots);

        // a shield generator fitted gives the unit its shield, full once a frame of the battle has run
        var shieldGen = new DataPart { name = "TestShieldGen", level = 1, quality = 1 };
        unit.player.parts.AddInList(shieldGen);
        // Plugs the generator straight into the empty shield slot found by name under the root
        // part. Recalc is then needed before the summed shield value shows 300.
        Part.CreatePart(shieldGen.id, null, unit.rootPart.transform.Find("SlotShieldGen").GetComponent<Slot>(), unit);
        unit.Recalc();
        Assert.Equal(300, unit.summaryAttr[(int)AttrKey.Shield]);
        UnityPlayerLoop.RunFrame();
        Assert.Equal(300, unit.shield.curHp);
    }

    [Fact]
    public void AttackOn_AssembleUnit_ArmourOnTheHitSideTakesTheHitFirst()
    {
        // -1 so that no block roll stops the hit and the pierce path below is what gets measured.
        LoadBattleCalc(-1);
        CustomUnit unit = BuildCustomUnit();
        unit.ResetPosition(Vector3.zero);
        unit.Valid();
        Armor armor = unit.armorLeft;
        // Starts the armour full, so the wear asserted below is measured from 300.
        armor.curArmorHp = armor.armorHp;

        var info = new AttackInfo { attack = 100, damageType = DamageType.Kinetic };
        var pick = new TargetPick();
        // A pick from (-100, 0) comes at the unit from its left, which is the side that carries
        // the armour.
        Assert.True(pick.From(unit, new Vector2(-100, 0), false, 1f));
        // from the left: the left armour (40) is below the hit (100), so it is pierced; it wears
        // by 100 x 100/(100+40) = 71 and lets 30% of that through, 21, which the hull's defence
        // (50) cuts to 14
        info.AttackOn(pick, new Vector3(-100, 0, 0), null, null, 0);

        // 100 x 100 / 140 = 71.4, kept as 71.
        Assert.Equal(300 - 71, armor.curArmorHp);
        Assert.Equal(1300 - 14, unit.curHp);
    }

    [Fact]
    public void SimpleUnit_TheSizeOfItsEffectsComesFromItsOwnDefenceType()
    {
        // Uses the shipped definitions, not test XML, so the result follows whatever the
        // repository's Human_Base and faction 1 files define.
        string shipped = Path.Combine(GameServerFixture.repoRoot, "001_WelveNo/Assets/Bundle/data");
        Write("Data/Info/Faction/1.xml", File.ReadAllText(Path.Combine(shipped, "info/faction.abb/1.xml")));
        Write("Data/Define/SimpleUnit/Human_Base.xml", File.ReadAllText(Path.Combine(shipped, "define/simpleunit.abb/Human_Base.xml")));
        Assert.True(InfoFaction.Init());
        Common.factions = InfoFaction.factions;
        Assert.True(SimpleUnitDefine.Init());

        // a base is a building: its hull damage and shield effects are large ones
        SimpleUnit unit = UnitManager.CreateSimpleUnitNoReg(new PlayerData { faction = 1, playerId = 1 }, "Human_Base", 1, 0);
        Assert.Equal(UnitSize.Large, unit.unitSize);
    }

    // ---- rules ----------------------------------------------------------------------------------

    [Fact]
    public void DamageOnUnit_DefenceResistanceAntiAndRealDamage()
    {
        LoadBattleCalc(-1);
        var unit = AddUnit<EmptyUnit>(1);
        unit.defence = 100;
        unit.defenceType = DefenceType.Heavy;
        // Index 0 is the kinetic entry, matching the hit's damage type.
        unit.resistanceList.resistanceList[0] = 20;     // kinetic
        var info = new AttackInfo { attack = 100, damageType = DamageType.Kinetic };
        info.antiList[(int)DefenceType.Heavy] = 50;
        var pick = new TargetPick();

        // 201 x (100+50)% anti x (100-20)% resistance x 100/(100+100) defence = 120.6, cut to 120
        Assert.Equal(120, AttackCalc.DamageOnUnit(unit, null, pick, Vector3.zero, info, false, 201, 100, null));

        // With full penetration the defence factor drops out: 201 x 150% x 80% = 241.2, kept as
        // 241.
        info.defencePenetration = 100;
        Assert.Equal(241, AttackCalc.DamageOnUnit(unit, null, pick, Vector3.zero, info, false, 201, 100, null));

        // Real damage skips anti, resistance and defence alike, so the raw 201 comes back
        // unchanged.
        info.damageType = DamageType.Real;
        Assert.Equal(201, AttackCalc.DamageOnUnit(unit, null, pick, Vector3.zero, info, false, 201, 100, null));

        // an immunity with enough resistance takes nothing
        info.damageType = DamageType.Kinetic;
        // 50 is above the ImmuneCondition of 40 set in LoadBattleCalc. Together with the immune
        // flag, that makes the hit do nothing, even with penetration still at 100.
        unit.resistanceList.resistanceList[0] = 50;
        unit.resistanceList.immuneList[0] = true;
        Assert.Equal(0, AttackCalc.DamageOnUnit(unit, null, pick, Vector3.zero, info, false, 201, 100, null));
    }

    [Fact]
    public void GetAttackDamage_CritAddsItsPercent()
    {
        // A crit chance of 100 makes every roll a crit, which adds 50% of 100.
        var info = new AttackInfo { attack = 100, critProb = 100, critAttackAddPercent = 50 };
        bool crit;
        Assert.Equal(150, info.GetAttackDamage(new TargetPick(), out crit));
        Assert.True(crit);

        // At 0 no roll crits, and the attack passes through unchanged.
        info.critProb = 0;
        Assert.Equal(100, info.GetAttackDamage(new TargetPick(), out crit));
        Assert.False(crit);
    }

    [Fact]
    public void DamageOnShield_DefenceReducesAndAbsorptionHeals()
    {
        LoadBattleCalc(85);
        var unit = AddUnit<EmptyUnit>(1);
        var shield = new GameObject("Shield").AddComponent<Shield>();
        shield.defence = 100;
        var info = new AttackInfo { attack = 100, damageType = DamageType.Energy };
        var pick = new TargetPick();

        // A raw 200 against an attack of 100 and a shield defence of 100 gives 200 x 100 / (100 +
        // 100) = 100.
        Assert.Equal(100, AttackCalc.DamageOnShield(unit, shield, null, pick, Vector3.zero, info, false, 200, 100, null));

        // absorbing: the shield gains defence/(attack+defence) x rate x raw damage
        shield.resistanceList.absorptivityList[1] = 10;
        // A negative result is damage turned around: the shield is given 25 back rather than
        // losing hp.
        Assert.Equal(-25, AttackCalc.DamageOnShield(unit, shield, null, pick, Vector3.zero, info, false, 200, 100, null));
    }

    /// <summary>
    /// The armour starts at full armour hp.
    /// </summary>
    Armor AddArmor(int armorValue, int armorHp)
    {
        var armor = new GameObject("Armor").AddComponent<Armor>();
        armor.armor = armorValue;
        armor.armorHp = armor.curArmorHp = armorHp;
        return armor;
    }

    [Fact]
    public void DamageOnArmor_BlockRollStopsAHitWeakerThanTheArmour()
    {
        // 1000 forces the block roll, so a hit weaker than the armour is stopped.
        LoadBattleCalc(1000);
        var unit = AddUnit<EmptyUnit>(1);
        Armor armor = AddArmor(200, 500);
        var weak = new AttackInfo { attack = 100, damageType = DamageType.Kinetic };
        // Starts at -1, so the 0 asserted below shows the method wrote toArmor itself.
        int toArmor = -1;

        Assert.Equal(0, AttackCalc.DamageOnArmor(unit, armor, null, new TargetPick(), Vector3.zero, weak, false, 100, 100, ref toArmor, null));
        Assert.Equal(0, toArmor);
    }

    [Fact]
    public void DamageOnArmor_UnblockedWeakHitWearsArmour_StrongHitPiercesToHull()
    {
        LoadBattleCalc(-1);
        var unit = AddUnit<EmptyUnit>(1);
        unit.hp = 1000;
        Armor armor = AddArmor(200, 500);
        var pick = new TargetPick();
        int toArmor = 0;

        // nothing reaches the hull, the armour wears by 100 x 100/(100+200)
        var weak = new AttackInfo { attack = 100, damageType = DamageType.Kinetic };
        Assert.Equal(0, AttackCalc.DamageOnArmor(unit, armor, null, pick, Vector3.zero, weak, false, 100, 100, ref toArmor, null));
        // 100 x 100 / 300 = 33.3, kept as 33.
        Assert.Equal(33, toArmor);

        // a hit above the armour wears it by 400 x 400/(400+200) and passes a quarter of that to the hull
        var strong = new AttackInfo { attack = 400, damageType = DamageType.Kinetic };
        int toHull = AttackCalc.DamageOnArmor(unit, armor, null, pick, Vector3.zero, strong, false, 400, 400, ref toArmor, null);
        // 400 x 400 / 600 = 266.7, kept as 266. A quarter of that is 66.5, kept as 66.
        Assert.Equal(266, toArmor);
        Assert.Equal(66, toHull);

        // an armour immune to the hit's type, with enough resistance, is not worn at all
        armor.resistanceList.resistanceList[0] = 50;     // kinetic
        armor.resistanceList.immuneList[0] = true;
        Assert.Equal(0, AttackCalc.DamageOnArmor(unit, armor, null, pick, Vector3.zero, strong, false, 400, 400, ref toArmor, null));
        Assert.Equal(0, toArmor);
    }

    [Fact]
    public void DamageOnArmor_ShippedConfig_AHitThroughTheArmourPassesLessToTheHullThanTheHit()
    {
        // The shipped tuning values are not known to the test, so only the bound in the comment
        // below is checked, not an exact number.
        Write("Data/Config/BattleCalc.xml", File.ReadAllText(Path.Combine(GameServerFixture.repoRoot, "001_WelveNo/Assets/Bundle/data/config.abb/BattleCalc.xml")));
        Assert.True(ConfigBattleCalc.Init());
        var unit = AddUnit<EmptyUnit>(1);
        unit.hp = 1000;
        int toArmor = 0;
        // the armour of Human_Armor1 pierced by a hit of 100: on a bare hull all 100 would reach the hull
        var hit = new AttackInfo { attack = 100, damageType = DamageType.Kinetic };
        // The armour's 40 / 300 match the test armour part. The range 0 to 99 is inclusive, so any
        // damage that reaches the hull must be strictly less than the hit of 100.
        Assert.InRange(AttackCalc.DamageOnArmor(unit, AddArmor(40, 300), null, new TargetPick(), Vector3.zero, hit, false, 100, 100, ref toArmor, null), 0, 99);
    }

    [Fact]
    public void HpRecovery_RateOneHealsAsFramesRun()
    {
        var unit = AddUnit<EmptyUnit>(1);
        unit.Init(unit.player, "Target");
        unit.hp = 100;
        unit.curHp = 50;
        unit.hpRps = 1;

        // one point a second: two points after a bit over two seconds
        Assert.True(UnityPlayerLoop.RunUntil(() => unit.curHp >= 52, 3f), "curHp=" + unit.curHp);
    }

    [Fact]
    public void Buff_AppliedToUnit_ExpiresAsFramesRun()
    {
        // speed 50 is read as a percent, and lifeTimeAfterArrive 1 is how long the buff lasts.
        Write("Data/Info/Skill/TestHaste.xml",
            "<Skill><Generic class=\"SkillPartGuardModule\" mode=\"Passive\"/><AttrBase speed=\"50\" lifeTimeAfterArrive=\"1\"/></Skill>");
        Assert.True(InfoSkill.Init());
        var unit = AddUnit<EmptyUnit>(1);
        unit.Init(unit.player, "Target");
        unit.engine.moveSpeed = 200;
        Skill skill = SkillFactory.Create(new SkillInfo("TestHaste", new VirtualPartProperty(1, 0), 0), unit, unit.GetComponent<Part>());

        Buff buff = Buff.CreateAndAdd(unit, skill, "SpeedUp");
        Assert.IsType<BuffSpeedUp>(buff);
        // 50% of the move speed of 200 gives 100.
        Assert.Equal(100, unit.engine.moveSpeedBuffAdd);

        // After fifteen frames the buff is still on, so it does not end on the first frames.
        UnityPlayerLoop.RunFrames(15);
        Assert.Equal(100, unit.engine.moveSpeedBuffAdd);
        // The bonus has to drop to 0 within 2 seconds, and the time check after it shows the drop
        // did not come before the 1-second life.
        Assert.True(UnityPlayerLoop.RunUntil(() => unit.engine.moveSpeedBuffAdd == 0, 2f));
        Assert.True(UnityEngine.Time.time >= 1f);
    }

    [Fact]
    public void AuraBuffs_RaiseDefenceAndSpeedByTheirPercent_OneUnderItsOwnNameStandsBesideItsType()
    {
        Write("Data/Info/Skill/TestAura.xml",
            "<Skill><Generic class=\"SkillPartGuardModule\" mode=\"Passive\"/><AttrBase defenceUpPercent=\"50\" attackUpPercent=\"20\" speedUpPercent=\"50\"/></Skill>");
        Assert.True(InfoSkill.Init());
        var unit = AddUnit<EmptyUnit>(1);
        unit.Init(unit.player, "Target");
        unit.defence = 200;
        Skill skill = SkillFactory.Create(new SkillInfo("TestAura", new VirtualPartProperty(1, 0), 0), unit, unit.GetComponent<Part>());

        Buff.CreateAndAdd(unit, skill, "AuraDefenceUp");
        // 50% of the defence of 200 gives 100.
        Assert.Equal(100, unit.defenceBuffAdd);
        Buff.CreateAndAdd(unit, skill, "AuraSuperAtDfUp");
        // AuraSuperAtDfUp adds a second 100, so it also works from the defence percent.
        Assert.Equal(200, unit.defenceBuffAdd);
        unit.engine.moveSpeed = 100;
        Buff.CreateAndAdd(unit, skill, "AuraSpeedUp");
        // 50% of a move speed of 100 gives 50.
        Assert.Equal(50, unit.engine.moveSpeedBuffAdd);

        // Named "Guard", the second AuraDefenceUp does not replace the first: the list can find it
        // by that name, and defence rises to 300.
        Buff guard = Buff.CreateAndAdd(unit, skill, "AuraDefenceUp", "Guard");
        Assert.Same(guard, unit.buffList.Get("Guard"));
        Assert.Equal(300, unit.defenceBuffAdd);
        // Cancelling the named buff removes only its 100, and the unnamed aura stays on.
        unit.buffList.CancelBuff(guard);
        Assert.Equal(200, unit.defenceBuffAdd);
        // given back to the pool, it is the one handed out again under its name
        new BuffManager().Free(guard);
        // The pool hands back the same instance for the same type and name after Free.
        Assert.Same(guard, BuffManager.Get("AuraDefenceUp", "Guard"));
    }

    [Fact]
    public void BuffEventDamageDPC_ASmallUnitLosesHpEveryTenthOfASecond()
    {
        var unit = AddUnit<EmptyUnit>(1);
        unit.Init(unit.player, "Target");
        // Hp and current hp both start at 300, so the loss can be read directly from curHp.
        unit.hp = unit.curHp = 300;

        // the damage over time of the Omega event (SkillEventOmega): 3% of the hull a second, in ticks of a tenth
        Buff.CreateAndAdd<BuffEventDamageDPC>(unit, null, "EventOmega");
        Assert.True(UnityPlayerLoop.RunUntil(() => UnityEngine.Time.time >= 1f, 2f));
        // The range allows a loss of 5 to 20 after about a second, which leaves room for tick
        // timing on either side of the expected 9.
        Assert.InRange(unit.curHp, 280, 295);
    }
}
