/*
 * Holds an attack loaded from a Skill and spawns the named AOE bullet at this object's position.
 * Init must run before StartAOE, because it reads faction, style and player from the Unit on this
 * object.
 */
using UnityEngine;

public class AOEHolder : MonoBehaviour
{
	protected Style m_Style;
	protected int m_Faction;
	protected int m_PlayerId;
	public string aoeName = "AOEDemolition";

	AttackInfo m_Info = new AttackInfo();

	public AttackInfo attackInfo
	{
		get { return m_Info; }
	}

	public void Init(Skill skill)
	{
		m_Info = SkillAttackInfoLoader.LoadAttackInfo (skill);
		m_Faction = GetComponent<Unit>().faction;
		m_Style = GetComponent<Unit>().style;
		m_PlayerId = GetComponent<Unit>().playerId;
	}

	public void StartAOE()
	{
		// Before Init runs, this spawns with a default AttackInfo, with faction and player left at
		// 0.
		BulletManager.CreateAOE(aoeName, transform.position, m_Info, GetComponent<Unit>(), m_Faction, m_PlayerId);
	}

	public void OnDestroy()
	{
	}
    
}
