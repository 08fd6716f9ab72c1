using System.Collections.Generic;
using UnityEngine;

public class SkillLink : Skill
{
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
		buffName = attr.Get("buffName", 0f).ToString();
		linkName = attr.Get("linkName", 0f).ToString();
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
			MedicLink component = gameObject.GetComponent<MedicLink>();
			links.Add(component);
			component.Init(unit, value, radius);
		}
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		VSUnitAI component = unit.GetComponent<VSUnitAI>();
		if (component == null || !Common.isInBattle)
		{
			return;
		}
		timer += Time.deltaTime;
		if (!(timer < 0.5f))
		{
			timer = 0f;
			CibaLinkedList<VSUnitAI> cibaLinkedList = VSBattle.chlUnits[component.player][component.channel];
			int num = count;
			foreach (MedicLink link in links)
			{
				if (link.inMedic)
				{
					num--;
				}
			}
			if (num <= 0)
			{
				return;
			}
			__tempNeedMedic.Clear();
			__tempCanLink.Clear();
			foreach (VSUnitAI item in cibaLinkedList)
			{
				if (!(item == null) && !(item.unit == null) && item.unit.isValid && !(Mathf.Abs(item.unit.position.y) > 2000f) && item.unit != unit)
				{
					Vector2 vector = item.unit.position - unit.position;
					float sqrMagnitude = vector.sqrMagnitude;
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
				__tempNeedMedic.Sort((UnitAndDis x, UnitAndDis y) => x.dis.CompareTo(y.dis));
				foreach (MedicLink link2 in links)
				{
					if (!link2.inMedic)
					{
						if (link2.inLink)
						{
							link2.EndLink();
						}
						link2.Link(__tempNeedMedic[0].unit);
						__tempNeedMedic.RemoveAt(0);
						num--;
						if (num == 0 || __tempNeedMedic.Count == 0)
						{
							break;
						}
					}
				}
			}
			int num2 = count;
			foreach (MedicLink link3 in links)
			{
				if (link3.inLink)
				{
					num2--;
				}
			}
			if (num2 > 0 && __tempCanLink.Count > 0)
			{
				__tempCanLink.Sort((UnitAndDis x, UnitAndDis y) => y.unit.position.y.CompareTo(x.unit.position.y));
				foreach (MedicLink link4 in links)
				{
					if (!link4.inLink)
					{
						link4.Link(__tempCanLink[0].unit);
						__tempCanLink.RemoveAt(0);
						num--;
						if (num == 0 || __tempCanLink.Count == 0)
						{
							break;
						}
					}
				}
			}
		}
	}
}
