/*
 * Feeds a shield part's configured stats into its owning unit and writes the shield's info text.
 * MC_CalAttributeAtPart loads unit, engine and shield sub-info from the XML definitions keyed by
 * the GameObject's name, then merges them into the unit. MC_CalAttributeAtUnit only enables the
 * shield on a Unit found on the same GameObject. MC_WriteInfoText reads the m_myUnit left by
 * whichever of the two ran.
 */
using UnityEngine;

public class ShieldGen : PartImp
{
	private Unit m_myUnit;

	[HideInInspector]
    public float genericLevel;

    private ShieldSubInfo shieldSubInfo = new ShieldSubInfo();
    private UnitSubInfo unitSubInfo = new UnitSubInfo();
    private EngineSubInfo engineSubInfo = new EngineSubInfo();

	public ShieldGen()
	{
	}

	/// <summary>
	/// The sub-infos are loaded even when part.unit is null, so MC_WriteInfoText can still preview
	/// the shield from shieldSubInfo alone.
	/// </summary>
	public void MC_CalAttributeAtPart()
	{
		Part part = base.GetComponent<Part>();
		this.m_myUnit = part.unit;
		this.genericLevel = part.genericLevel;
		System.Xml.XmlElement infoBaseAttr = PartDefine.GetInfoBaseAttr(base.transform.name);
		System.Xml.XmlElement infoLevelUpAdd = PartDefine.GetInfoLevelUpAdd(base.transform.name);
		this.unitSubInfo.Load(infoBaseAttr, infoLevelUpAdd, part);
		this.engineSubInfo.Load(infoBaseAttr, infoLevelUpAdd, part);
		this.shieldSubInfo.Load(infoBaseAttr, infoLevelUpAdd, part);
		if (this.m_myUnit != null)
		{
			this.m_myUnit.shieldInfo.ShieldEnable();
			this.m_myUnit.shieldInfo.LoadChar(part);
			this.m_myUnit.mainInfo.Add(this.unitSubInfo, false);
			this.m_myUnit.engineInfo.Add(this.engineSubInfo, false);
			this.m_myUnit.shieldInfo.Add(this.shieldSubInfo, true);
		}
	}

	public void MC_CalAttributeAtUnit()
	{
		Part part = base.GetComponent<Part>();
		this.m_myUnit = base.GetComponent<Unit>();
		this.genericLevel = part.genericLevel;
		if (this.m_myUnit != null)
		{
			this.m_myUnit.shieldInfo.ShieldEnable();
			this.m_myUnit.shieldInfo.LoadChar(part);
		}
	}

	/// <summary>
	/// With no unit, builds a throwaway ShieldMainInfo from the part's own traits and shieldSubInfo
	/// at the part's generic level. Otherwise it reports the unit's merged shield info.
	/// </summary>
	public void MC_WriteInfoText(PartInfoCollector pi)
	{
		if (this.m_myUnit == null)
		{
			ShieldMainInfo shieldMainInfo = new ShieldMainInfo();
			shieldMainInfo.LoadChar(base.GetComponent<Part>());
			shieldMainInfo.Add(this.shieldSubInfo, true);
			shieldMainInfo.Apply(null, null, base.GetComponent<Part>().genericLevel);
			shieldMainInfo.ToInfoText(pi);
		}
		else
		{
			this.m_myUnit.shieldInfo.ToInfoText(pi);
		}
	}
}
