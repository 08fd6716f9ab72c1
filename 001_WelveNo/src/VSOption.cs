/*
 * Player display and sound options, each a CibaPerfBool stored under its own distinct key. Load
 * must run before the options are read. VSAudioPlayer reads soundEnable as a plain bool on every
 * playback call and changes it only through EnableSound.
 */
using UnityEngine;


class VSOption
{
    public static CibaPerfBool battleShowHpBar = new CibaPerfBool("VSOption_battleShowHpBar");
    public static CibaPerfBool battleShowPopText = new CibaPerfBool("VSOption_battleShowPopText");
	public static CibaPerfBool battleShowPopStateText = new CibaPerfBool("VSOption_battleShowPopStateText");

	public static CibaPerfBool skipChestAnim = new CibaPerfBool("VSOption_skipChestAnim");
	public static CibaPerfBool soundEnable = new CibaPerfBool("VSOption_soundEnable");
	public static CibaPerfBool highQualityFx = new CibaPerfBool("VSOption_highQualityFx");
    public static CibaPerfBool fleetShowLevelOrBlueprint = new CibaPerfBool("VSOption_fleetShowLevelOrBlueprint");
    public static CibaPerfBool customUnitStatPointAdd10 = new CibaPerfBool("VSOption_customUnitStatPointAdd10");

    public static void Load()
    {
        battleShowHpBar.Load(true);
        battleShowPopText.Load(false);
        battleShowPopStateText.Load(true);
		skipChestAnim.Load(false);
		soundEnable.Load(true);
		highQualityFx.Load(true);
        fleetShowLevelOrBlueprint.Load(true);
        customUnitStatPointAdd10.Load(false);
    }
}
