/*
 * Loads faction definitions from the Data/Info/Faction XML set, keyed by an integer parsed from
 * each entry's name. It also turns the hex colour strings read from XML into Unity Color values.
 * For each entry, Init sets the id, runs _Init for the colours and adds the entry to the factions
 * table. Other code reads the static factions table directly.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("Faction")]
public class InfoFaction
{
    [XmlElement("Name")]
    public string name;

    [XmlIgnore]
    public int faction;

    [XmlElement("CapitalPlanetId")]
    public ulong capitalPlanetId;

    [XmlElement("MainColor")]
    public string mainColorStr;

    [XmlElement("DefaultPartLooks")]
    public int defaultPartLooks;

    [XmlElement("Style")]
    public Style style;

    [XmlElement("HighlightColor")]
    public string highlightColorStr;

    [XmlElement("LightColor")]
    public string lightColorStr;

    [XmlElement("FocusColor")]
    public string focusColorStr;

    [XmlElement("FocusLightColor")]
    public string focusLightColorStr;

    [XmlElement("FocusHighlightColor")]
    public string focusHighlightColorStr;

    [XmlElement("SecondColor")]
    public string secondColorStr;

    [XmlIgnore]
    public Color mainColor;

    [XmlIgnore]
    public Color highlightColor;

    [XmlIgnore]
    public Color lightColor;

    [XmlIgnore]
    public Color secondColor;

    [XmlIgnore]
    public Color focusColor;

    [XmlIgnore]
    public Color focusHighlightColor;

    [XmlIgnore]
    public Color focusLightColor;

    public static Dictionary<int,InfoFaction> factions;
    void _Init()
    {
        // The main colour is always converted. Each other colour is converted only when its string
        // is non-null and non-empty; otherwise it keeps the default Color, with all channels zero.
        mainColor = CibaColor.HexStrToColor(mainColorStr);
        if(highlightColorStr != null && highlightColorStr != string.Empty)
        {
            highlightColor = CibaColor.HexStrToColor(highlightColorStr);
        }
        if (lightColorStr != null && lightColorStr != string.Empty)
        {
            lightColor = CibaColor.HexStrToColor(lightColorStr);
        }
        if (secondColorStr != null && secondColorStr != string.Empty)
        {
            secondColor = CibaColor.HexStrToColor(secondColorStr);
        }
        if (focusColorStr != null && focusColorStr != string.Empty)
        {
            focusColor = CibaColor.HexStrToColor(focusColorStr);
        }

        if (focusHighlightColorStr != null && focusHighlightColorStr != string.Empty)
        {
            focusHighlightColor = CibaColor.HexStrToColor(focusHighlightColorStr);
        }
        if (focusLightColorStr != null && focusLightColorStr != string.Empty)
        {
            focusLightColor = CibaColor.HexStrToColor(focusLightColorStr);
        }
    }
    public static bool Init()
    {
        try
        {
            factions = new Dictionary<int, InfoFaction>();

            string factionPath = "Data/Info/Faction";
            CibaResourceManager.instance.LoadAllXmlData<InfoFaction>(factionPath, delegate(string n, InfoFaction d) {
                // An entry named 3 becomes faction 3. A name that is not an integer, or a repeated
                // id, throws and ends the whole load.
                d.faction = int.Parse(n);
                d._Init();
                factions.Add(d.faction, d);
            }, true); 
  
        }
        catch (System.Exception ex)
        {
            CibaLog.Error("InfoFaction Init fail: " + ex.Message, ex.StackTrace);
            // On any failure the partly filled table is dropped, so factions ends up either fully
            // loaded or null. This differs from the per-entry skipping used for bullets and
            // models.
            factions = null;
            return false;
        }
        return true;
    }

}
