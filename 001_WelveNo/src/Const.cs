/*
 * Holds fixed gameplay numbers, player id values, and rich-text format strings for showing
 * attribute bonuses. AttributeText builds a localized attribute label, adding a value after a
 * space when one is given.
 */
using System;
using UnityEngine;

public class Const
{
    /// <summary>
    /// A position far off the playfield.
    /// </summary>
    public static Vector3 FAR_AWAY = new Vector3(99999, 99999, 0);

    public const int CAST_HIT_CACHE_COUNT = 256;

    public const int PREFAB_UNIT_ID = 99999;

    public const string NONE_EFFECT = "NONE";

    public const float LAB_PART_RETURN_SPEED = 500f;
    public const float LAB_ROTATE_SPEED = 180f;

    public const float FLOAT_DIFF_TUNE = 0.001f;

    public const float BATTLE_DEFENCE_CALC_FACTOR = 200;

    public const int MAX_LEVEL = 60;

    public const int BILL_TO_MONEY_EXCHANGE_RATE = 0;

    public const float SELL_CUT_RATE = 0.5f;

    public const int FRAGMENTS_COUNT = 6;
    public const int FRAGMENT_GEN_PROB = 25;
    public const int FRAGMENT_SHOWONLY_GEN_PROB = 25;

    #region enum
    //player align
    public const int PLAYERID_NOREG = -1;
    public const int PLAYERID_MAIN_PLAYER = 0;
    #endregion

    public static string AttributeText(string attrName,string value)
    {
        // Looks up the name in the Attribute table of core localization and joins the value after
        // one space.
        return CibaLocalization.GetCore("Attribute", attrName) + " " + value;
    }

    public static string AttributeText(string attrName)
    {
        return CibaLocalization.GetCore("Attribute", attrName);
    }

    /// <summary>
    /// Unity rich-text color tags around a string.Format slot; {0} receives the amount.
    /// </summary>
    public const string CHAR_ADD_FORMAT_STR = "<color=#00ff00ff>(+{0})</color>";
    public const string CHAR_ADDPERCENT_FORMAT_STR = "<color=#00ff00ff>(+{0}%)</color>";
    public const string CHAR_SUB_FORMAT_STR = "<color=#00ff00ff>(-{0})</color>";

    /// <summary>
    /// Only the brackets and the second amount are colored; {0} and {1} are filled by
    /// string.Format.
    /// </summary>
    public const string BASE_CHAR_ADD_FORMAT_STR = "<color=#00ff00ff>(</color>+{0}<color=#00ff00ff>+{1})</color>";
    public const string BASE_CHAR_ADDPERCENT_FORMAT_STR = "<color=#00ff00ff>(</color>+{0}%<color=#00ff00ff>+{1}%)</color>";
    
    public const string BASE_ADD_FORMAT_STR = "(+{0})";
    public const string BASE_ADD_ADDPERCENT_FORMAT_STR = "(+{0})%";

}
