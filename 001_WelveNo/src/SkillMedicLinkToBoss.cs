/*
 * Gives the unit one MedicLink beam, created in OnNew under MedicPoint. Every 0.25 s during battle
 * it connects the beam to boss whenever boss is set and the beam is not already linked.
 */
using UnityEngine;

public class SkillMedicLinkToBoss : Skill
{
	public int hpRecoverPerSec;

	public float radius;

	public Unit boss;

	private float timer;

	private MedicLink link;

	protected override void OnEndCast()
	{
	}

	protected override void OnStartCast()
	{
	}

	protected override void OnNew()
	{
		hpRecoverPerSec = (int)attr.Get("hpRecoverPerSec", 0f);
		radius = attr.Get("radius", 0f);
		Transform transform = unit.transform.Find("MedicPoint");
		if (transform == null)
		{
			transform = unit.transform;
		}
		GameObject gameObject = BulletManager.CreateUnmanaged("MedicLink", unit);
		gameObject.transform.parent = transform;
		gameObject.transform.localPosition = new Vector3(0f, 0f, -0.1f);
		gameObject.GetComponent<MedicLink>().Init(unit, hpRecoverPerSec, radius);
		link = gameObject.GetComponent<MedicLink>();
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
		if (!(timer < 0.25f))
		{
			timer = 0f;
			// boss is not assigned in this class; while it stays null, nothing here links the
			// beam.
			if (boss != null && !link.inLink)
			{
				link.Link(boss);
			}
		}
	}
}
