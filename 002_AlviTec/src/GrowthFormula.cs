/// <summary>
/// 成长公式(见CibaGrowthFormulaCalc)
/// </summary>
public enum GrowthFormula
{
    Normal,
    LevelUp,
    LevelUpQuality,
    ExpRequire,
}
