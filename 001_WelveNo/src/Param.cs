/*
 * Declares Param with no members of its own, so everything it has comes from CibaXmlParam.
 */
using System.Xml.Serialization;
using UnityEngine.UI;
using UnityEngine;

public class Param : CibaXmlParam
{
}
