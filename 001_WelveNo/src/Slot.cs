/*
 * Marks a mount point on a unit and also runs in the editor. slotEnable sets which part sub-types
 * it accepts, range and rotate give the arc it covers, and partPlugin is the part plugged into it.
 * ShowInLayer filters slots by editor layer, and MC_SlotCreateCollider gives the slot a 16×16 box
 * collider on layer 30 so it can be picked in the editor. ShowRange creates a SlotRangeShow child
 * on first use to draw the arc; HideRange hides it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Slot : MonoBehaviour
{
    const int SlotInEditorLay = 30;
    /// <summary>
    /// Layer mask with only bit 30 set.
    /// </summary>
    const int SlotInEditorLayMask = (1 << SlotInEditorLay);
    public const float SLOT_RADIUS = 8;

    public PartSub slotEnable = PartSub.WeaponLight;

    public SlotShowPosition showPosition;
    /// <summary>
    /// Width of the arc in degrees, centred on rotate, used by SlotRangeShow to build its fan.
    /// </summary>
    public float range = 90;
    public float rotate;

    [HideInInspector]
    public Part partPlugin;



    // 只编辑状态有效，显示用
    private SlotRangeShow _rangeShow;

    /// <summary>
    /// Weapon accepts both light and heavy weapons, and Defence accepts the shield generator and
    /// all three armour sides; any other layer shows no slot.
    /// </summary>
    public bool ShowInLayer(SlotLayer slotLayer)
    {
        switch (slotLayer)
        {
            case SlotLayer.Weapon: return slotEnable == PartSub.WeaponHeavy || slotEnable == PartSub.WeaponLight;
            case SlotLayer.Module: return slotEnable == PartSub.ModuleNormal;
            case SlotLayer.ModuleSkill: return slotEnable == PartSub.ModuleSkill;
            case SlotLayer.Defence: return slotEnable == PartSub.ShieldGen
                    || slotEnable == PartSub.ArmorBack
                    || slotEnable == PartSub.ArmorLeft
                    || slotEnable == PartSub.ArmorRight;
        }
        return false;
    }

    public void MC_SlotCreateCollider()
    {
        // Returns early when a box collider already exists, so repeated calls never stack
        // colliders.
        if (gameObject.GetComponent<BoxCollider2D>() != null)
            return;
        BoxCollider2D BCollider2D = gameObject.AddComponent<BoxCollider2D>();
        BCollider2D.size = new Vector2(16, 16);
        BCollider2D.offset = Vector2.zero;
        gameObject.layer = SlotInEditorLay;
    }

    public void ShowRange()
    {
        if (_rangeShow == null)
        {
            // The prefab is loaded and instantiated only once; later calls just run Show again.
            var o = CibaResourceLoad.LoadAsset<GameObject>("Prefab/UnitMisc/SlotRangeShow");
            var go = Instantiate(o);
            // Parenting it at zero local position and unit scale keeps the arc fixed on the slot.
            go.transform.parent = this.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            _rangeShow = go.GetComponent<SlotRangeShow>();
            _rangeShow.Init(this);
        }
        _rangeShow.Show();
    }

    public void HideRange(bool fade)
    {
        if (_rangeShow != null)
        {
            _rangeShow.Hide(fade);
        }
    }

    public void MC_SlotShow(Part p)
    {
    }

    public bool PluginTest(Part p)
    {
        var extend = p.GetComponent<Extend>();

        var weapon = p.GetComponent<Weapon>();
        return false;
    }

    public bool couldModifyRotate()
    {
        return false;
    }

    public void Awake()
    {
        // Any 2D collider starts disabled when the object wakes. MC_SlotCreateCollider returns
        // early if a box collider is already there, so it does not turn it back on.
        if (GetComponent<Collider2D>() != null)
        {
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
