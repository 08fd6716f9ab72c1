/*
 * Turns a saved cruise fleet into a battle-ready snapshot for one player, then spawns it.
 * CreateBuildling fills five slot arrays from the player's data. The CreateUnits coroutine places
 * each slot's units around a slot anchor, using offsets from CreateArrayPosition. In each slot a
 * custom unit comes first, then a prefab unit, then simple units.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VSCruisePlayerBuilding
{
	public int playerId;
	public int faction;

    /// <summary>
    /// These are parallel arrays indexed by slot 0–4. CreateUnits uses the first non-empty entry
    /// among customUnits, prefabUnits and simpleUnits, and counts holds how many to place.
    /// </summary>
    public DataGenericUnit[] simpleUnits = new DataGenericUnit[5];
    public int[] customUnits = new int[5];
    public DataGenericUnit[] prefabUnits = new DataGenericUnit[5];
    public int[] counts = new int[5];
	
	public int bossCount;

    /// <summary>
    /// The five slot anchors for player 0. Slot 0 is the centre, slots 1 and 4 sit one row distance
    /// either side along y, and slots 2 and 3 sit to the sides at half that y offset.
    /// fleetSlotPosition1 mirrors these across y.
    /// </summary>
    private static Vector3[] fleetSlotPosition0 = new Vector3[]
    {
	    new Vector3(0f, -VSConst.battleCruiseStartPosY, 0f),
        new Vector3(0f, -VSConst.battleCruiseStartPosY + VSConst.battleCruiseArrayDistanceY, 0f),
	    new Vector3(-VSConst.battleCruiseArrayDistanceX, -VSConst.battleCruiseStartPosY + VSConst.battleCruiseArrayDistanceY / 2, 0f),
        new Vector3(VSConst.battleCruiseArrayDistanceX, -VSConst.battleCruiseStartPosY + VSConst.battleCruiseArrayDistanceY / 2, 0f),
        new Vector3(0f, -VSConst.battleCruiseStartPosY - VSConst.battleCruiseArrayDistanceY, 0f),
    };

    private static Vector3[] fleetSlotPosition1 = new Vector3[]
    {
        new Vector3(0f, VSConst.battleCruiseStartPosY, 0f),
        new Vector3(0f, VSConst.battleCruiseStartPosY - VSConst.battleCruiseArrayDistanceY, 0f),
        new Vector3(-VSConst.battleCruiseArrayDistanceX, VSConst.battleCruiseStartPosY - VSConst.battleCruiseArrayDistanceY / 2, 0f),
        new Vector3(VSConst.battleCruiseArrayDistanceX, VSConst.battleCruiseStartPosY - VSConst.battleCruiseArrayDistanceY / 2, 0f),
        new Vector3(0f, VSConst.battleCruiseStartPosY + VSConst.battleCruiseArrayDistanceY, 0f),
    };

    /// <summary>
    /// Row sizes for a formation of n units, indexed by n. Index 5 gives rows 2, 1, 2. Each entry
    /// should add up to its index; CreateArrayPosition checks this and falls back to a computed
    /// grid when it does not.
    /// </summary>
    private static int[][] arrayLineCount = new int[][]
    {
        new int[0],
        new int[] { 1 },
        new int[] { 2 },
        new int[] { 1,2 },
        new int[] { 1, 2, 1 },
        new int[] { 2, 1, 2 },
        new int[] { 1, 2, 3 },
        new int[] { 2, 3, 2 },
        new int[] { 3, 2, 3 },
        new int[] { 2, 3, 4 },
        new int[] { 3, 4, 3 },
        new int[] { 4, 3, 4 },
        new int[] { 3, 4, 5 },
        new int[] { 4, 5, 4 },
        new int[] { 3, 4, 3, 4 },
        new int[] { 4, 5, 6 },
        new int[] { 3, 4, 5, 4 },
        new int[] { 3, 4, 3, 4, 3 },
        new int[] { 4, 3, 4, 3, 4 },
        new int[] { 3, 4, 5, 4, 3 },
        new int[] { 2, 3, 4, 5, 6 },
        new int[] { 3, 4, 5, 4, 5 },
        new int[] { 5, 6, 5, 6 },
        new int[] { 3, 4, 5, 6, 5 },
        new int[] { 4, 5, 6, 5, 4 },
        new int[] { 3, 4, 5, 6, 7 },
        new int[] { 4, 5, 6, 5, 6 },
        new int[] { 5, 6, 5, 6, 5 },
        new int[] { 6, 5, 6, 5, 6 },
        new int[] { 5, 6, 7, 6, 5 },
        new int[] { 6, 5, 6, 7, 6 },
        new int[] { 4, 5, 6, 5, 6, 5 },
        new int[] { 6, 7, 6, 7, 6 },
        new int[] { 5, 6, 5, 6, 5, 6 },
        new int[] { 3, 4, 5, 6, 5, 6, 5 },
        new int[] { 6, 5, 6, 5, 6, 7 },
        new int[] { 3, 4, 5, 6, 7, 6, 5 },
        new int[] { 5, 6, 7, 6, 7, 6 },
        new int[] { 5, 6, 5, 6, 5, 6, 5 },
        new int[] { 6, 7, 6, 7, 6, 7 },
        new int[] { 5, 6, 5, 6, 5, 6, 7 },
    };

	public VSCruisePlayerBuilding()
	{
	}

    public static VSCruisePlayerBuilding CreateBuildling(PlayerData player, DataCruiseFleet dataFleet)
	{
        VSCruisePlayerBuilding result = new VSCruisePlayerBuilding();
		result.playerId = player.playerId;
		result.faction = player.faction;
		
		// Used only for simple units that have no explicit count.
		int maxCount = ConfigCruise.instance.ArrayBuildPointBase.Get(dataFleet.level, 0);

	// An exception anywhere in the loop is logged and the partly filled result is still returned.
	// Slots after the failing one keep their null or 0 defaults.
	try
	{
		for (int i = 0; i < 5; i++)
		{
			result.simpleUnits[i] = null;
			result.customUnits[i] = 0;
			result.prefabUnits[i] = null;
			result.counts[i] = 0;
			
            // A custom unit gets count 1. A prefab in the same slot then overwrites the count, and
            // simple units are read only when there is no prefab.
            if (dataFleet.customUnits != null && dataFleet.customUnits[i] > 0)	// boss
            {
				result.customUnits[i] = dataFleet.customUnits[i];
                result.counts[i] = 1;
            }
            if (dataFleet.prefabUnits != null && !String.IsNullOrEmpty(dataFleet.prefabUnits[i]))	// boss
            {
                result.prefabUnits[i] = player.prefabUnits.Get(dataFleet.prefabUnits[i]).ToGenericData();
                if (dataFleet.counts != null && dataFleet.counts[i] > 0)
                {
                    result.counts[i] = dataFleet.counts[i];
                }
                else
                {
                    result.counts[i] = 1;
                }
            }
            else if (dataFleet.units != null && !String.IsNullOrEmpty(dataFleet.units[i]))
            {
                result.simpleUnits[i] = player.units.Get(dataFleet.units[i]);
                if (result.simpleUnits[i] == null)
                {
                    // A unit name that cannot be resolved aborts the whole loop through the catch
                    // below.
                    throw new Exception("Get dataGenericUnit fail,name=" + dataFleet.units[i]);
                }

				if (dataFleet.counts != null && dataFleet.counts[i] > 0)
				{
					result.counts[i] = dataFleet.counts[i];
				}
				else
				{
					result.counts[i] = VSUtils.GetArrayCount(dataFleet.units[i], maxCount);
				}
            }
		}
		}
		catch (Exception ex)
		{
			GameClient.SetClientDataLogicError("VSPlayerCruiseFleet:CreateBuildling fail : " + ex.Message, ex.StackTrace);
		}
        return result;
	}

    public System.Collections.IEnumerator CreateUnits()
    {
	    // Custom and prefab slots add one each. A simple slot whose unit is a boss adds its whole
	    // count.
	    bossCount = 0;
	    
	    int createCounter = 0;

        VSBattleCruiseMain m = VSBattleCruiseMain.instance;
        for (int slotIndex = 0; slotIndex < 5; slotIndex++)
        {
            int count = counts[slotIndex];
            Vector3 fleetSlotPos = playerId != 0 ? fleetSlotPosition1[slotIndex] : fleetSlotPosition0[slotIndex];
            // Custom and prefab units use only the first position. A simple slot gets one position
            // per unit, plus a random jitter.
            List<Vector3> position = CreateArrayPosition(playerId == 0, count, VSConst.battleCruiseArraySize);
            if (customUnits[slotIndex] > 0)
            {
	            bossCount++;

                try
                {
                    m.CreateCustomUnit(playerId, faction, customUnits[slotIndex], fleetSlotPos + position[0]);
                }
                catch (System.Exception ex)
                {
                    CibaLog.Error("VSCruisePlayerBuilding.CreateCustomUnit error:playerId=" + playerId + " id=" + customUnits[slotIndex]
                        + ":" + ex.Message + "\n" + ex.StackTrace);
                }
            }
            else if (prefabUnits[slotIndex] != null)
            {
	            bossCount++;

                try
                {
                    m.CreatePrefabUnit(playerId, faction, prefabUnits[slotIndex], fleetSlotPos + position[0]);
                }
                catch (System.Exception ex)
                {
                    CibaLog.Error("VSCruisePlayerBuilding.CreatePrefabUnit error:playerId=" + playerId + " prefabName=" + prefabUnits[slotIndex].name
                        + ":" + ex.Message + "\n" + ex.StackTrace);
                }
            }
            else if (simpleUnits[slotIndex] != null)
            {
				string unitName = simpleUnits[slotIndex].name;

				if (VSUtils.IsBoss(unitName)) {
					bossCount += count;
				}

                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        // The integer overload of Random.Range excludes its maximum, so the jitter
                        // runs from -25 to 24 on each axis.
                        var offset = new Vector3(UnityEngine.Random.Range(-25,25), UnityEngine.Random.Range(-25,25), 0);
                        m.CreateUnit(playerId, faction, simpleUnits[slotIndex], fleetSlotPos + position[i] + offset);
                    }
                    catch (System.Exception ex)
                    {
                        CibaLog.Error("VSCruisePlayerBuilding.CreateUnit error:playerId=" + playerId + " simpleName=" + simpleUnits[slotIndex].name
                            + ":" + ex.Message, ex.StackTrace);
                    }
	                
	                createCounter++;
                    // Yields a frame after every third simple unit, counted across slots. Seven
                    // units, for example, yield after the 3rd and the 6th. Custom and prefab
                    // creation does not count.
                    if (createCounter % 3 == 0)
                    {
                        yield return null;
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// Builds centred unit offsets row by row. The row sizes come from arrayLineCount when a valid
	/// entry exists, and otherwise from a grid whose rows alternate width - 1 and width. In that
	/// fallback, width = ceil(sqrt(count)) and rows are added until the count is covered, so it can
	/// give extra positions. For 50 units, width is 8, the rows are 7, 8, 7, 8, 7, 8, 7, and that
	/// makes 52 positions.
	/// </summary>
	public static List<Vector3> CreateArrayPosition(bool faceUp, int count, float size)
	{
		List<int> arrayLine = null;
		int lineEelementCount = 0;
		if (count < arrayLineCount.Length)
		{
			arrayLine = new List<int>(arrayLineCount[count]);
			int totalElemetCount = 0;
			for (int i = 0; i < arrayLine.Count; i++)
			{
				if (arrayLine[i] > lineEelementCount)
				{
					lineEelementCount = arrayLine[i];
				}
				
				totalElemetCount += arrayLine[i];
			}
			
			if (totalElemetCount != count)
			{
				CibaDebug.Log("VS2PlayerCruiseBuilding: arrayLineCount[" + count + "] is wrong");
				arrayLine = null;
			}
		}
		
		if (arrayLine == null)
		{
			arrayLine = new List<int>();
			int width = Mathf.CeilToInt(Mathf.Sqrt(count));
			lineEelementCount = width;
			
			for (int columnIndex = 0, remainCount = count; remainCount > 0; columnIndex++)
			{
				if (columnIndex % 2 == 1)
				{
					remainCount -= width;
					arrayLine.Add(width);
				}
				else
				{
					remainCount -= width - 1;
					arrayLine.Add(width - 1);
				}
			}
		}
		
		var result = new List<Vector3>();
		// Column spacing divides size by the widest row, and row spacing divides it by the number
		// of rows. For count 3, the rows are {1, 2}: the single unit sits at x = 0 and the pair at
		// ±size/4. With faceUp, row 0 is at y = +size/4 and row 1 at -size/4; without faceUp the y
		// signs flip.
		float xSploit = size / lineEelementCount;
		float ySploit = size / arrayLine.Count;
		
		for (int i = 0; i < arrayLine.Count; i++)
		{
			for (int j = 0; j < arrayLine[i]; j++)
			{
				float startX = -(((float)arrayLine[i]) - 1) / 2 * xSploit;
				float startY = ((float)arrayLine.Count - 1) / 2 * ySploit * (faceUp ? 1 : -1);
				Vector3 position = new Vector3();
				position.y = startY + i * ySploit * (faceUp ? -1 : 1);
				position.x = startX + j * xSploit;
				result.Add(position);
			}
		}
		
		return result;
	}
}
