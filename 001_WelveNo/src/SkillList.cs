/*
 * Keeps the live Skill objects of a unit, drives their lifecycle and per-frame updates, and tracks
 * named exclusive locks. Add turns SkillInfo entries into skills through SkillFactory, keeping one
 * skill per name at the highest generic level. Clear, Init, Free and Delete each also release all
 * locks.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillList {
	protected List<Skill> skills = new List<Skill>();
	/// <summary>
	/// An empty name or "_G_" selects the global lock. Other names use exclusiveDict, where a
	/// missing name counts as unlocked.
	/// </summary>
	protected bool exclusiveGlobal;
	protected Dictionary<string, bool> exclusiveDict = new Dictionary<string, bool>();

	public bool IsExclusiveLocked(string exclusiveName = "") {
		if (exclusiveName == string.Empty || exclusiveName == "_G_") {
			return exclusiveGlobal;
		}
		bool result = false;
		if (!exclusiveDict.TryGetValue(exclusiveName, out result)) return false;
		return result;
	}

	/// <summary>
	/// Works as a try-lock: returns false without change if the lock is already held, and true
	/// after taking it. ExclusiveUnlock mirrors this and returns false for a lock that is not held
	/// or never existed.
	/// </summary>
	public bool ExclusiveLock(string exclusiveName = "") {
		bool success = true;
		if (exclusiveName == string.Empty || exclusiveName == "_G_") {
			if (exclusiveGlobal) {
				success = false;
			} else {
				exclusiveGlobal = true;
			}
		} else {
			bool result = false;
			if (!exclusiveDict.TryGetValue(exclusiveName, out result)) {
				exclusiveDict.Add(exclusiveName, true);
			} else {
				if (result) {
					success = false;
				}
				else {
					exclusiveDict[exclusiveName] = true;
				}
			}
		}
		return success;
	}

	public bool ExclusiveUnlock(string exclusiveName = "") {
		bool success = true;
		if (exclusiveName == string.Empty || exclusiveName == "_G_") {
			if (!exclusiveGlobal) {
				success = false;
			} else {
				exclusiveGlobal = false;
			}
		} else {
			bool result = false;
			if (!exclusiveDict.TryGetValue(exclusiveName, out result)) {
				success = false;
			} else {
				if (!result) {
					success = false;
				}
				else {
					exclusiveDict[exclusiveName] = false;
				}
			}
		}
		return success;
	}
	
	public void Clear() {
		// Each skill is freed before it is deleted, the same order Add uses when replacing one.
		skills.ForEach(s => {
			s.Free();
			s.Delete();
		});
		skills.Clear();
		exclusiveGlobal = false;
		exclusiveDict.Clear();
	}

	public void Update() {
		foreach (var skill in skills) {
			skill.OnUpdate();
		}
	}

	public int Count() {
		return skills.Count;
	}

	public Skill Get(string name) {
		return skills.Find(b=>b.name == name);
	}

	public Skill GetLike(string name) {
		return skills.Find(b=>b.name.Contains(name));
	}

	public void Init() {
		skills.ForEach(s=>s.Init());
		exclusiveGlobal = false;
		exclusiveDict.Clear();
	}

	public void Free() {
		skills.ForEach(s=>s.Free());
		exclusiveGlobal = false;
		exclusiveDict.Clear();
	}

	public void Delete() {
		skills.ForEach(s=>s.Delete());
		exclusiveGlobal = false;
		exclusiveDict.Clear();
	}

	public void Add(Unit u, Part p, SkillInfoList skillInfos)
	{
		foreach (var skillInfo in skillInfos.skillInfos)
		{
			bool hasSameOrHigher = false;
			// Scanning backwards lets RemoveAt run without skipping entries. Lower-level
			// duplicates are freed, deleted and removed, while a same-or-higher one keeps the
			// existing skill. E.g. an existing 3.0 against a new 4.5 is replaced, but 4.5 against
			// 4.5 keeps the old.
			for (int i = skills.Count - 1; i >= 0; i--) {
				if (skills[i].name == skillInfo.name) {
					float cLevel = skills[i].genericLevel;
					float sLevel = skillInfo.genericLevel;
					if (cLevel < sLevel) {
						skills[i].Free();
						skills[i].Delete();
						skills.RemoveAt(i);
					} else {
						hasSameOrHigher = true;
						break;
					}
				}
			}
			if (!hasSameOrHigher) {
				var skill = SkillFactory.Create(skillInfo, u, p);
				// When Create returns null nothing is added, and any lower skill removed above
				// stays removed.
				if (skill != null) {
					this.skills.Add(skill);
				}
			}
		}
	}
}
