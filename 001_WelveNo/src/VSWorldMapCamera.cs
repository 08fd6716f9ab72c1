/*
 * Pans an orthographic world-map camera from single-finger drags or button scrolling, keeps it
 * inside the world bounds, and plays DOTween focus, jump and zoom moves. Update reads input each
 * frame unless lockMove is set or the first touch is over a UI object. _UpdateTouch then moves the
 * camera through _MoveDelta, which clamps the position and caches it. Focus and jump methods set
 * lockMove and clear it when their tween completes, so drags cannot fight the animation. The
 * static current instance is what the map node scripts call into.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class VSWorldMapCamera : MonoBehaviour
{
    /// <summary>
    /// Top edge of the world in world units; the camera centre stays at least one half view height
    /// below it.
    /// </summary>
    public float			worldYEnd = 57150;
	public static float		worldYStart = 0;
	public float 			worldXBorder = 100f;
	public static float		maxWorldYEnd = 14000;
	public static float		screenXHalfSize = 1400f;
	
	private	bool			lastInTouching;
	private bool			inTouching;
    /// <summary>
    /// Vertical camera move this frame from the drag, in world units, with the sign flipped from
    /// the finger motion; Update resets it to 0 each frame.
    /// </summary>
    private float			touchDelta;
    private float			accumulativeDis;
    private float			accumulativeTime;
    /// <summary>
    /// Release speed in units per second, taken from accumulativeDis / accumulativeTime when the
    /// finger lifts, then eased back to zero.
    /// </summary>
    private float			inertia;
	private Vector3			lastPosition;
    private float			cameraPositionY;
	private float			cameraPositionX;
	/// <summary>
	/// Key prefixes for PlayerPrefs with the chapter number appended, so chapter 3's Y is stored
	/// under VSWorldMapCamera_PositionY3.
	/// </summary>
	private const string	perf_cameraPositionY = "VSWorldMapCamera_PositionY";
	private const string	perf_cameraPositionX = "VSWorldMapCamera_PositionX";
    /// <summary>
    /// fingerId of the tracked touch, or -1 when no finger is being followed.
    /// </summary>
    private int				__finger = -1;
	/// <summary>
	/// Scroll direction set by ButtonCtrlMove; 0 means idle and the sign picks up or down.
	/// </summary>
	private int				buttonCtrl;
	
	public  static VSWorldMapCamera current;
	
	/// <summary>
	/// Half the visible height in world units, read live from the orthographic size, so the Y
	/// bounds follow zoom tweens.
	/// </summary>
	public float screenYHalfSize {
		get {
			return GetComponent<Camera>().orthographicSize;
		}
	}
	
	private float orginOrthographicSize;
	
	void Awake()
    {
		// Puts the bottom edge of the view on worldYStart, with the centre one half height above
		// it.
		cameraPositionY = worldYStart + screenYHalfSize;
		cameraPositionX = 0f;
		var pos = transform.position;
		pos.x = cameraPositionX;
		pos.y = cameraPositionY;
		transform.position = pos;
		orginOrthographicSize = GetComponent<Camera>().orthographicSize;
    }
	
	void Start()
    {
		orginOrthographicSize = GetComponent<Camera>().orthographicSize;
	}

	[HideInInspector]
	public bool lockMove;
    /// <summary>
    /// Clears a lock that OnDisable may have left set by killing the delayed unlock.
    /// </summary>
    public void OnEnable()
    {
        lockMove = false;
    }

    public void OnDisable()
    {
        // Kills tweens whose id or target is this component, which includes the delayed unlock
        // from LockForAMoment.
        DOTween.Kill(this);
    }

	void Update()
    {
		if (lockMove) {
			return;
		}
		
		// Only touches are checked, so a finger over the UI leaves the camera alone for that
		// frame.
		if (_IsPointerTouchOnUI()) {
			return;
		}
		
		// The per-frame flags start cleared; _UpdateTouch sets inTouching and touchDelta only when
		// the tracked finger moved the camera.
		lastInTouching = inTouching;
		inTouching = false;
		touchDelta = 0f;
		
		_UpdateTouch ();
		
		// Button scrolling moves 30000 units per second in the sign of buttonCtrl, about 500 units
		// a frame at 60 fps. It stops when a touch drag takes over or when _MoveDelta reports that
		// the Y clamp hit an end.
		if (buttonCtrl != 0) {
			if (inTouching) {
				buttonCtrl = 0;
			} else  if (_MoveDelta(0, 30000 * Time.deltaTime * buttonCtrl)){
				buttonCtrl = 0;
			}
		}
		
        if (inTouching)
        {
			// Moves under one unit count as the finger holding still and restart the distance
			// tally, so the release speed reflects only the latest motion.
			if (Mathf.Abs(touchDelta) < 1f) {
				accumulativeDis = 0f;
			} else {
            	accumulativeDis += touchDelta;
			}
            accumulativeTime += Time.deltaTime;
            inertia = 0f;
        }
        else
        {
            // On the frame the finger lifts, speed is distance over time; for example, 600 units
            // over 0.2 s gives 3000.
            if (!inTouching && lastInTouching)
            {
                inertia = 0;
                if (accumulativeTime > 0f)
                {
                    inertia = accumulativeDis / accumulativeTime;
                }
            }
        }
        if (!inTouching)
        {
            accumulativeTime = 0;
            accumulativeDis = 0;
        }
        if (Mathf.Abs(inertia) > 0)
        {
            // Decays by 30000 per second, so a release speed of 3000 is gone after about 0.1 s.
            inertia = Mathf.MoveTowards(inertia, 0f, Time.deltaTime * 30000f);
        }
        if (!inTouching)
        {
			var pos = transform.position;
			if (Mathf.Abs(pos.x) > 0f) {
				var moveX = Mathf.Lerp(3000f, 800f, Mathf.Abs(transform.position.x) / worldXBorder);
			}
        }
    }

	public void SetCurrent() {
        current = this;
    }

    public void SceneShowFirstGameRun()
    {
        current = this;
    }

    /// <summary>
    /// Drops any drag tally and blocks movement for one real-time second. The delayed call ignores
    /// timeScale and carries this component as its id, so OnDisable can cancel it.
    /// </summary>
    public void LockForAMoment()
    {
        accumulativeTime = 0;
        accumulativeDis = 0;
        inertia = 0;
        lockMove = true;
        DOVirtual.DelayedCall(1f, () =>
        {
            lockMove = false;
        }, true).SetUpdate(true).SetId(this);
    }
	
	/// <summary>
	/// Ignored while locked; otherwise Update keeps scrolling until the world end in that direction
	/// or until a touch begins.
	/// </summary>
	public void ButtonCtrlMove(int buttonCtrl) {
		if (lockMove) {
			return;
		}
		this.buttonCtrl = buttonCtrl;
	}
	
	/// <summary>
	/// Saves the cached position, which _MoveDelta and ChapterFirstFocus keep updated, under keys
	/// suffixed with the chapter.
	/// </summary>
	public void SaveCameraPos(int chapter) {
		PlayerPrefs.SetFloat(perf_cameraPositionX + chapter, cameraPositionX);
        PlayerPrefs.SetFloat(perf_cameraPositionY + chapter, cameraPositionY);
	}

    /// <summary>
    /// Chapter 0 or below goes to the bottom of the world at x 0. Any other chapter uses the
    /// suggested point or the position saved by SaveCameraPos, clamped to the Y range and to
    /// ±worldXBorder.
    /// </summary>
    public void ChapterFirstFocus(int chapter, bool useSuggestPosition, Vector3 posSuggestPosition)
    {
        cameraPositionY = worldYStart + screenYHalfSize;
        cameraPositionX = 0;
        if (chapter > 0)
        {
			if (useSuggestPosition) {
		        var maxY = worldYEnd - screenYHalfSize;
		        var minY = worldYStart + screenYHalfSize;
	            cameraPositionY = Mathf.Clamp(posSuggestPosition.y, minY, maxY);
				cameraPositionX = PlayerPrefs.GetFloat(perf_cameraPositionX + chapter, cameraPositionY);
				cameraPositionX = Mathf.Clamp(posSuggestPosition.x, -worldXBorder, worldXBorder);
			} else {
            	cameraPositionY = PlayerPrefs.GetFloat(perf_cameraPositionY + chapter, cameraPositionY);
		        var maxY = worldYEnd - screenYHalfSize;
		        var minY = worldYStart + screenYHalfSize;
		        cameraPositionY = Mathf.Clamp(cameraPositionY, minY, maxY);
				cameraPositionX = PlayerPrefs.GetFloat(perf_cameraPositionX + chapter, cameraPositionX);
				cameraPositionX = Mathf.Clamp(cameraPositionX, -worldXBorder, worldXBorder);
			}
        }
		var pos = transform.position;
		pos.x = cameraPositionX;
		pos.y = cameraPositionY;
		transform.position = pos;
        lockMove = true;
		// From() animates the orthographic size from 5000 back to its current value over 1.5 s,
		// and movement stays locked until that zoom finishes.
		GetComponent<Camera>().DOOrthoSize(5000f, 1.5f).From().SetEase(Ease.InOutQuad).SetUpdate(true).OnComplete(()=> {
            lockMove = false;
        });
    }
	
	/// <summary>
	/// The move runs at 3400 units per second, and each zoom leg lasts distance / 6800, so out and
	/// back together match the move time. For example, 6800 units gives a 2 s move, 1 s out to size
	/// 3300 and 1 s back.
	/// </summary>
	public void WorldPosJump(Vector3 pos) {
		lockMove = true;
		transform.DOMove(pos, 3400f).SetEase(Ease.InOutQuad).SetSpeedBased().SetUpdate(true).OnComplete(()=> {
			lockMove = false;
		});
		GetComponent<Camera>().DOOrthoSize(3300f, (pos - transform.position).magnitude / 6800f).SetEase(Ease.InOutQuad).SetLoops(2, LoopType.Yoyo).SetUpdate(true).OnComplete(()=> {
			lockMove = false;
		});
	}

    /// <summary>
    /// Starts at a fixed overview point, zooms in from size 7000 over 2 s, and glides over 2 s to a
    /// point chosen by mode or chapter. Pirate and Endless entries, and every chapter other than 2
    /// and 3, share the chapter 1 point.
    /// </summary>
    public void WorldFirstFocus(BattleEnterInfo enterInfo)
    {
        lockMove = true;
        transform.position = new Vector3(0f, 6300f, -1000f);
        GetComponent<Camera>().DOOrthoSize(7000f, 2f).From().SetEase(Ease.InOutQuad).SetUpdate(true).OnComplete(()=> {
            lockMove = false;
        });
        if (enterInfo != null) {
            if (enterInfo.mode == VSGameMode.Pirate || enterInfo.mode == VSGameMode.Endless)
            {
                Vector3 suggestedPosition = new Vector3(850f, 5500f, -1000f);
                transform.DOMove(suggestedPosition, 2f).SetEase(Ease.InOutQuad).SetUpdate(true);
                return;
            }
        }
        
        int chapter = VSWorldData.missionPass.GetChapter();
        if (chapter == 1)
        {
            Vector3 suggestedPosition = new Vector3(850f, 5500f, -1000f);
            transform.DOMove(suggestedPosition, 2f).SetEase(Ease.InOutQuad).SetUpdate(true);
        }
        else if (chapter == 2)
        {
            Vector3 suggestedPosition = new Vector3(-2150f, 11200f, -1000f);
            transform.DOMove(suggestedPosition, 2f).SetEase(Ease.InOutQuad).SetUpdate(true);
        }
        else if (chapter == 3)
        {
            Vector3 suggestedPosition = new Vector3(1250f, 20500f, -1000f);
            transform.DOMove(suggestedPosition, 2f).SetEase(Ease.InOutQuad).SetUpdate(true);
        }
        else
        {
            Vector3 suggestedPosition = new Vector3(850f, 5500f, -1000f);
            transform.DOMove(suggestedPosition, 2f).SetEase(Ease.InOutQuad).SetUpdate(true);
        }
    }

    /// <summary>
    /// Looks only at the first touch, because the loop breaks at once, and raycasts it through the
    /// current EventSystem. Returns true if any hit object is on the layer named UI, and false when
    /// there are no touches.
    /// </summary>
    private bool _IsPointerTouchOnUI()
    {
        var pos = new Vector2(0, 0);
        bool found = false;
        if (Input.touches.Length>0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                var t = Input.GetTouch(i);
                {
                    pos = t.position;
                    found = true;
                    break;
                }
            }
        }
        if (!found)
        {
            return false;
        }
        var pointerEventData = new PointerEventData(EventSystem.current);
        pointerEventData.position = pos;
        var raycastResults = new System.Collections.Generic.List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerEventData, raycastResults);
        foreach (RaycastResult result in raycastResults)
        {
            if (result.gameObject.layer == LayerMask.NameToLayer("UI"))
            {
                return true;
            }
        }
        return false;
    }
    private Vector3 _Trans(Vector3 p)
    {
        return GetComponent<Camera>().ScreenToWorldPoint(p);
    }

	/// <summary>
	/// Adds a world-space offset, clamps Y to one half view inside the world ends and X to
	/// ±worldXBorder, then caches the result. Returns true only when Y was clamped, which is what
	/// ends button scrolling.
	/// </summary>
	private bool _MoveDelta (float deltaX, float deltaY){
		bool r = false;
		Vector3 pos = transform.position;
		pos.x += deltaX;
		pos.y += deltaY;
		var maxY = worldYEnd - screenYHalfSize;
		var minY = worldYStart + screenYHalfSize;
		if (pos.y < minY) {
			r = true;
			pos.y = minY;
		} else if (pos.y > maxY) {
			r = true;
			pos.y = maxY;
		}

        if (pos.x < -worldXBorder)
        {
            pos.x = -worldXBorder;
        }
        else if (pos.x > worldXBorder)
        {
            pos.x = worldXBorder;
        }
		
		cameraPositionX = pos.x;
		cameraPositionY = pos.y;
		transform.position = pos;
		
		return r;
	}
	
	/// <summary>
	/// Follows one finger. The first touch seen in the Began phase is adopted without moving the
	/// camera. Later frames move the camera by the world-space gap between that finger's current
	/// and last screen positions, inverted so the map tracks the finger. Losing that finger, or all
	/// touches, frees it.
	/// </summary>
	private void _UpdateTouch() {
		if (Input.touchCount > 0) {
            if (__finger == -1) {
                for (int i = 0; i < Input.touchCount; ++i) {
					var t = Input.GetTouch (i);
					if (t.phase == TouchPhase.Began) {
                    	__finger = Input.GetTouch (i).fingerId;                    
                    	lastPosition = Input.GetTouch (i).position;					
						break;
					}
                }
            } else {
				var found = false;
				for (int i = 0; i < Input.touchCount; ++i) {
					var t = Input.GetTouch (i);
					if (t.fingerId == __finger) {
						// Both points are converted by the camera at its current position and
						// zoom, so the delta is in world units.
						var delta = _Trans (Input.GetTouch (i).position) - _Trans (lastPosition);
						touchDelta = -delta.y;
						_MoveDelta(-delta.x, touchDelta);
                    	lastPosition = Input.GetTouch (i).position;	
						found = true;				
						inTouching = true;
						break;
					}
                }
				if (!found) {
					__finger = -1;
				}
            }
        } else {
            __finger = -1;
        }
	}
	
	/// <summary>
	/// Mouse form of the drag; lastPosition is refreshed every frame, so only motion while the left
	/// button is held moves the camera.
	/// </summary>
	private void _UpdateMouse() {
		if (Input.GetMouseButton(0)) {
			inTouching = true;
			var delta = _Trans(Input.mousePosition) - _Trans (lastPosition);
			touchDelta = -delta.y;
			_MoveDelta(-delta.x, touchDelta);
		}
        lastPosition = Input.mousePosition;			
	}
}
