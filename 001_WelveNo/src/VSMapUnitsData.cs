/*
 * Holds a list of map units tagged as player, mission or pirate. Init seeds the list with a single
 * player entry at the origin, and the player property finds that entry by scanning.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

[XmlRoot("VSMapUnits")]
public class VSMapUnitsData
{
    public enum Type
    {
        //玩家
        Player,

        //主线关卡
        Mission,

        //海盗
        Pirate,
    }

    public class MapUnit
    {
        [XmlElement]
        public Type type;

        [XmlElement]
        public int palentId;

        [XmlElement]
        public Vector2 position;

        [XmlElement]
        public float angle;

        [XmlElement]
        public string unitName;

        [XmlElement]
        public int missionId;

        [XmlElement]
        public int faction;
    }

    public const string filename = "VSMapUnits.xml";

    [XmlElement("MapUnit")]
    public List<MapUnit> list = new List<MapUnit>();

    public void Save()
    {
    }

    [XmlIgnore]
    public MapUnit player
    {
        // Returns the first Player entry in list order, or null when there is none.
        get
        {
            foreach (var i in list)
            {
                if (i.type == Type.Player)
                    return i;
            }

            return null;
        }
    }

    /// <summary>
    /// Init does not clear list, so a second call adds another player entry, which the player
    /// property will not return.
    /// </summary>
    public void Init()
    {
        MapUnit player = new MapUnit();
        player.palentId = 0;
        player.faction = 1;
        player.position = Vector2.zero;
        player.unitName = "Human_BattleShip";
        player.type = Type.Player;
        list.Add(player);

        AddMissionUnit(1);
    }

    public void MapCheck()
    {
    }

    public void AddMissionUnit(int missionId)
    {
    }
}
