/*
 * A slot frame shows either the installed part's button or an icon for the slot's accepted
 * subtype. While the range toggle is on, it draws a line from the frame's edge to the slot in the
 * world and asks the slot to show its range. Set binds a slot, Free releases it before pooling,
 * and Update polls the toggle. ImageMotion fades or spins a UI image on a ping-pong timer, and
 * PanelMover slides a panel up from below with iTween.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSUnitViewUnitSlot : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
{
    public GameObject prefabPartGridDragButton;

    public LineRenderer lineRenderer;

    public Image imageType;

    public Image imageDropHighlight;
    float _oldHighlightAlpha;

    Slot _slot;
    PartGridButton _partButton;

    public PartGridButton partButton
    {
        get { return _partButton; }
    }

    void Awake ()
    {
        // The part button is created once per frame object and reused by every later Set, so
        // pooled frames keep their own button.
        var go = GameObject.Instantiate (prefabPartGridDragButton) as GameObject;
        go.name = prefabPartGridDragButton.name;
        go.transform.SetParent (transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.SetActive (false);
        _partButton = go.GetComponent<PartGridButton> ();

        imageDropHighlight.enabled = false;
        _oldHighlightAlpha = imageDropHighlight.color.a;
        lineRenderer.enabled = false;
    }

    void OnEnable ()
    {
        // Reused pooled frames start with the line hidden until _SetLine turns it on.
        lineRenderer.enabled = false;
    }

    void OnDisable ()
    {

    }

    public void Refresh ()
    {
        _partButton.Refresh ();
    }

    SlotShowPosition _showPosition;
    public void Set (Slot slot, SlotShowPosition showPosition)
    {
        _slot = slot;
        _showPosition = showPosition;

        // An installed part shows its button, with PartButton_OnClick as callback, and hides the
        // type icon. An empty slot hides the button and loads the common icon named after
        // slotEnable.
        if (_slot.partPlugin != null) {
            _partButton.gameObject.SetActive (true);
            _partButton.Show (_slot.partPlugin.dataPart, PartGridButtonClickMode.CallbackFunc, null, PartButton_OnClick);
            imageType.enabled = false;
        } else {
            _partButton.ShowEmpty ();
            _partButton.gameObject.SetActive (false);
            imageType.enabled = true;
            imageType.sprite = CibaResourceManager.instance.LoadAsset<Sprite> ("GUI/CommonIcon", "PartSubType/" + slot.slotEnable.ToString ());
        }
    }

    #region sync rotation

    void Update ()
    {
        _SetLine ();
    }

    #endregion

    public void Free ()
    {
        if (_partButton != null) {
            _partButton.gameObject.SetActive (false);
        }
        // Clearing the flag lets a reused frame show range and line again on its next Update if
        // the toggle is still on.
        _showRangeAndLine = false;
        if (_slot != null) {
            _slot.HideRange (false);
        }
        _HideLine ();
        _slot = null;
    }

    void _ShowLine ()
    {

        lineRenderer.enabled = true;

        RectTransform rect = transform as RectTransform;
        Vector3[] v = new Vector3[4];
        // Corners run clockwise from bottom-left, so v[0] is bottom-left and v[2] top-right.
        rect.GetWorldCorners (v);
        float left = v [0].x;
        float right = v [2].x;
        float bottom = v [0].y;
        float top = v [2].y;

        // The line starts at the middle of the edge facing the model: right for Inside, left for
        // Right, top for Bottom, and bottom for TopLeft and TopRight.
        if (_showPosition == SlotShowPosition.Inside) {
            var start = new Vector3 (right, (bottom + top) / 2);
            // The canvas point goes to screen space with a null camera, then back to world through
            // the main camera at its near clip plane, flattened to z 0; the end point is the
            // slot's world position.
            Vector3 startPos = RectTransformUtility.WorldToScreenPoint (null, start);

            var mainCamera = Camera.main;
            startPos.z = mainCamera.nearClipPlane;
            var pos1 = mainCamera.ScreenToWorldPoint (startPos);
            pos1.z = 0;
            lineRenderer.SetPosition (0, pos1);
            lineRenderer.SetPosition (1, _slot.transform.position);
        } else if (_showPosition == SlotShowPosition.Right) {
            var start = new Vector3 (left, (bottom + top) / 2);
            Vector3 startPos = RectTransformUtility.WorldToScreenPoint (null, start);

            var mainCamera = Camera.main;
            startPos.z = mainCamera.nearClipPlane;
            var pos1 = mainCamera.ScreenToWorldPoint (startPos);
            pos1.z = 0;
            lineRenderer.SetPosition (0, pos1);
            lineRenderer.SetPosition (1, _slot.transform.position);
        } else if (_showPosition == SlotShowPosition.Bottom) {
            var start = new Vector3 ((left + right) / 2, top);
            Vector3 startPos = RectTransformUtility.WorldToScreenPoint (null, start);

            var mainCamera = Camera.main;
            startPos.z = mainCamera.nearClipPlane;
            var pos1 = mainCamera.ScreenToWorldPoint (startPos);
            pos1.z = 0;
            lineRenderer.SetPosition (0, pos1);
            lineRenderer.SetPosition (1, _slot.transform.position);

        } else if (_showPosition == SlotShowPosition.TopLeft || _showPosition == SlotShowPosition.TopRight) {
            var start = new Vector3 ((left + right) / 2, bottom);
            Vector3 startPos = RectTransformUtility.WorldToScreenPoint (null, start);

            var mainCamera = Camera.main;
            startPos.z = mainCamera.nearClipPlane;
            var pos1 = mainCamera.ScreenToWorldPoint (startPos);
            pos1.z = 0;
            lineRenderer.SetPosition (0, pos1);
            lineRenderer.SetPosition (1, _slot.transform.position);
        }
    }

    void _HideLine ()
    {
        lineRenderer.enabled = false;
    }

    /// <summary>
    /// True while this frame shows range and line, so _SetLine acts only when the toggle flips, not
    /// every frame.
    /// </summary>
    bool _showRangeAndLine;

    void _SetLine ()
    {
        // Only slots shown on the Weapon layer ever draw range and line.
        if (!_slot.ShowInLayer (SlotLayer.Weapon)) {
            return;
        }

        if (VSUnitViewPage.instance.buttonSlotRangeShow.showRange) {
            if (!_showRangeAndLine) {
                _showRangeAndLine = true;
                _slot.ShowRange ();
                _ShowLine ();
            }
        } else if (_showRangeAndLine) {
            _showRangeAndLine = false;
            _slot.HideRange (true);
            _HideLine ();
        }
    }

    public void OnPointerClick (UnityEngine.EventSystems.PointerEventData eventData)
    {
    }

    public void PartButton_OnClick (PartGridButton button)
    {
        var buttonRect = button.transform as RectTransform;
        // Anchors the popup at the button's bottom centre: a button at y 300 with rect height 100
        // gives y 250.
        var pos = (Vector2)(button.transform.position - new Vector3 (0, buttonRect.rect.height / 2));
        PartPVPInfoPopupWindow.Show (pos, true).ShowPVPView (VSUnitViewUIEvent.player, button.partData, _slot, null);
    }

    public void OperButton_OnClickClose (PartInfoOperButton button)
    {
        PartPVPInfoPopupWindow.Hide ();
    }
}

/// <summary>
/// Runs a timer that ping-pongs between 0 and duration. Alpha modes map the timer to the image's
/// alpha, rotation modes spin at 360/duration degrees per second, and revolution modes orbit
/// revolutionOrign.
/// </summary>
public class ImageMotion : MonoBehaviour {

	public enum MotionType
	{
		Alpha,
		AlphaHalf,
		AlphaBreath,
		Rotaton,
		RotatonRev,
		Revolution,
		RevolutionRev,
		None,
	}


	public MotionType type = MotionType.None;

	public float duration = 10;
	public float minAlpha;
	public float maxAlpha = 1;

	public Transform revolutionOrign;
	public bool isRotation = false;

	private float m_Timer;
	private float m_TimerDir;
	private float m_OldAlpha;
	private float m_RotateSpeed;

	private Image m_image;
	
		private float delay;

	// Use this for initialization
	void Start () {
		m_image = GetComponent<Image> ();
		m_Timer = 0;
		m_TimerDir = 1;
		if (m_image != null) {
			m_OldAlpha = m_image.color.a;
		}
		// One full turn per duration: with duration 10, 36 degrees per second.
		m_RotateSpeed = 360 / duration;
			// A random delay of up to 0.75 s puts instances that start together out of step.
			delay = UnityEngine.Random.Range (0.0f, 0.75f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Common.pause) {
			return;
		}
			
		delay -= Time.deltaTime;
		if (delay > 0) {
			return;
		}
		
		delay = 0;
		if (type == MotionType.Alpha)
		{
			m_image.color = new Color(m_image.color.r, m_image.color.g, m_image.color.b, m_OldAlpha * m_Timer / duration);
		}
		else if (type == MotionType.AlphaBreath) {
			// Alpha holds at a quarter of the original for the first 8% of the cycle, then rises
			// linearly; e.g. halfway through, a is 0.525.
			var a = -0.1f + m_Timer / duration * 1.25f;
			if (a < 0) {
				a = 0;
			}
			m_image.color = new Color(m_image.color.r, m_image.color.g, m_image.color.b, m_OldAlpha * 0.25f + a);
		}
		else if (type == MotionType.AlphaHalf) {
			m_image.color = new Color(m_image.color.r, m_image.color.g, m_image.color.b, m_OldAlpha * (0.5f + m_Timer / duration * 0.5f));
		}
		else if (type == MotionType.Rotaton) {
			transform.Rotate(new Vector3(0, 0, m_RotateSpeed * Time.deltaTime));
		}
		else if (type == MotionType.RotatonRev) {
			transform.Rotate(new Vector3(0, 0, -m_RotateSpeed * Time.deltaTime));
		}
		else if (type == MotionType.Revolution && revolutionOrign) {
			if (isRotation) {
				transform.Rotate(new Vector3(0, 0, -m_RotateSpeed * Time.deltaTime));
			}
			// RotateAround also turns the image itself, so isRotation adds a second spin at the
			// same rate.
			transform.RotateAround(revolutionOrign.position, new Vector3(0, 0, -1), m_RotateSpeed * Time.deltaTime);
		}
		else if (type == MotionType.RevolutionRev && revolutionOrign) {
			if (isRotation) {
				transform.Rotate(new Vector3(0, 0, m_RotateSpeed * Time.deltaTime));
			}
			transform.RotateAround(revolutionOrign.position, new Vector3(0, 0, -1), -m_RotateSpeed * Time.deltaTime);
		}
		
		
		m_Timer += Time.deltaTime * m_TimerDir;
		// Crossing duration or dropping below zero flips the timer's direction, and the clamp
		// keeps it within 0..duration.
		if(m_Timer > duration || m_Timer < -0.001f)
		{
			m_TimerDir = -m_TimerDir;
		}
		m_Timer = Mathf.Clamp(m_Timer, 0, duration);
	}
};

/// <summary>
/// Slides a panel between a hidden bottom offset of minus its height minus 1 and a shown offset of
/// 8, keeping the top offset at bottom plus height minus 8. value runs from 0 (hidden) to 1
/// (shown).
/// </summary>
public class PanelMover:MonoBehaviour{
	private float orignMinY ;
	private float dstMinY;

	private float height ;

	private float value;

	private float duration = 0.15f;

	void Start()
	{
		orignMinY = GetComponent<RectTransform> ().offsetMin.y;
		height = GetComponent<RectTransform> ().rect.height;
		orignMinY = -height - 1;
		dstMinY = 8f;
		
		
		GetComponent<RectTransform> ().offsetMax = new Vector2(GetComponent<RectTransform> ().offsetMax.x, orignMinY + height - 8);
		GetComponent<RectTransform> ().offsetMin = new Vector2(GetComponent<RectTransform> ().offsetMin.x, orignMinY);
		value = 0;
	}

	private void _OnUpdate(float v)
	{
		value = v;

		// E.g. height 200: hidden offsetMin.y is -201, shown is 8, and value 0.5 gives -96.5.
		var y = Mathf.Lerp (orignMinY, dstMinY, value);
		GetComponent<RectTransform> ().offsetMin = new Vector2(GetComponent<RectTransform>().offsetMin.x, y);
		GetComponent<RectTransform> ().offsetMax = new Vector2(GetComponent<RectTransform>().offsetMax.x, y + height - 8);
	}

	public void Show(float delay = 0)
	{
		if (value > 0.999f) {
			return;
		}

		if (delay > 0) {
			Invoke ("_Show", delay);
		} else {
			//duration 是 secs to reach.
			var t = duration * (1 - value);
			// Stopping first keeps a running Hide from fighting this tween. Time scales with the
			// distance left, e.g. from value 0.4 it takes 0.15 * 0.6 = 0.09 s.
			iTween.Stop (gameObject);
			// iTween passes each value to _OnUpdate by name, so that method must keep its name.
			iTween.ValueTo(gameObject, iTween.Hash("from", value, "to", 1f, "time", t, "onupdate", "_OnUpdate"));
		}
	}

	public void _Show()
	{
		//duration 是 secs to reach.
		var t = duration * (1 - value);
		iTween.Stop (gameObject);
		iTween.ValueTo(gameObject, iTween.Hash("from", value, "to", 1f, "time", t, "onupdate", "_OnUpdate"));
	}

	/// <summary>
	/// Returns the slide-out time so callers can wait for it, or 0 when already hidden; from fully
	/// shown it returns 0.15.
	/// </summary>
	public float Hide()
	{
		if (value < 0.001f) {
			return 0;
		}

		var t = duration * value;
		iTween.Stop (gameObject);
		iTween.ValueTo (gameObject, iTween.Hash ("from", value, "to", 0f, "time", t, "onupdate", "_OnUpdate"));

		return t;
	}
}
