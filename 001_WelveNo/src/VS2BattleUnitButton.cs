/*
 * Buy button for one unit slot of a VS2PlayerBuilding. The player taps or holds to pick a count,
 * then drags a preview of the unit onto a channel area to order the build. A small state machine
 * drives it: a press moves None to SelectCount when one unit is affordable, and further taps or
 * holding add one each. Beginning a drag with a nonzero count moves to Drag, and ending the drag
 * calls building.CreateUnit and returns to None. Update runs the hold-repeat and post-release
 * timers and refreshes the labels and frame. Init must run first, because Update and CanBuild read
 * the building.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// 购买单位按钮.
/// </summary>
public class VS2BattleUnitButton : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler,IBeginDragHandler,IEndDragHandler
{
    public Image imageIcon;
    public Image imageFrame;
    public Image imageMask;
    public Sprite spriteNormal;
    public Sprite spriteNoPoint;
    public Sprite spriteHighlight;
    public Text textPoint;
    public Color colorBuildPoint;
    public Color colorSkillPoint;
    public Text textBuildCount;
    public Text textLimitCounter;

    private VS2PlayerBuilding building;
    private int buildPoint;
    private int buildSkillPoint;
    private GameObject superUnit;
    private string unitName;
    /// <summary>
    /// Hidden preview of the unit that follows the pointer while dragging; it stays null when the
    /// slot is empty.
    /// </summary>
    private Unit unitShow;
    private TextMesh textBuildCountOnUnit;

    private int unitIdx;
    private State _state = State.None;
    /// <summary>
    /// Channel index under the dragged preview, or -1 when the preview is over no channel.
    /// </summary>
    private int _curSelectWay = -1;
    /// <summary>
    /// Number of units queued for this build; it is 0 outside SelectCount and Drag.
    /// </summary>
    private int _buildCount = 0;
    private float _findSuperTimer = 0;
    /// <summary>
    /// These timers are in seconds of scaled time, and -1 (or any non-positive value) means off.
    /// </summary>
    private float _pointerUpWaitTimer = 0;
    private float _startPressTimer = 0;
    private float _pressAddTimer = 0;

    private void Start()
    {
        // The frame alpha pulses toward 0.5 over one second and back, looping forever.
        imageFrame.DOFade(.5f, 1).SetLoops(-1, LoopType.Yoyo);
    }

    public void Init(VS2PlayerBuilding building,int idx,int faction)
    {
        this.building = building;
        this.unitIdx = idx;

        // An empty slot shows a placeholder icon and no cost, and turning off the raycast target
        // stops this Image from taking pointer hits.
        if (building.unitInfos[idx] == null)
        {
            textPoint.text = string.Empty;
            this.imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "None");
            this.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            this.unitName = building.unitInfos[idx].name;

            this.buildPoint = VSUnitConfigDefine.Get(unitName).buildPoint;
            this.buildSkillPoint = VSUnitConfigDefine.Get(unitName).buildSkillPoint;

            this.imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/UnitIcon", this.unitName);

            // Whichever cost is larger is the one shown and charged, and CanBuild uses the same
            // test; a tie counts as a skill-point unit.
            if (this.buildPoint > this.buildSkillPoint)
            {
                this.textPoint.text = this.buildPoint.ToString();
                this.textPoint.color = this.colorBuildPoint;
            }
            else
            {
                this.textPoint.text = this.buildSkillPoint.ToString();
                this.textPoint.color = this.colorSkillPoint;
            }

            // The preview is created hidden at z -9, and its renderers move to the UIInGame
            // sorting layer so it draws above the battlefield while dragged.
            this.unitShow = UnitManager.CreateSimpleUnitNoReg(VSBattle.player0, this.unitName, 1, 0);
            this.unitShow.mainFrame.enabled = false;
            this.unitShow.gameObject.layer = 0;
            this.unitShow.gameObject.SetActive(false);
            this.unitShow.transform.position = new Vector3(0, 0, -9);
            this.unitShow.transform.up = Vector3.up;
            Renderer[] rs = this.unitShow.GetComponentsInChildren<Renderer>();
            foreach (var r in rs)
            {
                r.sortingLayerName = "UIInGame";
            }
            if (this.unitShow.shield != null)
            {
                this.unitShow.shield.gameObject.SetActive(false);
            }

            GameObject pfb = CibaResourceLoad.LoadAsset<GameObject>("Prefab/BattleMisc/UnitBuildCount");
            GameObject go = GameObject.Instantiate(pfb);
            textBuildCountOnUnit = go.GetComponent<TextMesh>();
            textBuildCountOnUnit.text = string.Empty;
            go.GetComponent<Renderer>().sortingLayerName = "UIInGame";
            go.transform.SetParent(this.unitShow.transform);
            // The count label is parented to the preview so it moves with it, offset 110 units
            // past the upper-right corner of the preview's bounds.
            go.transform.localPosition = new Vector3(this.unitShow.bound.max.x + 110 , this.unitShow.bound.max.y + 110, 0);
        }
    }

    public void OnDrag(PointerEventData data)
    {
        if (_state == State.Drag)
        {
            // The preview sits 400 world units above the finger so it stays visible, and the
            // channel test uses that raised point, not the touch point.
            Vector3 mpBotm = Camera.main.ScreenToWorldPoint(data.position);
            Vector3 mpMid = mpBotm + new Vector3(0,400,0);

            this.unitShow.transform.position = CibaMath.Z(mpMid,-9);

            VS2BattleMain.instance.uiPlay.ShowChannelAreas();

            // This is reset every frame, so moving off every channel area clears the target; only
            // colliders on layer 28 count.
            this._curSelectWay = -1;
            var col = Physics2D.OverlapPoint(mpMid, 1 << 28);
            if (col != null && col.GetComponent<VS2ChannelArea>())
            {  
                col.GetComponent<VS2ChannelArea>().Highlight(true);
                _curSelectWay = col.GetComponent<VS2ChannelArea>().channelIdx;
            }
        }
    }

    public void OnEndDrag(PointerEventData data)
    {
        Vector3 mp = Camera.main.ScreenToWorldPoint(data.position);
        if (_state == State.Drag)
        {
            if (_curSelectWay >= 0)
            {
                // Dropping outside every channel area builds nothing but still clears the count.
                // mp.x equals the preview's x, because only y is offset.
                building.CreateUnit(unitIdx, _curSelectWay, _buildCount, mp.x);
            }

            _buildCount = 0;
            this.unitShow.gameObject.SetActive(false);
            _state = State.None;

            VS2BattleMain.instance.uiPlay.HideChannelAreas();
        }
    }

    public void OnBeginDrag(PointerEventData data)
    {
        // A drag only starts from a selection with a count. A drag begun from None is ignored, and
        // OnDrag and OnEndDrag then do nothing because the state is not Drag.
        if (_buildCount > 0)
        {
            _state = State.Drag;

            this.unitShow.gameObject.SetActive(true);
            this.textBuildCountOnUnit.text = this._buildCount.ToString();

            Vector3 mpBotm = Camera.main.ScreenToWorldPoint(data.position);
            Vector3 mpMid = mpBotm + new Vector3(0,400,0);

            this.unitShow.transform.position = CibaMath.Z(mpMid,-9);

            _curSelectWay = -1;
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (_state == State.SelectCount)
        {
            // Releasing starts a 0.5 s grace period and stops hold-repeat. A new press cancels the
            // grace period, and a drag leaves SelectCount so the timer no longer runs; otherwise
            // Update drops the selection.
            _pointerUpWaitTimer = 0.5f;
            _pressAddTimer = -1;
            _startPressTimer = -1;
        }
    }
    /// <summary>
    /// Checks whether count units are affordable in the slot's cost currency. Example: buildPoint
    /// 30, buildSkillPoint 0 and count 3 need building.point of at least 90. The skill-point path
    /// also fails while building.IsLimit(unitIdx) is true.
    /// </summary>
    public bool CanBuild(int count)
    {
        if (buildPoint > buildSkillPoint)
        {
            if (buildPoint*count <= building.point)
            {
                return true;
            }
        }
        else
        {
            if (buildSkillPoint*count <= building.skillPoint && !building.IsLimit(unitIdx))
            {
                return true;
            }
        }

        return false;
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (_state == State.None)
        {
            // An unaffordable press leaves the state at None, and the press timer set below then
            // has no effect, since Update runs timers only in SelectCount.
            if (CanBuild(1))
            {
                _state = State.SelectCount;
                this._buildCount = 1;
                VSAudioPlayer.PlayOneShot(VSAudio.UIUnitAdd);
                _pointerUpWaitTimer = -1;
            }
            VS2BattleMain.instance.uiPlay.ClearState(this);

            // Holding for 0.2 s starts auto-adding; -1 keeps repeat off until then.
            _startPressTimer = 0.2f;
            _pressAddTimer = -1;
        }
        else if (_state == State.SelectCount)
        {
            // Each further tap adds one if the larger count is affordable, and it cancels a
            // pending release reset.
            if (CanBuild(this._buildCount + 1))
            {
                this._buildCount++;
                VSAudioPlayer.PlayOneShot(VSAudio.UIUnitAdd);
            }
            _pointerUpWaitTimer = -1;
            VS2BattleMain.instance.uiPlay.ClearState(this);

            _startPressTimer = 0.2f;
            _pressAddTimer = -1;
        }
    }

    /// <summary>
    /// Drops a selection or drag back to None, and a drag also hides the preview and channel areas.
    /// In None it does nothing.
    /// </summary>
    public void ClearState()
    {
        if (_state == State.SelectCount)
        {
            _state = State.None;
            _buildCount = 0;
        }
        else if (_state == State.Drag)
        {
            _buildCount = 0;
            this.unitShow.gameObject.SetActive(false);
            _state = State.None;

            VS2BattleMain.instance.uiPlay.HideChannelAreas();
        }
    }
    private void Update()
    {
        bool highlight = false;
        if (_state == State.SelectCount)
        {
            this.textBuildCount.text = this._buildCount.ToString();
            highlight = true;

            // Release grace timer: once it crosses zero, the selection is discarded.
            if (_pointerUpWaitTimer > 0)
            {
                _pointerUpWaitTimer -= Time.deltaTime;
                if (_pointerUpWaitTimer < 0)
                {
                    _state = State.None;
                    _buildCount = 0;
                }
            }

            // When the 0.2 s press delay runs out, repeat is armed at 0. Example: holding for 0.5
            // s adds one at the press and about one each at 0.3, 0.4 and 0.5 s, giving 4 if all
            // are affordable.
            if (_startPressTimer > 0)
            {
                _startPressTimer -= Time.deltaTime;
                if (_startPressTimer < 0)
                {
                    _startPressTimer = 0;
                    _pressAddTimer = 0;
                }
            }

            if (_pressAddTimer >= 0)
            {
                _pressAddTimer += Time.deltaTime;
                if (_pressAddTimer > 0.1f)
                {
                    if (CanBuild(this._buildCount + 1))
                    {
                        this._buildCount++;
                        VSAudioPlayer.PlayOneShot(VSAudio.UIUnitAdd);
                    }
                    _pressAddTimer = 0;
                }
            }
        }
        else
        {
            this.textBuildCount.text = string.Empty;
        }

        if (_state == State.Drag)
        {
            highlight = true;
        }

        // A limit of 0 hides the counter; otherwise it reads used/limit, e.g. 2/5.
        if (this.building.unitLimitCount[this.unitIdx] == 0)
        {
            this.textLimitCounter.text = string.Empty;
        }
        else
        {
            this.textLimitCounter.text = this.building.unitLimitCounter[this.unitIdx] + "/" + this.building.unitLimitCount[this.unitIdx];
        }

        // Otherwise the frame fades back to full alpha and shows whether one unit is affordable.
        if (highlight)
            this.imageFrame.sprite = spriteHighlight;
        else
        {
            this.imageFrame.DOFade(1,0.1f);
            if (CanBuild(1))
            {
                this.imageFrame.sprite = spriteNormal;   
            }
            else
            {
                this.imageFrame.sprite = spriteNoPoint;   
            }
        }
    }

    enum State
    {
        SelectCount,
        Drag,
        None,
    }
}
