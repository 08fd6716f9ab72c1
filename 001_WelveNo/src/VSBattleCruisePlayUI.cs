/*
 * In-battle cruise HUD. Once VSBattleCruiseMain reports initBattleOK, it shows a three-second
 * countdown and then the game timer as minutes:seconds. Init caches both fleet names from the
 * battle players, and SetFleetInfo joins them with counts from the caller, so Init must run before
 * SetFleetInfo. Awake registers this component as the static instance, and OnDestroy clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSBattleCruisePlayUI : MonoBehaviour {

    public static VSBattleCruisePlayUI instance;

    public Text textTime;

    public Text textStartTimer;
    private float startTimer = 0;

    public Text textFleetName1;
    public Text textFleetName2;

    protected string fleetName1;
    protected string fleetName2;

    public void Init()
    {
        fleetName1 = VSUtils.GetCruiseFleetName(VSBattle.player0.cruiseFleets.Get(VSSettingBattleCruise.player0FleetId), VSBattle.player0);
        fleetName2 = VSUtils.GetCruiseFleetName(VSBattle.player1.cruiseFleets.Get(VSSettingBattleCruise.player1FleetId), VSBattle.player1);
    }

	void Awake () {
        instance = this;
        textTime.text = string.Empty;
        textStartTimer.text = string.Empty;
	}

    void OnDestroy()
    {
        instance = null;
    }

    public void SetFleetInfo(int fleet1Count, int fleet2Count)
    {
        textFleetName1.text = fleetName1 + ": " + fleet1Count;
        textFleetName2.text = fleetName2 + ": " + fleet2Count;
    }

    // Update is called once per frame
    void Update()
    {
        if (!VSBattleCruiseMain.instance.initBattleOK)
            return;

        startTimer += Time.deltaTime;

        if (startTimer > 3)
        {
            // The activeSelf check means the countdown text is switched off only once, not on
            // every frame.
            if (textStartTimer.gameObject.activeSelf)
                textStartTimer.gameObject.SetActive(false);

            // The cast applies to gameTimer before the division, so 125.7 becomes 125, which gives
            // "2:05".
            textTime.text = ((int) VSBattle.gameTimer/ 60).ToString() + ":" + ((int) VSBattle.gameTimer % 60).ToString("00");
        }
        else
        {
            textTime.text = string.Empty;

            // Rounds the remaining time up: at 0.4 s it shows 3, and at 2.1 s it shows ceil(0.9) =
            // 1.
            int seconds = Mathf.CeilToInt(3 - startTimer);
            textStartTimer.text = seconds.ToString();

        }
	}
}
