/*
 * Current game choices. Difficulty, mode and mission are CibaPerf values, while hard mode and
 * mission selection are written straight to PlayerPrefs. A few plain statics last only for the
 * running session.
 */
using UnityEngine;


class VSSetting
{ 
    public static CibaPerfInt diffcult = new CibaPerfInt("VSSetting_diffcult");
    public static CibaPerfEnum<VSGameMode> gameMode = new CibaPerfEnum<VSGameMode>("VSSetting_gameMode");
    public static CibaPerfInt missionId = new CibaPerfInt("VSSetting_missionId");

    public static CibaPerfInt diffcultShown = new CibaPerfInt("VSSetting_diffcultShown");

    public static bool missionPrepareViewOnly = false;

    public static bool loadingDirectToMainMenu = true;

    public static bool tutorialBattle = false;

    private static bool _isHard = false;
    /// <summary>
    /// The setter writes PlayerPrefs immediately; IsHard and SetHardMode read and set this same
    /// field.
    /// </summary>
    public static bool isHard
    {
        get { return _isHard; }
        set {
            _isHard = value;
            PlayerPrefs.SetInt("VSSetting_isHard", _isHard ? 1 : 0);
        }
    }

    private static int _missionSelect = 0;
    public static int missionSelect
    {
        get { return _missionSelect; }
        set
        {
            _missionSelect = value;
            PlayerPrefs.SetInt("VSSetting_missionSelect", _missionSelect);
        }
    }

    public static string tutorialRewardM1
    {
        get
        {
            string value = string.Empty;
            value = PlayerPrefs.GetString("VSSetting_tutorialRewardM1", value);
            return value;
        }

        set
        {
            PlayerPrefs.SetString("VSSetting_tutorialRewardM1", value);
        }
    }

    public static bool IsHard()
    {
        return _isHard;
    }

    //设置是否是硬核模式
    public static void SetHardMode(bool isHardMode)
    {
        isHard = isHardMode;
    }

    public static void Load()
    {
        // Assigns the backing fields directly, so loading does not write the values back. Before
        // Load runs, missionSelect is 0; after it, a missing key gives 1.
        _isHard = PlayerPrefs.GetInt("VSSetting_isHard", 0) == 1;
        _missionSelect = PlayerPrefs.GetInt("VSSetting_missionSelect", 1);

        diffcult.Load(0);
        gameMode.Load(VSGameMode.Mission);
        missionId.Load(1);
    }
}
