/*
 * Gives each player id a unit layer (8 plus id) and a flyer layer (18 plus id); Init must run
 * before GetLayer, otherwise the slots are null.
 */
using UnityEngine;


public class LayerManager
{
    public const int LAYER_COUNT = 6;

    const int UNIT_LAYER_START_NO = 8, FLYER_LAYER_START_NO = 18, OTHER_FLYER_LAYER = 31;

    /// <summary>
    /// 0x3f00 sets bits 8 to 13 and 0xFC0000 sets bits 18 to 23, matching the six layers Init
    /// creates.
    /// </summary>
    public const int ALL_UNIT_LAYER_MASH = 0x3f00, ALL_FLYER_LAYER_MASH = 0xFC0000;

    static FactionLayer[] layers = new FactionLayer[LAYER_COUNT];
    //0은 -1로 써도됨.

    static bool _init = false;

    public static void Init()
    {
        if (_init)
            return;

        for (int i = 0; i < LAYER_COUNT; i++)
        {
            layers[i] = new FactionLayer()
            {
                flyerLayer = FLYER_LAYER_START_NO + i,
                unitLayer = UNIT_LAYER_START_NO + i,
            };
        }
        _init = true;
    }

    public static int GetDefaultUnitLayer()
    {
        return UNIT_LAYER_START_NO;
    }

    public static int GetOtherFlyerLayer()
    {
        return OTHER_FLYER_LAYER;
    }

    public static FactionLayer GetLayer(Unit unit)
    {
        return GetLayer(unit.playerId);
    }

    public static FactionLayer GetLayer(int playerId)
    {
        // Id -1 shares slot 0; other ids must be 0 to 5 or indexing throws.
        if (playerId == -1)
            return layers[0];

        return layers[playerId];
    }
}

public class FactionLayer
{
    public int unitLayer, flyerLayer;
    public int unitMask { get { return 1 << unitLayer; } }
    //전체에서 자신이 속한 유닛을 제외하고 다 표시된다.
    public int oppUnitMask { get { return LayerManager.ALL_UNIT_LAYER_MASH - unitMask; } }

}
