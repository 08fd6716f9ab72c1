/*
 * Keeps the registry of live units, per player and overall, and pools their GameObjects. Init must
 * run before any other call to build the collections and find or create the Units and UnitsRecycle
 * scene nodes. Create methods reuse a pooled object when one exists, otherwise build one, then
 * register the unit; NoReg variants skip registration. Free deactivates and unregisters a unit.
 * Update then pools freed Prefab and Simple objects after three seconds, destroys other classes,
 * and destroys pooled objects idle over sixty seconds. The nearest-unit queries scan one player's
 * registered list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Diagnostics;

public class UnitManager
{
	/// <summary>
	/// Every registered unit across all players, kept in step with playerUnits by _Reg and _UnReg.
	/// </summary>
	public static LinkedList<Unit> allUnits { get; private set; }
	/// <summary>
	/// Registered units keyed by player id; GetUnits adds an empty list for an unknown id.
	/// </summary>
	public static Dictionary<int, LinkedList<Unit>> playerUnits { get; private set; }

	static Stopwatch m_Watch = new Stopwatch();

	/// <summary>
	/// Scene parent for active units; Clear destroys it along with every child.
	/// </summary>
	private static GameObject m_UnitNode = null;
	/// <summary>
	/// Parent for freed objects, both those still in the delay queue and those already pooled.
	/// </summary>
	private static GameObject m_RecycleNode = null;

	struct UnitAndDis
	{
		public Unit unit;
		public float dis;

		public UnitAndDis(Unit u, float d)
		{
			unit = u;
			dis = d;
		}
	}

	/// <summary>
	/// A freed object waiting out the delay before pooling; playerId and clazz form its pool key.
	/// </summary>
	struct RecycleDelayItem
	{
		public float time;
		public GameObject go;
		public int playerId;
		public UnitClass clazz;
	}
	/// <summary>
	/// Freed objects in Free-call order, each with the time it was freed.
	/// </summary>
	static LinkedList<RecycleDelayItem> m_RecycleDelay;
	struct RecycleItem
	{
		public float time;
		public GameObject go;
	}
	/// <summary>
	/// Pools keyed as P. or S., then the object name, a dot and the player id: a Simple object
	/// named Tank for player 1 goes under S.Tank.1. Each item keeps the time it entered the pool.
	/// </summary>
	static Dictionary<string, LinkedList<RecycleItem>> m_Recycle;

	/// <summary>
	/// Writes counts and one line per child of the Units node to the warning log. It indexes
	/// playerUnits[0] and [1] directly, so both ids must already be present.
	/// </summary>
	public static void Debug()
	{
		string dbg = string.Empty;

		dbg += "UnitNodeCount=" + m_UnitNode.transform.childCount + "\n";
		dbg += "playerUnits0Count=" + playerUnits[0].Count + "\n";
		dbg += "playerUnits1Count=" + playerUnits[1].Count + "\n";
		dbg += "allUnitsCount=" + allUnits.Count + "\n";

		for (int i = 0; i < m_UnitNode.transform.childCount; i++)
		{
			Transform child = m_UnitNode.transform.GetChild(i);
			Unit u = child.GetComponent<Unit>();
			dbg += DebugMsg(u) + "\n";
		}

		CibaLog.Warning(dbg);
	}

	/// <summary>
	/// Builds one line of short-tagged fields. The command field is empty when the unit has no
	/// VSUnitAI, and tw reports t=yes when DOTween returns a tween list for the unit as id.
	/// </summary>
	public static string DebugMsg(Unit u)
	{
		string info = u.name + ":id=" + u.playerId + ":tp=" + u.transform.position.ToString();
		info += ":up=" + u.position.ToString() + ":st=" + u.state.ToString();
		info += ":cm=" + (u.GetComponent<VSUnitAI>() != null ? u.GetComponent<VSUnitAI>().PeekCmd().ToString() : string.Empty);
		info += "tl=" + u.inTelport + ":hp=" + u.curHp;
		info += ":tw=" + (DG.Tweening.DOTween.TweensById(u, false) == null ? "t=no" : "t=yes");
		info += ":fa=" + u.faceAngle.ToString();
		info += ":up=" + u.transform.up;
		info += ":sc=" + u.transform.localScale;
		return info;
	}

	/// <summary>
	/// Returns the live list itself, creating and storing an empty one on first request, so callers
	/// iterate the registry directly.
	/// </summary>
	public static LinkedList<Unit> GetUnits(int playerId)
	{
		LinkedList<Unit> units;
		if (playerUnits.TryGetValue(playerId, out units))
		{
			return units;
		}
		else
		{
			units = new LinkedList<Unit>();
			playerUnits.Add(playerId, units);
			return units;
		}
	}
	
	/// <summary>
	/// Shared scratch lists: the queries return __temp itself, so its contents change on the next
	/// query of any kind, and callers must copy it to keep it.
	/// </summary>
	static List<Unit> __temp = new List<Unit>();
	static List<UnitAndDis> __tempDis = new List<UnitAndDis>();
	/// <summary>
	/// Filters one player's units by validity, self, channel, a strict 2D radius and the optional
	/// predicate, then sorts by squared distance. Only x and y count: from (0,0) to (3,4) gives 25,
	/// which is inside radius 6 (36) but not radius 5, since 25 &lt; 25 fails.
	/// </summary>
	public static List<Unit> GetNearestUnits(Unit from, int playerId, float radius, bool checkChannel, Func<Unit, bool> unitCheckFunc)
	{
		__tempDis.Clear();
		__temp.Clear();
		
		var units = GetUnits(playerId);
		foreach (var u in units)
		{
			if (u == null || !u.isValid)
			{
				continue;
			}
			if (playerId == from.playerId && from == u)
			{
				//检查非同阵营单位时，需要剔除自身
				continue;
			}
			if (checkChannel && from.channel != u.channel)
			{
				continue;
			}
			float d = ((Vector2)(from.position - u.position)).sqrMagnitude;
			if (d < radius * radius)
			{
				// The predicate runs only for units already inside the radius, after the cheaper
				// checks.
				if (unitCheckFunc != null && !unitCheckFunc(u))
				{
					continue;
				}
				__tempDis.Add(new UnitAndDis(u, d));
			}
		}

		// Sorts nearest first; ties compare as 0, and List.Sort is unstable, so units at equal
		// distance may come out in any order.
		__tempDis.Sort((UnitAndDis x, UnitAndDis y)
		               => ( x.dis > y.dis ) ? 1 : ( x.dis < y.dis ? -1 : 0 ) );
		for (int i = 0; i < __tempDis.Count; i++) {
			__temp.Add(__tempDis[i].unit);
		}
		return __temp;
	}
	
	/// <summary>
	/// Same filter and sort around a point: there is no caller unit, so no self exclusion, and the
	/// channel to match is passed in.
	/// </summary>
	public static List<Unit> GetNearestUnits(Vector3 pos, int playerId, float radius, bool checkChannel, int channel, Func<Unit, bool> unitCheckFunc)
	{
		__tempDis.Clear();
		__temp.Clear();
		
		var units = GetUnits(playerId);
		foreach (var u in units)
		{
			if (u == null || !u.isValid)
			{
				continue;
			}
			if (checkChannel && channel != u.channel)
			{
				continue;
			}
			float d = ((Vector2)(pos - u.position)).sqrMagnitude;
			if (d < radius * radius)
			{
				if (unitCheckFunc != null && !unitCheckFunc(u))
				{
					continue;
				}
				__tempDis.Add(new UnitAndDis(u, d));
			}
		}
		
		__tempDis.Sort((UnitAndDis x, UnitAndDis y)
		               => ( x.dis > y.dis ) ? 1 : ( x.dis < y.dis ? -1 : 0 ) );
		for (int i = 0; i < __tempDis.Count; i++) {
			__temp.Add(__tempDis[i].unit);
		}
		return __temp;
	}
	
	/// <summary>
	/// Single-pass minimum instead of a sort; returns null when nothing passes. It still clears the
	/// shared scratch lists, emptying any list an earlier GetNearestUnits call returned.
	/// </summary>
	public static Unit GetNearestUnit(Unit from, int playerId, float radius, bool checkChannel, Func<Unit, bool> unitCheckFunc)
	{
		Unit toUnit = null;
		float minSquareDis = 100f * VSConst.battleFaraway * VSConst.battleFaraway * 10f;
		
		__tempDis.Clear();
		__temp.Clear();
		
		var units = GetUnits(playerId);
		foreach (var u in units)
		{
			if (u == null || !u.isValid)
			{
				continue;
			}
			if (playerId == from.playerId && from == u)
			{
				//检查非同阵营单位时，需要剔除自身
				continue;
			}
			if (checkChannel && from.channel != u.channel)
		    {
				continue;
			}
			float d = ((Vector2)(from.position - u.position)).sqrMagnitude;
			if (d < radius * radius)
			{
				if (unitCheckFunc != null && !unitCheckFunc(u))
				{
					continue;
				}
				// Strict less-than keeps the first-seen unit on equal distance, meaning the one
				// earlier in the player's list.
				if (d < minSquareDis)
				{
					minSquareDis = d;
					toUnit = u;
				}
			}
		}
		return toUnit;
	}

	/// <summary>
	/// Point-based form of the same minimum search, with the channel passed in and no self
	/// exclusion.
	/// </summary>
	public static Unit GetNearestUnit(Vector3 position, int playerId, float radius, bool checkChannel, int channel, Func<Unit, bool> unitCheckFunc)
	{
		Unit toUnit = null;
		float minSquareDis = 100f * VSConst.battleFaraway * VSConst.battleFaraway * 10f;
		
		__tempDis.Clear();
		__temp.Clear();
		
		var units = GetUnits(playerId);
		foreach (var u in units)
		{
			if (u == null || !u.isValid)
			{
				continue;
			}
			if (checkChannel && channel != u.channel)
			{
				continue;
			}
			float d = ((Vector2)(position - u.position)).sqrMagnitude;
			if (d < radius * radius)
			{
				if (unitCheckFunc != null && !unitCheckFunc(u))
				{
					continue;
				}
				if (d < minSquareDis)
				{
					minSquareDis = d;
					toUnit = u;
				}
			}
		}
		return toUnit;
	}

	/// <summary>
	/// Recreates every collection, dropping earlier registrations and pool entries, and reuses
	/// existing scene nodes found by name.
	/// </summary>
	public static void Init()
	{
		playerUnits = new Dictionary<int, LinkedList<Unit>>();
		allUnits = new LinkedList<Unit>();
		m_Recycle = new Dictionary<string, LinkedList<RecycleItem>>();
		m_RecycleDelay = new LinkedList<RecycleDelayItem>();

		m_UnitNode = GameObject.Find("Units");
		if (m_UnitNode == null) {
			m_UnitNode = new GameObject("Units");
		}
		
		m_RecycleNode = GameObject.Find("UnitsRecycle");
		if (m_RecycleNode == null)
		{
			m_RecycleNode = new GameObject("UnitsRecycle");
		}
	}

	/// <summary>
	/// Destroys both nodes and everything under them; the collections are not reset here, so Init
	/// must run again before reuse.
	/// </summary>
	public static void Clear()
	{
		GameObject.DestroyImmediate(m_UnitNode);
		GameObject.DestroyImmediate(m_RecycleNode);
	}

	/// <summary>
	/// Hides the object, moves it to Const.FAR_AWAY under the recycle node and queues it with its
	/// class and player for Update. It is unregistered at once, so queries stop seeing it
	/// immediately.
	/// </summary>
	public static void Free(Unit unit)
	{
		GameObject go = unit.gameObject;
		go.SetActive(false);
		go.transform.position = Const.FAR_AWAY;
		go.transform.SetParent(m_RecycleNode.transform);
		m_RecycleDelay.AddLast(new RecycleDelayItem() { go = go, time = Time.time, clazz = unit.unitClass, playerId = unit.playerId });

		_UnReg(unit);
	}

	/// <summary>
	/// Meant to run every frame. Both lists are walked by saving Next before a node may be removed,
	/// which keeps the walk valid while nodes are removed.
	/// </summary>
	public static void Update()
	{
		float time = Time.time;
		{
			var next = m_RecycleDelay.First;
			while (next != null)
			{
				var node = next;
				next = next.Next;

				//回收延时
				if (time > node.Value.time + 3)
				{
					// Reached only after more than three seconds: an object freed at 10.0 moves at
					// the first Update with time above 13.0.
					var go = node.Value.go;
					//加入UnitManager统计过的回收
					if (node.Value.clazz == UnitClass.Prefab || node.Value.clazz == UnitClass.Simple)
					{
						// This key matches the one _GetPrefab and _GetSimple build, so the next
						// create for the same name and player reuses the object. Pool time starts
						// here at Time.time.
						var key = (node.Value.clazz == UnitClass.Prefab ? "P." : "S.") + go.name + "." + node.Value.playerId;
						LinkedList<RecycleItem> list;
						if (m_Recycle.TryGetValue(key, out list))
						{
							list.AddLast(new RecycleItem(){go=node.Value.go, time=Time.time});
						}
						else
						{
							list = new LinkedList<RecycleItem>();
							list.AddLast(new RecycleItem() { go=node.Value.go, time=Time.time});
							m_Recycle.Add(key, list);
						}
					}
					else
					{
						// Classes other than Prefab and Simple are destroyed instead of pooled.
						UnityEngine.Object.Destroy(node.Value.go);
					}
					m_RecycleDelay.Remove(node);
				}
			}
		}
		// Pooled objects unused for more than sixty seconds are destroyed; empty lists stay in the
		// dictionary.
		foreach (var l in m_Recycle.Values)
		{
			var next = l.First;
			while (next != null)
			{
				var node = next;
				next = next.Next;
				
				if (time > node.Value.time + 60)
				{
					var go = node.Value.go;
					UnityEngine.Object.Destroy(go);
					l.Remove(node);
				}
			}
		}
	}


	/// <summary>
	/// Cycles from 0 to 9999 and raises each new Simple unit's Unit-layer sorting orders by 100 per
	/// count. At counter 7, order 3 becomes 703, so later units draw above earlier ones until the
	/// counter wraps.
	/// </summary>
	static int unitCounter = 0;

	/// <summary>
	/// Picks the prefab from the unit's doc. With no reference model it loads SimpleUnit/ plus the
	/// name. Otherwise it uses the referenced InfoModel's prefab if one is found, or else loads
	/// SimpleUnit/ plus the reference name.
	/// </summary>
	static GameObject _CreateNewSimple(string name, int faction)
	{
		GameObject prefab;

		InfoModel m = null;
		string refModel;
		float height;
		Color color;
		SimpleUnitDefine.GetModelRef(SimpleUnitDefine.GetUnitDoc(name), out refModel, out height, out color);
		if (refModel == string.Empty)
		{
			prefab = InfoModel.LoadModelType("SimpleUnit/" + name);
		}
		else
		{
			m = InfoModel.GetIfHas(refModel);
			if (m == null)
			{
				prefab = InfoModel.LoadModelType("SimpleUnit/" + refModel);
			}
			else
			{
				prefab = m.infoBasic.prefabType;
			}
		}

		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		var model = go.GetComponent<Model>();
		if (model == null)
		{
			model = go.AddComponent<Model>();
		}	
		// A definition color with positive alpha overrides the faction's main color.
		if (color.a > 0)
		{
			model.New(m, null, color, faction, height, string.Empty);
		}
		else
		{
			model.New(m, null, Common.factions[faction].mainColor, faction, height, string.Empty);
		}

		var unit = go.GetComponent<SimpleUnit>();
		if (unit == null)
		{
			unit = go.AddComponent<SimpleUnit>();
		}
		unit.New(model);
		go.name = name;
		go.transform.SetParent(m_UnitNode.transform);
		
		var rendererComponents = go.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < rendererComponents.Length; i++) {
			if (rendererComponents[i].sortingLayerName == "Unit") {
				rendererComponents[i].sortingOrder = unitCounter * 100 + rendererComponents[i].sortingOrder;
			}
		}
		unitCounter = (unitCounter + 1) % 10000;

		return go;
	}

	/// <summary>
	/// Reuses the oldest pooled object for the key, reactivating it under the Units node; otherwise
	/// builds a new one. faction matters only for a new build.
	/// </summary>
	static GameObject _GetSimple(string name, int playerId, int faction, out bool isNew)
	{
		LinkedList<RecycleItem> recycle;
		var key = "S." + name + "." + playerId;
		if (m_Recycle.TryGetValue(key, out recycle))
		{
			if (recycle != null && recycle.Count > 0)
			{
				var go = recycle.First.Value.go;
				recycle.RemoveFirst();
				go.name = name;
				go.SetActive(true);
				go.transform.SetParent(m_UnitNode.transform);
				isNew = false;
				return go;
			}
		}
		var go2 = _CreateNewSimple(name, faction);
		isNew = true;
		return go2;
	}

	/// <summary>
	/// Same pooling as _GetSimple. A new object is only a named holder with a PrefabUnit, which the
	/// caller's Init fills in.
	/// </summary>
	static GameObject _GetPrefab(string name, int playerId, int faction, out bool isNew)
	{
		LinkedList<RecycleItem> recycle;
		var key = "P." + name + "." + playerId;
		if (m_Recycle.TryGetValue(key, out recycle))
		{
			if (recycle != null && recycle.Count > 0)
			{
				var item = recycle.First.Value;
				var go = item.go;
				recycle.RemoveFirst();
				go.name = name;
				go.SetActive(true);
				go.transform.SetParent(m_UnitNode.transform);
				isNew = false;
				return go;
			}
		}
		var go2 = new GameObject("Loading_" + name);
		if (m_UnitNode != null)
		{
			go2.transform.SetParent(m_UnitNode.transform);
		}
		var unit2 = go2.AddComponent<PrefabUnit>();
		isNew = true;
		return go2;
	}

	/// <summary>
	/// Always builds a fresh holder, so isNew is true on every call.
	/// </summary>
	static GameObject _GetCustom(int id, int faction, out bool isNew)
	{
		var go = new GameObject("Loading_" + id);
		if (m_UnitNode != null)
		{
			go.transform.SetParent(m_UnitNode.transform);
		}
		var unit = go.AddComponent<CustomUnit>();
		isNew = true;
		return go;
	}

	/// <summary>
	/// Builds a holder through _GetCustom, runs Init on it and registers the unit.
	/// </summary>
	public static CustomUnit CreateCustomUnit(PlayerData player, int id)
	{
		bool isNew;
		var go = _GetCustom(id, player.playerId, out isNew);
		var unit = go.GetComponent<CustomUnit>();
		if (isNew)
		{
			unit.Init(player, id);
		}
		else
		{
			unit.Reinit();
		}
		_Reg(unit);
		return unit;
	}
	
	/// <summary>
	/// Same as CreateCustomUnit without registering, so the queries never find the unit.
	/// </summary>
	public static CustomUnit CreateCustomUnitNoReg(PlayerData player, int id)
	{
		bool isNew;
		var go = _GetCustom(id, player.playerId, out isNew);
		var unit = go.GetComponent<CustomUnit>();
		if (isNew)
		{
			unit.Init(player, id);
		}
		else
		{
			unit.Reinit();
		}
		return unit;
	}
	
	/// <summary>
	/// A pooled unit is re-levelled only if its level or star differ, then reset with Reinit; a new
	/// one gets a full Init. Either way it is registered.
	/// </summary>
	public static PrefabUnit CreatePrefabUnit(PlayerData player, string name, int level, int star)
	{
		bool isNew;
		var go = _GetPrefab(name, player.playerId, player.faction, out isNew);
		var unit = go.GetComponent<PrefabUnit>();
		if (isNew)
		{
			unit.Init(player, name, level, star);
		}
		else
		{
			if (unit.rootPart.level != level || unit.rootPart.star != star)
			{
				unit.SetLevel(level, star, true);
			}
			unit.Reinit();
		}
		_Reg(unit);
		return unit;
	}
	
	/// <summary>
	/// Bypasses the pool and the registry: always a new holder with a full Init.
	/// </summary>
	public static PrefabUnit CreatePrefabUnitNoReg(PlayerData player, string name, int level, int star)
	{
		var go = new GameObject("Loading_" + name);
		if (m_UnitNode != null)
		{
			go.transform.SetParent(m_UnitNode.transform);
		}
		var unit = go.AddComponent<PrefabUnit>();
		unit.Init(player, name, level, star);
		return unit;
	}

	/// <summary>
	/// Pool-aware like CreatePrefabUnit, comparing part.levelBase and part.star before Reinit.
	/// </summary>
	public static SimpleUnit CreateSimpleUnit(PlayerData player, string name, int level, int star)
	{
		SimpleUnit unit;

		bool isNew;
		var go2 = _GetSimple(name, player.playerId, player.faction, out isNew);
		
		unit = go2.GetComponent<SimpleUnit>();
		if (isNew)
		{
			unit.Init(player, name, level, star, false, null);
		}
		else
		{
			if (unit.part.levelBase != level || unit.part.star != star)
			{
				unit.SetLevel(level, star, true);
			}
			unit.Reinit();
		}
		_Reg(unit);
		return unit;
	}

	/// <summary>
	/// Same as CreateSimpleUnit, except that true and the summoner go to Init, which runs only for
	/// a newly built unit.
	/// </summary>
	public static SimpleUnit CreateSimpleUnitSummoned(PlayerData player, string name, int level, int star, Unit summoner)
	{
		SimpleUnit unit;
	    bool isNew;
	    var go2 = _GetSimple(name, player.playerId, player.faction, out isNew);
		
		unit = go2.GetComponent<SimpleUnit>();
		if (isNew)
		{
			unit.Init(player, name, level, star, true, summoner);
		}
		else
		{
			if (unit.part.levelBase != level || unit.part.star != star)
			{
				unit.SetLevel(level, star, true);
			}
			unit.Reinit();
		}
		_Reg(unit);
		return unit;
	}
	
	/// <summary>
	/// Always builds a fresh Simple object, skipping both the pool and the registry.
	/// </summary>
	public static SimpleUnit CreateSimpleUnitNoReg(PlayerData player, string name, int level, int star)
	{
		var go = _CreateNewSimple(name, player.faction);
		SimpleUnit unit = go.GetComponent<SimpleUnit>();
		unit.Init(player, name, level, star, false, null);
		return unit;
	}
	
	/// <summary>
	/// Exceptions are swallowed. If the per-player removal throws, for example on a missing player
	/// key, the allUnits removal is skipped too. LinkedList.Remove drops only the first match.
	/// </summary>
	private static void _UnReg(Unit unit)
	{
		try {
			playerUnits[unit.playerId].Remove(unit);
			allUnits.Remove(unit);
		} catch (Exception) {

		}
	}

	/// <summary>
	/// No duplicate check: registering a unit twice lists it twice, and each _UnReg removes one
	/// copy.
	/// </summary>
	private static void _Reg(Unit unit)
	{
		LinkedList<Unit> units;
		if (playerUnits.TryGetValue(unit.playerId, out units))
		{
			playerUnits[unit.playerId].AddLast(unit);
		}
		else
		{
			units = new LinkedList<Unit>();
			units.AddFirst(unit);
			playerUnits.Add(unit.playerId, units);
		}
		allUnits.AddLast(unit);
	}
}
