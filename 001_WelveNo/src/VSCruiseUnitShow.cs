/*
 * Plays a looping showcase of the player's cruise fleet: custom units fly up the middle lane while
 * waves of ordinary units stream up the left and right sides. A string-keyed state machine,
 * stepped each frame in Update, moves the middle units through Move2, Idle and Move1 and sets the
 * background scroll speed. Two coroutines spawn side waves one unit per frame. Each waits for
 * Update to free the previous wave once it passes the end line before spawning the next. Init
 * rebuilds all of this only when the fleet's unit lists differ from the recorded ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VSCruiseUnitShow : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, cleared in OnDestroy and used by QuitClear.
    /// </summary>
    public static VSCruiseUnitShow instance;
    public Transform nodeStartMiddle;

    public Transform nodeStartLeft;
    public Transform nodeStartRight;
    public Transform nodeEnd;
    public Transform nodeStopMiddle;
    public Transform nodeUnits;
    private int _fleetId;

    /// <summary>
    /// The middle lane holds custom units, which Clear destroys; the side lists hold simple units,
    /// which are handed back through Free.
    /// </summary>
    private List<Unit> middleList = new List<Unit>();
    private List<Unit> leftList = new List<Unit>();
    private List<Unit> rightList = new List<Unit>();

    /// <summary>
    /// Slot indexes into fleet.units for the current left and right wave. Starting at -1 makes the
    /// first advance land on slot 0, and the slot choice keeps the two streams from picking the
    /// same slot at once.
    /// </summary>
    private int leftUnitIndex = -1;
    private int rightUnitIndex = -1;
    public float arraySize = 500;

    /// <summary>
    /// Unit lists that NeedBuild compares against the fleet to decide whether a rebuild is needed.
    /// </summary>
    private List<string> curUnits = new List<string>();
    private List<int> curCustomUnits = new List<int>();
    CibaRepeatExecutor _re = new CibaRepeatExecutor(false);
    CibaStateMachine<string, string> _sm = new CibaStateMachine<string, string>();

    static float unitScale = 1;
    static float unitMiddleScale = 1.3f;
    static float unitSpeedFactor = 1.0f;
    /// <summary>
    /// Side units are sent this far beyond nodeEnd, and Update frees them 50 short of that.
    /// </summary>
    static float leftRightEndOffset = 300;
    private void Awake()
    {
        instance = this;


        // Idle: each middle unit's speed bonus eases toward minus a quarter of its base speed,
        // changing by at most f*50 per update, so the units slow down. Once any middle unit is
        // more than 1600 above nodeStopMiddle, the show restarts with Move1. Example: a base speed
        // of 200 gives a target bonus of -50.
        _sm.AddState("Idle", (f) =>
        {
            for (int i = 0; i < middleList.Count; i++)
            {
                var speed = - (int)(middleList[i].engine.moveSpeed * 0.25f);
                middleList[i].engine.moveSpeedBuffAdd = (int)Mathf.MoveTowards(middleList[i].engine.moveSpeedBuffAdd, speed, f * 50);
                var pos = middleList[i].transform.position;
                if (pos.y > nodeStopMiddle.position.y + 1600)
                {
                    return "Move1";
                }
            }

            VSCruiseBackgroundMove.speed = 30;
            return "Idle";
        }, null, ()=> 
        {
            // The last callback given to Idle stops the flame effect of each middle unit.
            for (int i = 0; i < middleList.Count; i++)
            {
                middleList[i].mainFrame.flameCtrl.Stop();
            }
        });

        // Move1: middle units get a bonus of 1.5 times their base speed and the background scrolls
        // at 60. A unit within 50 of nodeEnd is put back at nodeStartMiddle and the state switches
        // to Move2, so the fleet reappears from the start.
        _sm.AddState("Move1", (f) =>
        {
            for (int i = 0; i < middleList.Count; i++)
            {
                middleList[i].engine.moveSpeedBuffAdd = (int)((1.5f) * middleList[i].engine.moveSpeed);
                var pos = middleList[i].transform.position;
                if (pos.y > nodeEnd.position.y - 50)
                {
                    middleList[i].ResetPosition(nodeStartMiddle.position.Z0());
                    return "Move2";
                }
            }
            VSCruiseBackgroundMove.speed = 60;
            // Gives the repeat executor a 4-second interval whose action stops the middle units'
            // flames; Move1 and Move2 both touch the executor in their second callback.
            _re.Update(4f,()=>
            {
                for (int i = 0; i < middleList.Count; i++)
                {
                    middleList[i].mainFrame.flameCtrl.Stop();
                }
            });
            return "Move1";
        }, ()=> 
        {
            _re.Touch();
        }, null);

        // Move2 keeps the boost until any middle unit passes nodeStopMiddle, then hands over to
        // Idle. Init resets into this state, so a new fleet flies in from the start and stops at
        // that line.
        _sm.AddState("Move2", (f) =>
        {
            for (int i = 0; i < middleList.Count; i++)
            {
                middleList[i].engine.moveSpeedBuffAdd = (int)((1.5f) * middleList[i].engine.moveSpeed);
                var pos = middleList[i].transform.position;
                if (pos.y > nodeStopMiddle.position.y)
                {
                    return "Idle";
                }
            }
            VSCruiseBackgroundMove.speed = 60;
            return "Move2";
        }, () =>
        {
            _re.Touch();
        }, null);
    }

    private void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Destroys the whole unit node at once, along with every spawned unit under it.
    /// </summary>
    public static void QuitClear()
    {
        if (instance != null)
        {
            Object.DestroyImmediate(instance.nodeUnits.gameObject);
        }
    }

    /// <summary>
    /// Returns true when the fleet's custom unit ids or unit names differ from the recorded lists
    /// in count or at any index; equal lists keep the running show.
    /// </summary>
    bool NeedBuild(int fleetId)
    {
        var fleet = WorldData.player.cruiseFleets.Get(fleetId);
        if (fleet.customUnits.Count != curCustomUnits.Count)
            return true;
        if (fleet.units.Count != curUnits.Count)
            return true;
        for (int i = 0; i < fleet.customUnits.Count; i++)
        {
            if (fleet.customUnits[i] != curCustomUnits[i])
                return true;
        }
        for (int i = 0; i < fleet.units.Count; i++)
        {
            if (fleet.units[i] != curUnits[i])
                return true;
        }

        return false;
    }
    public void Init(int fleetId)
    {
        _fleetId = fleetId;
        if (!NeedBuild(fleetId))
            return;

        // Clears old units and stops the old wave coroutines before starting new ones, so no
        // earlier builder keeps spawning into the lists. The left stream begins after 0.2 seconds
        // and the right after 2, so the side waves are staggered.
        Clear();
        StopAllCoroutines();
        StartCoroutine(BuildLeftUnit(WorldData.player, fleetId));
        StartCoroutine(BuildRightUnit(WorldData.player, fleetId));
        BuildMiddleUnit(WorldData.player, fleetId);

        _sm.Reset("Move2");
    }

    public void OnEnable()
    {
        // Turns the shared unit update flag on while this show is enabled; OnDisable turns it off
        // again.
        Common.enableUnitUpdate = true;

    }

    private void OnDisable()
    {
        Common.enableUnitUpdate = false;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        _sm.Update(Time.deltaTime);

        // Walks backward so RemoveAt does not skip the next element. A side unit is freed once it
        // is more than 250 above nodeEnd (offset 300 minus 50), just short of its target at 300.
        for (int i = leftList.Count - 1; i >= 0; i--)
        {
            var pos = leftList[i].transform.position;
            if (pos.y > nodeEnd.position.y + leftRightEndOffset - 50)
            {
                leftList[i].Free();
                leftList.RemoveAt(i);
            }
        }

        for (int i = rightList.Count - 1; i >= 0; i--)
        {
            var pos = rightList[i].transform.position;
            if (pos.y > nodeEnd.position.y + leftRightEndOffset - 50)
            {
                rightList[i].Free();
                rightList.RemoveAt(i);
            }
        }
    }

    void Clear()
    {
        // Middle units are destroyed as game objects, while side units go back through Free.
        for (int i = 0; i < middleList.Count; i++)
        {
            GameObject.Destroy(middleList[i].gameObject);
        }

        middleList.Clear();
        for (int i = 0; i < leftList.Count; i++)
        {
            leftList[i].Free();
        }
        leftList.Clear();

        for (int i = 0; i < rightList.Count; i++)
        {
            rightList[i].Free();
        }
        rightList.Clear();
    }

    void BuildMiddleUnit(PlayerData player, int fleetId)
    {
        var fleet = player.cruiseFleets.Get(fleetId);
        if (fleet == null)
            return;

        for (int i = 0; i < fleet.customUnits.Count; i++)
        {
            // Non-positive custom ids mark empty slots and are skipped.
            if (fleet.customUnits[i] <= 0)
                continue;

            var unit = UnitManager.CreateCustomUnitNoReg(WorldData.player, fleet.customUnits[i]);
            unit.transform.SetParent(nodeUnits);
            // Middle units are drawn 1.3 times larger than side units, and z scale is forced to 1.
            unit.transform.localScale = new Vector3(unit.transform.localScale.x * unitMiddleScale, unit.transform.localScale.y * unitMiddleScale, 1);
            unit.ResetPosition(nodeStartMiddle.position.Z0());
            // Heads straight up to nodeEnd's height, keeping its x. The starting bonus equals the
            // base speed until a state update overwrites it.
            unit.MoveTo(new Vector3(unit.transform.position.x, nodeEnd.position.y, 1));
            unit.engine.moveSpeedBuffAdd = unit.engine.moveSpeed;
            middleList.Add(unit);
        }
    }

    int GetCount(string unitName) 
    {
        // Picks 8 to 14 units (the int Random.Range excludes its maximum), capped by
        // VSUtils.GetArrayCount for the unit. Example: a roll of 12 with a cap of 10 gives 10.
        return Mathf.Min(Random.Range(8, 15), VSUtils.GetArrayCount(unitName, 20));
    }
    IEnumerator BuildLeftUnit(PlayerData player, int fleetId)
    {
        var fleet = player.cruiseFleets.Get(fleetId);
        if (fleet == null)
            yield break;

        yield return new WaitForSecondsRealtime(0.2f);

        while(true)
        {
            // The next wave waits until Update has freed every unit of the previous one.
            yield return new WaitWhile(() => { return leftList.Count > 0; });

            int counter = 0;
            while (true)
            {
                // Advances cyclically through fleet.units, skipping empty names and the slot the
                // right stream holds. Example: units ["a","","b"], right on 0 and left on -1: slot
                // 0 is the right's, slot 1 is empty, so slot 2 picks "b". After more than Count+2
                // failed tries the coroutine ends and the left side stays empty.
                leftUnitIndex = (leftUnitIndex + 1) % fleet.units.Count;
                if (leftUnitIndex != rightUnitIndex && !string.IsNullOrEmpty(fleet.units[leftUnitIndex]))
                    break;
                counter++;
                if (counter > fleet.units.Count + 2)
                {
                    yield break;
                }
            }
            var count = GetCount(fleet.units[leftUnitIndex]);
            // Formation offsets for count units; each unit adds its offset plus a random jitter of
            // about 30 sideways and 75 vertically.
            var arrayPos = VSCruisePlayerBuilding.CreateArrayPosition(true, count, arraySize);
            for (int i = 0; i < count; i++)
            {
                try
                {
                    var unit = UnitManager.CreateSimpleUnit(WorldData.player, fleet.units[leftUnitIndex], 1, 0);
                    unit.transform.SetParent(nodeUnits);
                    unit.transform.localScale = new Vector3(unit.transform.localScale.x * unitScale, unit.transform.localScale.y * unitScale, 1);
                    unit.ResetPosition((nodeStartLeft.position + arrayPos[i] +
                        new Vector3(Random.Range(-30, 30), Random.Range(-75, 75), 0)).Z0());
                    // Units are parked with MoveTo(Vector3.zero) while the wave spawns one per
                    // frame. A failed creation is logged and the wave continues with the remaining
                    // units.
                    unit.MoveTo(Vector3.zero);
                    unit.engine.moveSpeed = (int)(unit.engine.moveSpeed * unitSpeedFactor);
                    leftList.Add(unit);
                }
                catch (System.Exception ex)
                {
                    CibaLog.Error("VSCruiseUnitShow.CreateUnit error:  simpleName=" + fleet.units[leftUnitIndex] + ":" + ex.Message);

                }
                yield return null;
            }

            // Once the whole wave exists, every left unit is sent up to 300 beyond nodeEnd,
            // keeping its x, so the wave leaves together.
            for (int i = 0; i < leftList.Count; i++)
            {
                leftList[i].MoveTo(new Vector3(leftList[i].transform.position.x, nodeEnd.position.y + leftRightEndOffset, 1));
            }
        }
        
    }

    /// <summary>
    /// Mirrors BuildLeftUnit for the right side with a 2-second start delay, and its slot choice
    /// avoids the left stream's current slot in the same way.
    /// </summary>
    IEnumerator BuildRightUnit(PlayerData player, int fleetId)
    {
        var fleet = player.cruiseFleets.Get(fleetId);
        if (fleet == null)
            yield break;

        yield return new WaitForSecondsRealtime(2f);

        while(true)
        {
            yield return new WaitWhile(() => { return rightList.Count > 0; });

            int counter = 0;
            while (true)
            {
                rightUnitIndex = (rightUnitIndex + 1) % fleet.units.Count;
                if (leftUnitIndex != rightUnitIndex && !string.IsNullOrEmpty(fleet.units[rightUnitIndex]))
                    break;
                counter++;
                if (counter > fleet.units.Count + 2)
                {
                    yield break;
                }
            }

            var count = GetCount(fleet.units[rightUnitIndex]);
            var arrayPos = VSCruisePlayerBuilding.CreateArrayPosition(true, count, arraySize);
            for (int i = 0; i < count; i++)
            {
                try
                {
                    var unit = UnitManager.CreateSimpleUnit(WorldData.player, fleet.units[rightUnitIndex], 1, 0);
                    unit.transform.SetParent(nodeUnits);
                    unit.transform.localScale = new Vector3(unit.transform.localScale.x * unitScale, unit.transform.localScale.y * unitScale, 1);
                    unit.ResetPosition(
                        (nodeStartRight.position + arrayPos[i] + new Vector3(Random.Range(-30, 30), Random.Range(-75, 75), 0)).Z0());
                    unit.MoveTo(Vector3.zero);
                    unit.engine.moveSpeed = (int)(unit.engine.moveSpeed * unitSpeedFactor);
                    rightList.Add(unit);
                }
                catch (System.Exception ex)
                {
                    CibaLog.Error("VSCruiseUnitShow.CreateUnit error:  simpleName=" + fleet.units[rightUnitIndex] + ":" + ex.Message);

                }
                yield return null;
            }

            // Releases the right wave together once it is fully spawned.
            for (int i = 0; i < rightList.Count; i++)
            {
                rightList[i].MoveTo(new Vector3(rightList[i].transform.position.x, nodeEnd.position.y + leftRightEndOffset, 1));
            }

        }
    }
}
