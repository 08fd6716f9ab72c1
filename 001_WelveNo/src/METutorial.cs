/*
 * Runs a scripted battle tutorial as a mission event. OnStart starts a coroutine that keeps
 * sending small groups of side-1 fighters and caches four hint objects. OnUpdate then moves an
 * integer state from 0 to 16. Each goal step shows a hint and a quest line and waits for a counter
 * to reach its goal. A timed step then keeps the completion text up, and a one-shot step spawns a
 * larger wave and opens the next dialog. The public callbacks only raise the counters OnUpdate
 * reads, except VSItemDrop, which also moves the state from 8 or 9 to 10.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
class METutorial : MissionEvent
{
    VSPlayerUnitInfo info1 = new VSPlayerUnitInfo();
    VSPlayerUnitInfo info2 = new VSPlayerUnitInfo();

    bool genInAll = false;
    int genChl = -1;
    int count1 = 0;
    int count2 = 0;
    protected float interval = 30;
    protected float delay = 10;
    int maxWave = 0;
    int curWave = 0;
    bool showMsg = true;

    /// <summary>
    /// Progress counters fed by the callbacks below. They count from the start of the mission, not
    /// from the step that checks them, so a unit or cast made earlier already counts toward a later
    /// goal.
    /// </summary>
    int _unitBuildCount = 0;
    int _unit1BuildCount = 0;
    int _unit2BuildCount = 0;
    int _skillUseCount = 0;
    int _itemGetCount = 0;
    /// <summary>
    /// Current tutorial step, from 0 to 16. Each block in OnUpdate runs only while _state holds its
    /// value, and 16 matches no block, so OnUpdate then does nothing.
    /// </summary>
    int _state = 0;
    /// <summary>
    /// Seconds left in a timed step. It is set when a goal is met and reduced by Time.deltaTime, so
    /// a value of 5 ends on the first call where it reaches zero or below.
    /// </summary>
    float _timer = 0;

    /// <summary>
    /// Hint objects under PanelTutorial, found once in OnStart. OnUpdate shows each one while its
    /// goal is open and hides it in the step that follows.
    /// </summary>
    GameObject hitsUnitBuild = null;
    GameObject hitsUnit1Build = null;
    GameObject hitsUnit2Build = null;
    GameObject hitsSkillCast = null;

    /// <summary>
    /// Sorts each created unit into exactly one counter. A Custom class unit raises
    /// _unit2BuildCount. Any other unit is looked up by its GameObject name: it counts as a
    /// skill-cost build when buildSkillPoint exceeds buildPoint, otherwise as a normal build. For
    /// example, buildPoint 10 with buildSkillPoint 15 counts toward _unit1BuildCount, while equal
    /// costs count toward _unitBuildCount.
    /// </summary>
    public void VS2UnitCreated(Unit unit, int way)
    {
        if (unit.unitClass == UnitClass.Custom)
        {
            _unit2BuildCount++;
        }
        else
        {
            VSUnitConfig cfg = VSUnitConfigDefine.Get(unit.gameObject.name);
            if (cfg.buildSkillPoint > cfg.buildPoint)
            {
                _unit1BuildCount++;
            }
            else
            {
                _unitBuildCount++;
            }
        }
    }

    /// <summary>
    /// Counts every cast; state 6 advances once this reaches 1.
    /// </summary>
    public void VSBaseSkillCast(BaseSkill skill)
    {
        _skillUseCount++;
    }

    /// <summary>
    /// Acts only while the item step is open (state 8 or 9). It moves the Item marker to the drop
    /// point, opens the item dialog and jumps to 10. Drops in any other state are ignored here.
    /// </summary>
    public void VSItemDrop(Vector3 worldPosition)
    {
        if (_state == 8 || _state == 9)
        {
            GameObject uiCommunications = VS2BattleMain.instance.uiTutorial;
            Transform tTemplate = uiCommunications.transform.Find("Item");
            if (tTemplate != null)
            {
                // Projects the world position to screen pixels, then into the local space of the
                // marker's parent rect. The null camera argument is the form used for a
                // screen-space overlay canvas.
                Vector3 screenPos = Camera.main.GetComponent<Camera>().WorldToScreenPoint(worldPosition);
                Vector2 localPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(
                    tTemplate.parent.GetComponent<RectTransform>(), screenPos, null, out localPos);
                tTemplate.GetComponent<RectTransform>().localPosition = localPos;
            }

            ShowTutorial(VSDialogCondition.BattleTutorialItem);

            _state = 10;
        }
    }

    /// <summary>
    /// Counts every pickup whatever its type; state 10 waits for this to reach 1.
    /// </summary>
    public void VSItemGet(VSItemType type)
    {
        _itemGetCount++;
    }

    /// <summary>
    /// Needs a scene object named PanelTutorial with the four Hits_ children. Transform.Find
    /// returns null for a missing child, and reading .gameObject from it then throws. The mission
    /// and paramStr arguments are not read.
    /// </summary>
    public override void OnStart(VSMissionData.Mission mission, string paramStr)
    {
        VSBattle.monoInstance.StartCoroutine(GenWave());

        GameObject pTutorial = GameObject.Find("PanelTutorial");
        hitsUnitBuild = pTutorial.transform.Find("Hits_UnitBuild").gameObject;
        hitsUnit1Build = pTutorial.transform.Find("Hits_Unit1Build").gameObject;
        hitsUnit2Build = pTutorial.transform.Find("Hits_Unit2Build").gameObject;
        hitsSkillCast = pTutorial.transform.Find("Hits_Skill").gameObject;
    }

    /// <summary>
    /// Background pressure for the whole tutorial. After 6 seconds, each pass creates 1 or 2
    /// Alien_Fighter units for side 1, since int Random.Range excludes its upper bound. Each unit
    /// goes to a random lane from 0 to 2, and the pass then waits 3 to 6 seconds. The loop ends
    /// only when it sees VSBattle.isGameStop at the top of a pass.
    /// </summary>
    IEnumerator GenWave()
    {
        DataGenericUnit info1 = new DataGenericUnit()
        {
            name = "Alien_Fighter",
            level = 1,
            star = 0,
        };

        yield return new WaitForSeconds(6.0f);

        while (true)
        {
            if (VSBattle.isGameStop)
            {
                break;
            }

            int count = UnityEngine.Random.Range(1, 3);
            for (int i = 0; i < count; ++i)
            {
                VS2BattleMain.instance.CreateUnit(1, info1, UnityEngine.Random.Range(0, 3));
            }

            yield return new WaitForSeconds(UnityEngine.Random.Range(3.0f, 6.0f));
        }
    }

    /// <summary>
    /// Burst spawn in lane 1: after waiting delay seconds, it creates count fighters 0.25 s apart.
    /// For example, count 5 has four gaps, so the last unit appears about 1 s after the first.
    /// </summary>
    IEnumerator GenBigWave(int count, float delay = 0)
    {
        yield return new WaitForSeconds(delay);

        DataGenericUnit info1 = new DataGenericUnit()
        {
            name = "Alien_Fighter",
            level = 1,
            star = 0,
        };

        for (int i = 0; i < count; ++i)
        {
            VS2BattleMain.instance.CreateUnit(1, info1, 1);
            yield return new WaitForSeconds(0.25f);
        }
    }

    /// <summary>
    /// Each call runs at most one block of the else-if chain. The exception is state 12: it sets
    /// 13, and the separate if below then runs state 13 in the same call.
    /// </summary>
    public override void OnUpdate()
    {
        VS2BattleMain main = VS2BattleMain.instance;

        if (_state == 0)
        {
            if (hitsUnitBuild.gameObject.activeSelf == false)
            {
                hitsUnitBuild.gameObject.SetActive(true);
            }

            VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene(
                "TutorialQuest_Build", _unitBuildCount + "/5");
            // Refills point to 20 whenever it falls below, on every call during this step, and
            // holds skillPoint at 0. State 2 later grants 15 skill points for the next goal.
            if (main.player0Building.point < 20)
            {
                main.player0Building.point = 20;
            }
            main.player0Building.skillPoint = 0;

            // Five normal builds end the step, for example after the quest line has read 0/5
            // through 4/5.
            if (_unitBuildCount >= 5)
            {
                _state++;
                _timer = 5;
            }
        }
        else if (_state == 1)
        {
            if (hitsUnitBuild.gameObject.activeSelf == true)
            {
                hitsUnitBuild.gameObject.SetActive(false);
            }

            VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene(
                "TutorialQuest_Build", CibaLocalization.GetScene("TutorialQuest_Complete"));
            _timer -= Time.deltaTime;
            if (_timer <= 0)
            {
                _state++;
            }
        }
        else if (_state == 2)
        {
            // One-shot step: it advances at once, so the five-unit burst, the 15 skill points and
            // the dialog each happen a single time.
            VSBattle.monoInstance.StartCoroutine(GenBigWave(5));
            _state++;

            main.player0Building.skillPoint = 15;

            ShowTutorial(VSDialogCondition.BattleTutorialSkillUnit);
        }
        else if (_state == 3)
        {
            if (hitsUnit1Build.gameObject.activeSelf == false)
            {
                hitsUnit1Build.gameObject.SetActive(true);
            }

            VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene(
                "TutorialQuest_SkillBuild", _unit1BuildCount + "/1");

            // Any skill-cost unit built since the mission began satisfies this, so the step can
            // pass on its first call.
            if (_unit1BuildCount >= 1)
            {
                _state++;
                _timer = 10;
            }
        }
        else if (_state == 4)
        {
            if (hitsUnit1Build.gameObject.activeSelf == true)
            {
                hitsUnit1Build.gameObject.SetActive(false);
            }

            VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene(
                "TutorialQuest_SkillBuild", CibaLocalization.GetScene("TutorialQuest_Complete"));
            _timer -= Time.deltaTime;
            if (_timer <= 0)
            {
                _state++;
            }
        }
        else if (_state == 5)
        {
            ShowTutorial(VSDialogCondition.BattleTutorialSkill);

            // Two bursts of 4 in lane 1. The second starts 4 seconds after the first, and each
            // takes about 0.75 s.
            VSBattle.monoInstance.StartCoroutine(GenBigWave(4));
            VSBattle.monoInstance.StartCoroutine(GenBigWave(4, 4.0f));
            _state++;
        }
        else if (_state == 6)
        {
            if (hitsSkillCast.gameObject.activeSelf == false)
            {
                hitsSkillCast.gameObject.SetActive(true);
            }

            VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene(
                "TutorialQuest_Skill", _skillUseCount + "/1");
            if (_skillUseCount >= 1)
            {
                _state++;
                _timer = 10;
            }
        }
        else if (_state == 7)
        {
            if (hitsSkillCast.gameObject.activeSelf == true)
            {
                hitsSkillCast.gameObject.SetActive(false);
            }

            VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene(
                "TutorialQuest_Skill", CibaLocalization.GetScene("TutorialQuest_Complete"));
            _timer -= Time.deltaTime;
            if (_timer <= 0)
            {
                _state++;
            }
        }
        else if (_state == 8)
        {
            // Arms the item dropper with a specified money value of 100 and opens the item intro.
            // The state then waits in 9 until VSItemDrop reports the drop.
            VSItemDropper.start = true;
            VSItemDropper.dropNext = 0;
            VSItemDropper.typeSpecified = VSItemType.Money;
            VSItemDropper.valueSpecified = 100;

            ShowTutorial(VSDialogCondition.BattleTutorialItemStart);

            _state++;
        }
        else if (_state == 9)
        {
            // This step has no exit of its own; only VSItemDrop moves 9 to 10.
            VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene(
                "TutorialQuest_Item", _itemGetCount + "/1");
        }
        else if (_state == 10)
        {
            // State 10 already shows the completion text while it waits for the first pickup.
            VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene(
                "TutorialQuest_Item", CibaLocalization.GetScene("TutorialQuest_Complete"));

            if (_itemGetCount >= 1)
            {
                _state++;
                _timer = 5;
            }
        }
        else if (_state == 11)
        {
            VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene(
                "TutorialQuest_Item", CibaLocalization.GetScene("TutorialQuest_Complete"));
            _timer -= Time.deltaTime;
            if (_timer <= 0)
            {
                _state++;
            }
        }
        else if (_state == 12)
        {
            VSBattle.monoInstance.StartCoroutine(GenBigWave(4));
            VSBattle.monoInstance.StartCoroutine(GenBigWave(4, 4.0f));

            // Opens the same dialog condition as state 8.
            ShowTutorial(VSDialogCondition.BattleTutorialItemStart);
            _state++;
        }

        // This is a separate if rather than an else if, so this step also runs in the call where
        // state 12 sets 13.
        if (_state == 13)
        {
            if (hitsUnit2Build.gameObject.activeSelf == false)
            {
                hitsUnit2Build.gameObject.SetActive(true);
            }

            VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene(
                "TutorialQuest_CustomBuild", _unit2BuildCount + "/1");

            // Custom units counted since the mission start also satisfy this goal.
            if (_unit2BuildCount >= 1)
            {
                _state++;
                _timer = 15;
            }
        }
        else if (_state == 14)
        {
            if (hitsUnit2Build.gameObject.activeSelf == true)
            {
                hitsUnit2Build.gameObject.SetActive(false);
            }

            VS2BattleMain.instance.uiPlay.textQuestInfo.text += CibaLocalization.FormatScene(
                "TutorialQuest_CustomBuild", CibaLocalization.GetScene("TutorialQuest_Complete"));
            _timer -= Time.deltaTime;
            if (_timer <= 0)
            {
                _state++;
                // Gives state 15 a further 1 s pause before the tutorial closes.
                _timer = 1;
            }
        }
        else if (_state == 15)
        {
            _timer -= Time.deltaTime;
            if (_timer <= 0)
            {
                // Moving to 16 first makes this block run once, since 16 matches no branch
                // afterwards.
                _state++;
                // Clears the tutorial flags and saves progress before any dialog opens. If no
                // BattleTutorialOver stage is found, no closing dialog appears and nothing here
                // loads the lobby.
                VSSetting.tutorialBattle = false;
                VSProgressSetting.instance.firstPlay = false;
                VSProgressSetting.Save();

                VSDialogStage dialog = VSDialog.Find(VSDialogCondition.BattleTutorialOver);
                if (dialog != null)
                {
                    // Only Confirm has a callback, and it loads the VSLobby scene.
                    var dic = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>
                    {
                        {ModalDialogExitCode.Confirm, delegate (CibaModalDialog m2)
                            {
                                ScreenLoading.Load("VSLobby");
                            }
                        },
                    };
                    GameObject dlgPrefab = CibaModalDialogManager.ShowOld("MessageBoxVSDialog", dic);
                    dlgPrefab.GetComponent<VSMsgBoxDialog>().Init(dialog, VS2BattleMain.instance.uiTutorial);
                }
            }
        }
    }

    /// <summary>
    /// Opens a MessageBoxVSDialog window for the stage matching condition and passes uiTutorial to
    /// its Init. Nothing is shown when VSDialog.Find returns null. Unlike the closing dialog, this
    /// one registers no exit callbacks.
    /// </summary>
    public void ShowTutorial(VSDialogCondition condition)
    {
        VS2BattleMain main = VS2BattleMain.instance;

        VSDialogStage dlgStage = VSDialog.Find(condition);
        if (dlgStage != null)
        {
            CibaModalDialog dlgPrefab = CibaModalDialogManager.ShowWindow("MessageBoxVSDialog");
            dlgPrefab.GetComponent<VSMsgBoxDialog>().Init(dlgStage, VS2BattleMain.instance.uiTutorial);
        }
    }
}
