/*
 * Drives the custom-unit button, where the player drags from the button onto a lane to deploy the
 * building's custom unit. Init stores the building, creates a hidden placement preview and starts
 * the frame pulse. It must run before Update or any drag handler, since they all read `building`.
 * While dragging, the preview follows 400 world units above the pointer, and a layer-28 point test
 * records the lane under it. On release, a unit is created in that lane if one was found. Update
 * picks the icon, count text and cooldown mask from the building's state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class VS2BattleCustomUnitButton : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public Image imageFrame;
    public Image imageIcon;
    public Image imageCDMask;

    public Sprite spriteNormal;
    public Sprite spriteNoPoint;
    public Sprite spriteHighlight;
    public Text textCount;

    private GameObject buildShow;

    private VS2PlayerBuilding building;

    private enum State
    {
        SelectCount,
        Drag,
        None,
    }

    /// <summary>
    /// Holds the lane index under the preview, or -1 when the preview is over no lane. It is reset
    /// on every drag event, so moving off a lane clears the choice.
    /// </summary>
    private int _curSelectWay = -1;
    private int _currentId = -1;

    private void _SetUnit(int unitId)
    {
        // The check skips reloading the sprite on every frame. Because `_currentId` starts at -1,
        // the first call always loads.
        if (_currentId == unitId)
            return;

        _currentId = unitId;

        // Ids of zero or below show the shared "None" icon instead of a unit icon.
        if(unitId > 0)
        {
            var unitName = WorldData.customUnits.Get(unitId).GetUnitName(WorldData.player);
            imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CustomUnitIcon", unitName);
        }
        else
        {
            imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon","None");
        }
    }

    public void Init(VS2PlayerBuilding building, int faction)
    {
        this.building = building;
        var buildShow = CibaResourceLoad.LoadAsset<GameObject>("Prefab/BattleMisc/UnitBuildShow");
        this.buildShow = Instantiate(buildShow);
        this.buildShow.gameObject.SetActive(false);
        this.buildShow.transform.position = new Vector3(0, 0, 0);
        this.buildShow.transform.up = Vector3.up;

        // The fade yoyos forever (-1 loops) between the current alpha and 0.5, one second each
        // way.
        imageFrame.DOFade(0.5f, 1).SetLoops(-1, LoopType.Yoyo);
        _SetUnit(building.currentCustomUnitId);
    }

    private bool beginDrag;

    public void OnDrag(PointerEventData data)
    {
        if (!beginDrag)
            return;

        var pos = Camera.main.ScreenToWorldPoint(data.position);

        var endPos = CibaMath.Z0(pos + new Vector3(0, 400, 0));
        buildShow.transform.position = endPos;

        VS2BattleMain.instance.uiPlay.ShowChannelAreas();
        _curSelectWay = -1;

        Vector2 wpos = endPos;
        // The mask 1 << 28 tests only layer 28, so colliders on other layers cannot pick a lane.
        var collider = Physics2D.OverlapPoint(wpos, 1 << 28);
        if (collider != null)
        {
            if (collider.GetComponent<VS2ChannelArea>())
            {
                collider.GetComponent<VS2ChannelArea>().Highlight(true);
                _curSelectWay = collider.GetComponent<VS2ChannelArea>().channelIdx;
            }
        }
    }

    public void OnEndDrag(PointerEventData data)
    {
        if (!beginDrag)
            return;

        var pos = Camera.main.ScreenToWorldPoint(data.position);

        var endPos = CibaMath.Z0(pos + new Vector3(0, 400, 0));
        buildShow.transform.position = endPos;

        // A unit is only created when the drop ends over a lane. Either way the preview and lane
        // overlays are hidden afterwards. The x passed is the pointer's own x, since the preview
        // offset only shifts y.
        if (_curSelectWay >= 0)
        {
            building.CreateCustomUnit(_curSelectWay, pos.x);
        }

        buildShow.gameObject.SetActive(false);
        VS2BattleMain.instance.uiPlay.HideChannelAreas();

        beginDrag = false;
    }

    public void OnBeginDrag(PointerEventData data)
    {
        // A drag that starts while the unit is not ready leaves `beginDrag` false, so the later
        // drag and end events do nothing.
        if (building.isCustomUnitReady)
        {
            buildShow.gameObject.SetActive(true);
            var pos = Camera.main.ScreenToWorldPoint(data.position);

            var endPos = CibaMath.Z0(pos + new Vector3(0, 400, 0));
            buildShow.transform.position = endPos;

            _curSelectWay = -1;
            beginDrag = true;
        }
    }

    void Update()
    {
        _SetUnit(building.currentCustomUnitId);

        textCount.text = building.currentCustomUnitCount + "/" + building.customUnitCount;

        // The states are checked in priority order: no unit, unit already joined, ready, then
        // still charging. The first match sets the visuals and returns.
        if (building.isNoneCustomUnit)
        {
            imageCDMask.fillAmount = 0;
            imageFrame.sprite = spriteNoPoint;

            return;
        }

        if (building.isCustomUnitJoined)
        {
            imageCDMask.color = new Color(0, 0.8f, 1f, 0.4f);
            imageCDMask.fillAmount = 1;
            imageFrame.sprite = spriteHighlight;
            return;
        }

        if (building.isCustomUnitReady)
        {
            if (beginDrag)
            {
                imageCDMask.color = new Color(0, 0.8f, 1f, 0.4f);
                imageCDMask.fillAmount = 1;
                imageFrame.sprite = spriteHighlight;
            }
            else
            {
                imageCDMask.fillAmount = 0;
                imageFrame.sprite = spriteNormal;
                imageFrame.DOFade(1, 0.1f);
            }

            return;
        }

        {
            imageFrame.sprite = spriteNoPoint;
            //灰色
            imageCDMask.color = new Color(0.15f, 0.15f, 0.15f, 0.7f);
            // While charging, the grey mask fill follows the building's ratio, assumed to run from
            // 0 to 1.
            imageCDMask.fillAmount = building.custsomUnitRatio;
            imageFrame.DOFade(1, 0.1f);
            return;
        }
    }
}
