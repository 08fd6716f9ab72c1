/*
 * Drives a fixed pool of MedicLink objects that heal nearby allies. OnNew builds the pool under a
 * MedicPoint child, and OnUpdate retargets it four times a second during battle. Damaged allies in
 * the same player and channel list are served first, nearest first. Links still unattached then go
 * to full-health allies, highest y first. Links already inMedic are skipped when damaged allies
 * are served.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillPartMedicLinkModule : Skill
{
	/// <summary>
	/// Pairs a candidate with its squared distance, so sorting needs no square roots.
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

	public int hpRecoverPerSec;

	public float radius;

	public int count;

	private List<MedicLink> links = new List<MedicLink>();

	private float timer;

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
		hpRecoverPerSec = (int)attr.Get("hpRecoverPerSec");
		radius = attr.Get("radius");
		count = (int)attr.Get("count");
		// Links attach to a child named MedicPoint when there is one, and to the unit's own
		// transform otherwise.
		Transform transform = base.unit.transform.Find("MedicPoint");
		if (transform == null)
		{
			transform = base.unit.transform;
		}
		for (int i = 0; i < count; i++)
		{
			GameObject gameObject = BulletManager.CreateUnmanaged("MedicLink", base.unit);
			gameObject.transform.parent = transform;
			gameObject.transform.localPosition = new Vector3(0f, 0f, -0.1f);
			MedicLink medicLink = gameObject.GetComponent<MedicLink>();
			links.Add(medicLink);
			medicLink.Init(base.unit, hpRecoverPerSec, radius);
		}
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		VSUnitAI ai = base.unit.GetComponent<VSUnitAI>();
		if (ai == null || !Common.isInBattle)
		{
			return;
		}
		timer += Time.deltaTime;
		// Runs at most once per 0.25 s. The timer resets to zero rather than keeping the
		// overshoot.
		if (!(timer < 0.25f))
		{
			timer = 0f;
			CibaLinkedList<VSUnitAI> channelUnits = VSBattle.chlUnits[ai.player][ai.channel];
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
				if (!(item == null) && !(item.unit == null) && item.unit.isValid && !(Mathf.Abs(item.unit.position.y) > 2000f) && !(item.unit == base.unit))
				{
					Vector2 offset = item.unit.position - base.unit.position;
					float sqrMagnitude = offset.sqrMagnitude;
					// Candidates must lie within 0.9 of radius, compared on squares. With radius
					// 500 the limit is 202500, which is a distance of 450.
					if (!(sqrMagnitude >= radius * radius * 0.81f))
					{
						// Units that already carry a MedicLink buff are left out of both lists.
						if (item.unit.buffList.Get("MedicLink") == null)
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
			}
			if (__tempNeedMedic.Count > 0)
			{
				__tempNeedMedic.Sort((UnitAndDis x, UnitAndDis y) => x.dis.CompareTo(y.dis));
				foreach (MedicLink link in links)
				{
					if (link.inMedic)
					{
						continue;
					}
					// A link that is attached but not healing is detached first, so it can move to
					// a damaged unit.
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
			int unlinkedCount = count;
			foreach (MedicLink link in links)
			{
				if (link.inLink)
				{
					unlinkedCount--;
				}
			}
			if (unlinkedCount <= 0 || __tempCanLink.Count <= 0)
			{
				return;
			}
			// Healthy candidates are ordered by y position, highest first, not by distance.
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
