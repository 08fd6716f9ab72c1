/*
 * Keeps a fixed pool of MedicLink beams attached to allies in the owner's player and channel list.
 * OnNew reads the settings from attr and creates count links under the LinkPoint child. OnUpdate
 * re-targets them every half second. Damaged allies win, nearest first, and can take over a link
 * that is only attached. Idle links then go to full-hp allies with the largest y.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillLink : Skill
{
	/// <summary>
	/// Candidate ally paired with its squared distance to the owner, which is the sort key for
	/// healing.
	/// </summary>
	private struct UnitAndDis
	{
		public Unit unit;

		public float dis;

		public UnitAndDis(Unit u, float d)
		{
			unit = u;
			dis = d;
		}
	}

	public int value;

	public float radius;

	public int count;

	public string buffName;

	public string linkName;

	private float timer;

	private List<MedicLink> links = new List<MedicLink>();

	/// <summary>
	/// Scratch lists reused by every scan and cleared at its start.
	/// </summary>
	private List<UnitAndDis> __tempNeedMedic = new List<UnitAndDis>();

	private List<UnitAndDis> __tempCanLink = new List<UnitAndDis>();

	protected override void OnEndCast()
	{
	}

	protected override void OnStartCast()
	{
	}

	protected override void OnNew()
	{
		buffName = attr.info.GetStr("buffName", string.Empty);
		linkName = attr.info.GetStr("linkName", string.Empty);
		value = (int)attr.Get("value", 0f);
		radius = attr.Get("radius", 0f);
		count = (int)attr.Get("count", 0f);
		Transform transform = unit.transform.Find("LinkPoint");
		if (transform == null)
		{
			transform = unit.transform;
		}
		for (int i = 0; i < count; i++)
		{
			GameObject gameObject = BulletManager.CreateUnmanaged(linkName, unit);
			gameObject.transform.parent = transform;
			gameObject.transform.localPosition = new Vector3(0f, 0f, -0.1f);
			MedicLink medicLink = gameObject.GetComponent<MedicLink>();
			links.Add(medicLink);
			medicLink.Init(unit, value, radius);
		}
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		VSUnitAI ai = unit.GetComponent<VSUnitAI>();
		if (ai == null || !Common.isInBattle)
		{
			return;
		}
		timer += Time.deltaTime;
		// The scan runs only once 0.5 s has built up; resetting to 0 drops any excess time.
		if (!(timer < 0.5f))
		{
			timer = 0f;
			CibaLinkedList<VSUnitAI> channelUnits = VSBattle.chlUnits[ai.player][ai.channel];
			// Counts links not already healing; when all are healing there is nothing to reassign.
			int notMedicCount = count;
			foreach (MedicLink link in links)
			{
				if (link.inMedic)
				{
					notMedicCount--;
				}
			}
			if (notMedicCount <= 0)
			{
				return;
			}
			__tempNeedMedic.Clear();
			__tempCanLink.Clear();
			foreach (VSUnitAI item in channelUnits)
			{
				if (!(item == null) && !(item.unit == null) && item.unit.isValid && !(Mathf.Abs(item.unit.position.y) > 2000f) && item.unit != unit)
				{
					Vector2 offset = item.unit.position - unit.position;
					float sqrMagnitude = offset.sqrMagnitude;
					// Squared distance below radius² × 0.81 means distance under 0.9 × radius, so
					// radius 10 admits distance 8.9 but not 9. Allies already carrying buffName
					// are skipped.
					if (!(sqrMagnitude >= radius * radius * 0.81f) && item.unit.buffList.Get(buffName) == null)
					{
						if (item.unit.curHp < item.unit.hp)
						{
							__tempNeedMedic.Add(new UnitAndDis(item.unit, sqrMagnitude));
						}
						else
						{
							__tempCanLink.Add(new UnitAndDis(item.unit, sqrMagnitude));
						}
					}
				}
			}
			if (__tempNeedMedic.Count > 0)
			{
				// Nearest damaged ally first. Each non-healing link drops any current target and
				// takes the list head, until candidates or free links run out.
				__tempNeedMedic.Sort((UnitAndDis x, UnitAndDis y) => x.dis.CompareTo(y.dis));
				foreach (MedicLink link in links)
				{
					if (!link.inMedic)
					{
						if (link.inLink)
						{
							link.EndLink();
						}
						link.Link(__tempNeedMedic[0].unit);
						__tempNeedMedic.RemoveAt(0);
						notMedicCount--;
						if (notMedicCount == 0 || __tempNeedMedic.Count == 0)
						{
							break;
						}
					}
				}
			}
			int unlinkedCount = count;
			foreach (MedicLink link in links)
			{
				if (link.inLink)
				{
					unlinkedCount--;
				}
			}
			if (unlinkedCount > 0 && __tempCanLink.Count > 0)
			{
				// Full-hp allies with the largest y come first. The loop stops when the list
				// empties or notMedicCount reaches zero.
				__tempCanLink.Sort((UnitAndDis x, UnitAndDis y) => y.unit.position.y.CompareTo(x.unit.position.y));
				foreach (MedicLink link in links)
				{
					if (!link.inLink)
					{
						link.Link(__tempCanLink[0].unit);
						__tempCanLink.RemoveAt(0);
						notMedicCount--;
						if (notMedicCount == 0 || __tempCanLink.Count == 0)
						{
							break;
						}
					}
				}
			}
		}
	}
}
