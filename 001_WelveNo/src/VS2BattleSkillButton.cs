/*
 * Drives the skill button. Init loads the skill icon, falling back to "None", and creates a hidden
 * cast preview. Click-type skills cast on pointer down when ready. WayPoint and Position skills
 * are cast by dragging from the button onto a lane. The preview follows 400 world units above the
 * pointer, and a layer-28 point test finds the lane. On release, WayPoint skills take that lane
 * and Position skills take the drop point before Cast runs. Update shows the dragging, cooling,
 * ready or unavailable state on the frame and mask. With no skill, every handler returns at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VS2BattleSkillButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public Image imageIcon;
    public Image imageFrame;
    public Image imageCDMask;

    public Sprite spriteNormal;
    public Sprite spriteNoPoint;
    public Sprite spriteHighlight;

    public Text textSkillPoint;

    VS2PlayerBuilding building;
    BaseSkill skill;
    GameObject skillCastShow;

    bool beginDrag;

    /// <summary>
    /// Holds the lane under the preview during a drag, or -1 when there is none. It is reset on
    /// each drag event.
    /// </summary>
    int _curSelectWay = -1;

    public void Init(VS2PlayerBuilding building, BaseSkill skill, int faction)
    {
        this.building = building;
        this.skill = skill;

        // With no skill, the "None" icon is shown and the mask is emptied once here, because
        // Update returns early from then on.
        if (skill != null)
        {
            imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/SkillIcon", skill.name);
            if (imageIcon.sprite == null)
            {
                imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "None");
            }
        }
        else
        {
            imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "None");
            imageCDMask.fillAmount = 0;
        }

        var castShow = CibaResourceLoad.LoadAsset<GameObject>("Prefab/BattleMisc/SkillCastShow");
        skillCastShow = Instantiate(castShow);
        // The preview is put on layer 0 and placed at z -9.
        skillCastShow.gameObject.layer = 0;
        skillCastShow.gameObject.SetActive(false);
        skillCastShow.transform.position = new Vector3(0, 0, -9);
        skillCastShow.transform.up = Vector3.up;

        if (skill != null)
        {
            if (skill.castType == BaseSkill.CastType.Position)
            {
                // Only Position skills show the area ring, with child 0 scaled to the cast radius.
                // A `castRadius` of 150 gives a scale of (150, 150, 1). Other cast types hide the
                // ring.
                skillCastShow.transform.GetChild(0).transform.localScale = new Vector3(skill.castRadius, skill.castRadius, 1);
            }
            else
            {
                skillCastShow.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {

    }

    public void OnDrag(PointerEventData data)
    {
        if (skill == null)
            return;
        if (!beginDrag)
            return;

        if(skill.castType == BaseSkill.CastType.WayPoint || skill.castType == BaseSkill.CastType.Position)
        {
            var pos = Camera.main.ScreenToWorldPoint(data.position);

            var endPos = pos + new Vector3(0, 400, 0);
            skillCastShow.transform.position = CibaMath.Z(endPos, -9);

            VS2BattleMain.instance.uiPlay.ShowChannelAreas();
            _curSelectWay = -1;

            Vector2 wpos = endPos;
            // The mask 1 << 28 tests only layer 28, so only the lane colliders are found.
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
    }

    public void OnEndDrag(PointerEventData data)
    {
        if (skill == null)
        {
            // Clearing `dragging` on the event data ends the drag for a button with no skill.
            data.dragging = false;
            return;
        }

        if (!beginDrag)
            return;

        if (skill.castType == BaseSkill.CastType.WayPoint || skill.castType == BaseSkill.CastType.Position)
        {
            var pos = Camera.main.ScreenToWorldPoint(data.position);

            var endPos = pos + new Vector3(0, 400, 0);
            skillCastShow.transform.position = CibaMath.Z(endPos, -9);

            // Both Position and WayPoint skills cast only when the drop lands on a lane. A
            // Position skill gets the point shifted 400 units up, not the pointer itself.
            if (_curSelectWay >= 0)
            {
                if (skill.castType == BaseSkill.CastType.WayPoint)
                {
                    skill.castChannel = _curSelectWay;
                }
                else
                {
                    skill.castPosition = endPos;
                }

                skill.Cast();
            }

            skillCastShow.gameObject.SetActive(false);
            VS2BattleMain.instance.uiPlay.HideChannelAreas();
        }

        beginDrag = false;
    }

    public void OnBeginDrag(PointerEventData data)
    {
        if (skill == null)
        {
            data.dragging = false;
            return;
        }

        // A drag is refused unless the skill is Ready, so a cooling skill cannot be aimed.
        if (skill.GetSkillState() != SkillState.Ready)
        {
            data.dragging = false;
            return;
        }

        if(skill.castType == BaseSkill.CastType.WayPoint || skill.castType == BaseSkill.CastType.Position)
        {
            skillCastShow.gameObject.SetActive(true);
            var pos = Camera.main.ScreenToWorldPoint(data.position);

            var endPos = pos + new Vector3(0, 400, 0);

            skillCastShow.transform.position = CibaMath.Z(endPos, -9);

            _curSelectWay = -1;
        }

        // For Click skills the flag is still set, which makes Update show the highlighted full
        // mask until the drag ends. No cast happens through the drag path.
        beginDrag = true;
    }

    public void OnPointerUp(PointerEventData data)
    {

    }

    public void OnPointerDown(PointerEventData data)
    {
        if (skill == null)
            return;

        // Only Click-type skills cast on press. The other types wait for the drag to finish.
        if(skill.GetSkillState() == SkillState.Ready && skill.castType == BaseSkill.CastType.Click)
        {
            skill.Cast();
        }
    }

    void Update()
    {
        if (skill == null)
            return;

        if (beginDrag)
        {
            imageFrame.sprite = spriteHighlight;
            imageCDMask.color = new Color(0, 0.8f, 1f, 0.4f);
            imageCDMask.fillAmount = 1;        
            return;
        }

        // The mask fill comes from the skill's remaining ratio before the state is checked. The
        // Ready branch then overrides it to empty.
        imageCDMask.fillAmount = skill.GetLeftRatio();

        if (skill.GetSkillState() == SkillState.Cooling)
        {
            imageFrame.sprite = spriteHighlight;
            // While cooling, Active and Passive skills tint the mask yellow, and any other mode
            // tints it cyan.
            if(skill.mode == SkillMode.Active || skill.mode == SkillMode.Passive)
            {
                imageCDMask.color = new Color(1, 1, 0, 0.4f);
            }
            else
            {
                imageCDMask.color = new Color(0, 0.8f, 1f, 0.4f);
            }
            
            return;
        }

        if (skill.GetSkillState() == SkillState.Ready)
        {
            imageFrame.sprite = spriteHighlight;
            imageCDMask.fillAmount = 0;
            return;
        }

        {
            // Any state other than Cooling or Ready falls through to the grey mask and the
            // no-point frame. The fill keeps the remaining ratio set above.
            imageCDMask.color = new Color(0.15f, 0.15f, 0.15f, 0.7f);
            imageFrame.sprite = spriteNoPoint;
            return;
        }
    }
}
