/*
 * Pops floating battle text such as damage, healing, shield gains and status names above units,
 * keeping one pool of reusable BattleTextPop objects per display type. The public draw methods
 * pick a type index from the event kind and the affected faction, check the pop-text options and
 * the in-battle flag, then fetch a pop through _Get and call its Show. Free hides a pop and
 * returns it to the pool for its own type index, so each pooled object keeps the color it was
 * given when first created. Init must run before any draw, because it creates the pool lists and
 * the parent node.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleTextPopManager
{
	/// <summary>
	/// Each type index selects both a pool in _recycle and a color in colorType, so each constant
	/// must stay below 16 and match the order of both arrays. The _1 variants serve Common.faction1
	/// and the _2 variants any other faction.
	/// </summary>
	private const int DAMAGE_1 = 0;
	private const int DAMAGE_2 = 1;
	private const int DAMAGE_ON_SHIELD_1 = 2;
	private const int DAMAGE_ON_SHIELD_2 = 3;
	private const int HP_ADD_1 = 4;
	private const int HP_ADD_2 = 5;
	private const int SHIELD_ADD_1 = 6;
	private const int SHIELD_ADD_2 = 7;
	private const int GOOD_STATE_1 = 8;
	private const int GOOD_STATE_2 = 9;
	private const int BAD_STATE_1 = 10;
	private const int BAD_STATE_2 = 11;
	private const int DAMAGE_ON_ARMOR_1 = 12;
	private const int DAMAGE_ON_ARMOR_2 = 13;
	private const int OTHER = 14;
	private const int NO_SPECIFIED = 15;

	/// <summary>
	/// A pop takes its color from this array only when it is first instantiated, not when it is
	/// reused.
	/// </summary>
	private static Color[] colorType = new Color[] {
		Color.red,
		Color.cyan,
		new Color( 1.0f , 0.4862745f , 0.4862745f ),
		new Color( 0.6588235f , 0.9803922f , 0.9921569f ),
		new Color( 0.2352941f , 0.6313726f , 1.0f ),
		Color.green,
		new Color( 0.5372549f , 0.6823530f , 1.0f ),
		new Color( 0.5647059f , 1.0f , 0.5647059f ),
		Color.cyan,
		Color.red,
		Color.red,
		Color.cyan,
		new Color( 1.0f , 0.4862745f , 0.4862745f ),
		new Color( 0.6588235f , 0.9803922f , 0.9921569f ),
		Color.yellow,
		Color.white,
	};

	/// <summary>
	/// One free list per type index, holding hidden pops that wait for reuse; the slots stay null
	/// until Init fills them.
	/// </summary>
	private static LinkedList<BattleTextPop>[] _recycle = new LinkedList<BattleTextPop>[16];

	private static GameObject _numberType;
	private static GameObject _node;

	public BattleTextPopManager()
	{
	}

    /// <summary>
    /// Reuses the oldest freed pop of this type if there is one, turning back on the renderer that
    /// Free switched off. Otherwise it loads the Number prefab on first need, instantiates it under
    /// the NumberDraw node and stamps the type index and color. Reused pops skip the stamping,
    /// which works because Free only files a pop under the index it was created with.
    /// </summary>
    private static BattleTextPop _Get(int idx)
    {
        BattleTextPop ret;
        if (_recycle[idx].Count > 0) {
            ret = _recycle[idx].First.Value;
            _recycle[idx].RemoveFirst();
            ret.meshRenderer.enabled = true;
            return ret;
        }
        if (_numberType == null) {
            _numberType = CibaResourceLoad.LoadAsset<GameObject>("Prefab/BattleMisc/Number");
        }
        GameObject obj = GameObject.Instantiate(_numberType) as GameObject;
        obj.transform.parent = _node.transform;

        ret = obj.GetComponent<BattleTextPop>();
        ret.typeIndex = idx;
        ret.textMesh.color = colorType[idx];

        return ret;
    }

    public static void Free(BattleTextPop text)
    {
        // The pop is appended at the back, and _Get takes from the front, so pops are reused in
        // the order they were freed.
        text.meshRenderer.enabled = false;
        text.transform.position = Const.FAR_AWAY;
        _recycle[text.typeIndex].AddLast(text);
    }

    public static void Init() {
        GameObject misc = GameObject.Find("Misc");
        if (misc == null) {
            misc = new GameObject("Misc");
        }
        GameObject go = new GameObject("NumberDraw");
        go.transform.SetParent(misc.transform);
        _node = go;

        // Calling Init again empties every pool and parents later pops under the newly created
        // holder.
        for (int i = 0; i < _recycle.Length; i++)
        {
            if (_recycle[i] == null) {
                _recycle[i] = new LinkedList<BattleTextPop>();
            }
            else {
                _recycle[i].Clear();
            }
        }
    }

    /// <summary>
    /// The int is shown as its decimal text. Nothing is drawn when battleShowPopText is off or, as
    /// checked inside _Draw, when no battle is running.
    /// </summary>
    public static void DrawDamageUnit(int number , int damagedFaction , Vector3 p , bool crit, float referenceSize = -1f)
    {
        if ((bool)VSOption.battleShowPopText == false) {
            return;
        }

        if (damagedFaction == Common.faction1) {
            _Draw(DAMAGE_1 , number , p , crit, referenceSize);
        }
        else {
            _Draw(DAMAGE_2 , number , p , crit, referenceSize);
        }
    }

    public static void DrawDamageShield(int number, int damagedFaction, Vector3 p , bool crit, float referenceSize = -1f)
    {
        if ((bool)VSOption.battleShowPopText == false) {
            return;
        }

        if (damagedFaction == Common.faction1) {
            _Draw(DAMAGE_ON_SHIELD_1 , number, p , crit, referenceSize);
        }
        else {
            _Draw(DAMAGE_ON_SHIELD_2 , number , p , crit, referenceSize);
        }
    }

	public static void DrawDamageArmor(int number, int damagedFaction, Vector3 p , bool crit, float referenceSize = -1f)
	{
		if ((bool)VSOption.battleShowPopText == false) {
			return;
		}

		if (damagedFaction == Common.faction1) {
			_Draw(DAMAGE_ON_SHIELD_1 , number, p , crit, referenceSize);
		}
		else {
			_Draw(DAMAGE_ON_SHIELD_2 , number , p , crit, referenceSize);
		}
	}

    /// <summary>
    /// The number gets a plus prefix, so 30 shows as "+30".
    /// </summary>
    public static void DrawAddHp(int number, int addedFaction, Vector3 p , bool crit, float referenceSize = -1f)
    {
        if ((bool)VSOption.battleShowPopText == false) {
            return;
        }

        if (addedFaction == Common.faction1) {
            _Draw(HP_ADD_1 , "+"+number , p , crit, referenceSize);
        }
        else {
            _Draw(HP_ADD_2 , "+" + number , p , crit, referenceSize);
        }
    }

    public static void DrawAddShield(int number, int addedFaction, Vector3 p , bool crit, float referenceSize = -1f)
    {
        if ((bool)VSOption.battleShowPopText == false) {
            return;
        }

        if (addedFaction == Common.faction1) {
            _Draw(SHIELD_ADD_1 , "+" + number , p , crit, referenceSize);
        }
        else {
            _Draw(SHIELD_ADD_2 , "+" + number , p , crit, referenceSize);
        }
    }

    /// <summary>
    /// 移动设备上头顶文字显示
    /// </summary>
    /// <param name="number">Number.</param>
    /// <param name="faction">Faction.</param>
    /// <param name="p">P.</param>
    /// <param name="showOutline">If set to <c>true</c> show outline.</param>
    /// <param name="referenceSize">Reference size.</param>
    public static void DrawBadState(string number, int faction, Vector3 p , bool showOutline, float referenceSize = -1f)
    {
        // State texts are gated by battleShowPopStateText instead of the pop-text option, and they
        // are always drawn as non-critical.
        if ((bool)VSOption.battleShowPopStateText == false) {
            return;
        }

        if (faction == Common.faction1) {
            _Draw(BAD_STATE_1, number, p, false, referenceSize);
        } else {
            _Draw(BAD_STATE_2 , number , p , false, referenceSize);
        }
    }
    /// <summary>
    /// 移动设备上头顶文字显示
    /// </summary>
    /// <param name="number">Number.</param>
    /// <param name="faction">Faction.</param>
    /// <param name="p">P.</param>
    /// <param name="showOutline">If set to <c>true</c> show outline.</param>
    /// <param name="referenceSize">Reference size.</param>
    public static void DrawGoodState(string number, int faction, Vector3 p , bool showOutline, float referenceSize = -1f)
    {
        if ((bool)VSOption.battleShowPopStateText == false) {
            return;
        }

        if (faction == Common.faction1) {
            _Draw(GOOD_STATE_1, number, p, false, referenceSize);
        } else {
            _Draw(GOOD_STATE_2 , number , p , false, referenceSize);
        }
    }

    /// <summary>
    /// Draw and DrawPunch skip the pop-text options, use the NO_SPECIFIED pool and pass the
    /// caller's color to the pop, but still do nothing outside battle.
    /// </summary>
    public static void Draw(string text , Color color , Vector3 p , bool crit, float referenceSize = -1f)
    {
        if (Common.isInBattle == false) {
            return;
        }

        BattleTextPop bt = _Get(NO_SPECIFIED);
        bt.Show(p, crit, text, color, referenceSize);
    }

    public static void DrawPunch(string text , Color color , Vector3 p, float referenceSize = -1f)
    {
        if (Common.isInBattle == false) {
            return;
        }

        BattleTextPop bt = _Get(NO_SPECIFIED);
        bt.ShowPunch(p, text, color, referenceSize);
    }

    private static void _Draw(int typeIndex, int number , Vector3 p , bool crit, float referenceSize)
    {
        if (Common.isInBattle == false) {
            return;
        }

        BattleTextPop bt = _Get(typeIndex);
        // string.Empty + number yields the decimal text, so 250 becomes "250".
        bt.Show(p, crit, string.Empty + number, referenceSize);
    }

    private static void _Draw(int typeIndex, string text , Vector3 p , bool crit, float referenceSize)
    {
        if (Common.isInBattle == false) {
            return;
        }

        BattleTextPop bt = _Get(typeIndex);
        bt.Show(p, crit, text, referenceSize);
    }
}
