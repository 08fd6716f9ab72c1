/*
 * Computes a module part's unit, engine and shield bonuses from the XML definitions found under
 * the part's name, adds them to the owning unit's totals, and writes the same three bonuses into a
 * PartInfoCollector for display. MC_CalAttributeAtPart is reached by name through BroadcastMessage
 * in Part.
 */
using UnityEngine;
using System.Xml;

public class Module : PartImp
{


    Unit m_myUnit;

    UnitSubInfo m_Info = new UnitSubInfo();

	EngineSubInfo m_EngineGainInfo = new EngineSubInfo();

    ShieldSubInfo shieldGainInfo = new ShieldSubInfo();



    public void MC_CalAttributeAtPart()
    {
        Part part = GetComponent<Part>();

        m_myUnit = part.unit;
        // The lookups use the GameObject name, which Part.Load has already set to the part's data
        // name.
        XmlElement baseInfo = PartDefine.GetInfoBaseAttr(this.transform.name);
        XmlElement upgradeInfo = PartDefine.GetInfoLevelUpAdd(this.transform.name);

        m_Info.Load(baseInfo, upgradeInfo, part);

		m_EngineGainInfo.Load(baseInfo, upgradeInfo, part);

        shieldGainInfo.Load(baseInfo, upgradeInfo, part);

        // Display-only parts are created with a null unit, so their bonuses are loaded but never
        // added to any unit.
        if (this.m_myUnit != null)
        {
            this.m_myUnit.mainInfo.Add(this.m_Info, false);
			this.m_myUnit.engineInfo.Add(this.m_EngineGainInfo, false);
            this.m_myUnit.shieldInfo.Add(this.shieldGainInfo, false);
        }
    }

	public void MC_WriteInfoText(PartInfoCollector pi){
		m_Info.ToInfoText (pi);
		m_EngineGainInfo.ToInfoText (pi);
		shieldGainInfo.ToInfoText (pi);
	}
}
