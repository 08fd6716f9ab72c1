/*
 * XML-mapped cost tables for creating parts, one entry per fragment type, reached through the
 * static _ field.
 */
using UnityEngine;
using System.Xml.Serialization;


[XmlRoot("VSConfig")]
public class VSConfig
{
    [XmlArrayItem("fragmentType")]
    public int[] partCreateMoneyCost;
    [XmlArrayItem("fragmentType")]
    public int[] partCreateProductPointCost;
    [XmlArrayItem("fragmentType")]
    public int[] partCreateFragmentCost;

    public static VSConfig _;

    public static void Init()
    {
    }
}
