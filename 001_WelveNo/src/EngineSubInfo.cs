/*
 * Loads a part's move-speed attribute from base and level-up XML elements, and lists it for
 * display only when positive.
 */
using System.Xml;
using UnityEngine;

public class EngineSubInfo
{
    
    public PartAttributeIntInfo moveSpeed = new PartAttributeIntInfo("moveSpeed", "MoveSpeed");

    public void Load(XmlElement e, XmlElement e_levelup, Part part)
    {
        moveSpeed.LoadBase(part, e, e_levelup);
    }

    public void ToInfoText(PartInfoCollector pi)
    {
        if (moveSpeed.base_ > 0)
            pi.Add(moveSpeed);
    }
}
