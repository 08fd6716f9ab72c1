/*
 * Attachment part whose attribute step looks up base and level-up XML nodes by its object name,
 * loads unit and engine sub-info from them, and adds both into the owning unit's totals; Update
 * only returns early on no unit, pause or broken.
 */
using System.Xml;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 부착물 //부여한다
/// </summary>
public class Extend : PartImp
{
	public ExtendType extendType;

	Unit m_myUnit;

    public bool broken = false;
    
	UnitSubInfo m_Info = new UnitSubInfo();
	EngineSubInfo m_EngineGainInfo = new EngineSubInfo();
	
	

	void Start()
	{
		if (Common.gameState == GameState.Sector)
		{
		}
	}
   
	public void MC_CalAttributeAtPart()
	{
		Part part = GetComponent<Part>();

		m_myUnit = part.unit;

		XmlElement infoNode = PartDefine.GetInfoBaseAttr(transform.name);
		XmlElement upInfoNode = PartDefine.GetInfoLevelUpAdd(transform.name);

        m_EngineGainInfo.Load(infoNode, upInfoNode, part);
        m_Info.Load(infoNode, upInfoNode, part);

		//구조물에 장착하는 파츠는 구조물을 넣어줌.. 공격속도 계산 때문에..
        if (m_myUnit != null)
        {
            // Without a unit the loaded info is kept locally and still feeds MC_WriteInfoText.
            m_myUnit.mainInfo.Add(m_Info);
            m_myUnit.engineInfo.Add(m_EngineGainInfo);
        }
    }

	public void MC_WriteInfoText(PartInfoCollector pi)
	{
		m_Info.ToInfoText(pi);
	}

	public void MC_GetFlameEffect(FlameCtrl flame)
	{
    }
    
	void Update()
	{
		//주체가 아예 없음.
		if (m_myUnit == null)
		{
			return;
		}

		//일시정지면
		if (Common.pause)
		{
			return;
		}

        if (broken) return;
	}

}
