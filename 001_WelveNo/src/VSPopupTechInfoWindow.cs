/*
 * Shows a single shared tooltip window describing one talent tech near a screen point, and hides
 * it when a new touch lands anywhere except that tech's own button. Awake stores the instance and
 * deactivates it, and the static ShowTech, HideTech and getters all go through that instance. Show
 * fills the texts, converts the screen point into the parent's local space, and clamps the window
 * inside the parent. It also starts a 0.25 s tween whose completion allows closing. Update
 * refreshes the name and level each frame.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using DG.Tweening;
using Pathfinding;

internal class VSPopupTechInfoWindow: MonoBehaviour
{
    public Text             textName;
    public Text             textClassify;
    public Text             textFront;
    public Text             textDesc;
    public Text             textLevel;
    VSTalentTechType        _techType;

    /// <summary>
    /// Assigned in Awake. Every static member dereferences it, so none may be called before this
    /// component's Awake has run.
    /// </summary>
    private static VSPopupTechInfoWindow inst;
    static public void ShowTech(VSTalentTechType techType, Vector2 position)
    {
        inst.Show(techType, position);
    }
    static public void HideTech()
    {
        inst.Hide();
    }

    float   value;
    bool    inShown;
    /// <summary>
    /// Stays false during the 0.25 s tween started by Show. This keeps the touch that opened the
    /// window from closing it straight away; _EnableClose sets it true.
    /// </summary>
    bool    enableClose;

    static public bool isInShown
    {
        get { return inst.inShown; }
    }

    static public VSTalentTechType curTechType
    {
        get {
            return inst._techType;
        }
    }

    void Awake()
    {
        inst = this;

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only touches are read, not the mouse. It takes the first touch that began this frame and
    /// raycasts all UI at its position. It returns true unless some hit object's name equals the
    /// current tech enum's name; with no new touch it returns false.
    /// </summary>
    bool _IsPointerTouchButNotOnButton()
    {
        Vector2 position = new Vector2();
        bool anyTouch = false;
        for (int i = 0; i < Input.touches.Length; i++) {
            var touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began) {
                var t = Input.GetTouch(i);
                position = t.position;
                anyTouch = true;
                break;
            }
        }
        if (!anyTouch) {
            return false;
        }

        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = position;

        bool pressOnButton = false;
        List<RaycastResult> results = new List<RaycastResult>();  
        EventSystem.current.RaycastAll(eventData, results);

        foreach (var r in results) {
            if (r.gameObject.name == _techType.ToString()) {
                pressOnButton = true;
            }
        }

        return !pressOnButton;
    }

    /// <summary>
    /// While active, the name and the level "current/max" text are rewritten every frame, so a
    /// level change shows without reopening the window.
    /// </summary>
    void Update()
    {
        if (inShown && enableClose && _IsPointerTouchButNotOnButton()) {
            Hide();
        }

        InfoTalentTech tech = VSTalentTechDefine.Get(_techType);
        int techLevel = VSWorldData.talentTech.GetTech(_techType);

        textName.text = CibaLocalization.GetCore("TalentTech", _techType.ToString());
        textLevel.text = techLevel + "/" + tech.maxLevel;
    }

    /// <summary>
    /// Resets both flags, so a later Show starts again with closing disabled until its tween
    /// completes.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
        inShown = false;
        enableClose = false;
        value = 0;
    }

    /// <summary>
    /// Keeps the whole window 20 units inside its parent. Example: parent rect
    /// (-400,-300)..(400,300) and window rect (-100,-50)..(100,50) give min (-280,-230) and max
    /// (280,230). An x of 350 becomes 280, putting the window's right edge at 380.
    /// </summary>
    void _ClampToWindow()
    {
        RectTransform trans = GetComponent<RectTransform>();
        Vector3 pos = trans.localPosition;

        Vector3 minPosition = (Vector3)(((RectTransform)transform.parent).GetComponent<RectTransform>().rect.min - (Vector2)trans.rect.min + new Vector2(20, 20));
        Vector3 maxPosition = (Vector3)(((RectTransform)transform.parent).GetComponent<RectTransform>().rect.max - (Vector2)trans.rect.max - new Vector2(20, 20));

        pos.x = Mathf.Clamp(trans.localPosition.x, minPosition.x, maxPosition.x);
        pos.y = Mathf.Clamp(trans.localPosition.y, minPosition.y, maxPosition.y);

        trans.localPosition = pos;
    }

    public void Show(VSTalentTechType techType, Vector2 position)
    {
        _techType = techType;

        gameObject.SetActive(true);
        inShown = true;

        bool enable = VSWorldData.talentTech.IsTechEnable(_techType);

        InfoTalentTech tech = VSTalentTechDefine.Get(techType);
        int techLevel = VSWorldData.talentTech.GetTech(techType);

        textName.text = CibaLocalization.GetCore("TalentTech", techType.ToString());
        textLevel.text = techLevel + "/" + tech.maxLevel;

        // When the tech cannot be added yet, the red text states the prerequisite. An empty front
        // gives no text, and a front starting with "Classify" uses its own UI key with frontParam.
        // Any other front is read as another tech's name and localized into the generic
        // "TalentTech_Front" text.
        if (!enable) {
            if (tech.front == string.Empty) {
                textFront.text = string.Empty;
            }
            else if (tech.front.StartsWith("Classify")) {
                textFront.text = CibaLocalization.FormatUI("TalentTech_Front_" + tech.front.ToString(), new object[] { tech.frontParam });
            }
            else {
                textFront.text = CibaLocalization.FormatUI("TalentTech_Front", new object[] { tech.frontParam, CibaLocalization.GetCore("TalentTech", tech.front.ToString()) });
            }
            textFront.color = Color.red;
        }
        else {
            textFront.color = Color.green;
            textFront.text = CibaLocalization.GetUI("TalentTechClickAgainToAdd");
        }
        textClassify.text = CibaLocalization.GetUI("TalentTech_Classify_" + tech.classify);
        textDesc.text = CibaLocalization.FormatCore("TalentTechDesc", techType.ToString(), new object[] { tech.value, tech.value2 });

        Vector2 localPosition;
        // A null camera is what Unity expects for a screen-space overlay canvas; the result is in
        // the parent's local coordinates.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), position, null, out localPosition);

        RectTransform sourceRect = transform.parent.GetComponent<RectTransform>();
        RectTransform targetRect = GetComponent<RectTransform>();
        targetRect.localPosition = localPosition;

        _ClampToWindow();

        // Closing is disabled and any running tween on this object is stopped first. A repeated
        // Show therefore restarts the full 0.25 s grace period instead of inheriting an earlier
        // tween's completion.
        enableClose = false;
        iTween.Stop(gameObject);
        // The tween runs on unscaled time so the grace period also ends while the game is paused;
        // its completion calls _EnableClose.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.25f, "ignoretimescale", true, "onupdate", "_OnUpdate", "oncomplete", "_EnableClose"));
    }

    void _OnUpdate(float v)
    {
    }

    void _EnableClose()
    {
        enableClose = true;
    }

    public void OnClick()
    {
    }
}
