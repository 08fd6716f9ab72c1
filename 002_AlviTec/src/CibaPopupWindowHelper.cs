/*
 * Keeps the screen position of the latest moving touch and turns UI rectangles into screen points
 * for placing popups. The static _instance is set in Awake or created on demand by Init when
 * GetLastScreenPoint finds none, and Update overwrites lastScreenPoint in each frame where a touch
 * is moving.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// not ui object
public class CibaPopupWindowHelper : MonoBehaviour
{
    [HideInInspector]
    public Vector2 lastScreenPoint; // popup 컴포넌트에서 last point 를 참조하기 위해(오브젝트가 이동중일 경우 팝업창 anchor 위치의 안정성 때문에 팝업창 anchor 위치에 이 point를 이용해 직접 wolrd point 계산해 설정한다.

    private static CibaPopupWindowHelper _instance;

    private void Awake()
    {
        _instance = this;
    }

    public static Vector2 GetLastScreenPoint()
    {
        if (_instance == null) Init();
        return _instance.lastScreenPoint;
    }
    public static Vector2 GetCurrentSelectedPoint(Vector2 dir, float distanceAdd = 0)
    {
        GameObject go = EventSystem.current.currentSelectedGameObject;
        if (go == null || go.GetComponent<RectTransform>() == null)
        {
            // With nothing selected, or a selection without a RectTransform, the popup goes at the
            // screen centre.
            return GetCenterPoint();
        }
        return GetPopupWorldPoint(go.GetComponent<RectTransform>(), dir, distanceAdd);
    }
    public static Vector2 GetCenterPoint()
    {
        return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
    }
    public static Vector2 GetPopupWorldPoint(RectTransform target, Vector2Int dir, float distanceAdd = 0)
    {
        Vector3[] corners = new Vector3[4];
        target.GetWorldCorners(corners);

        // World corners come bottom-left, top-left, top-right, bottom-right, so these are half of
        // the rect's world height and width.
        float height = (corners[1].y - corners[0].y) / 2f;
        float width = (corners[3].x - corners[0].x) / 2f;

        // dir picks the edge: with half width 50, distanceAdd 10 and dir (1,0) the point lies 60
        // units right of the pivot, then a null camera converts it as for an overlay canvas.
        Vector3 distance = new Vector3((width + distanceAdd) * dir.x, (height + distanceAdd) * dir.y, 0);
        return RectTransformUtility.WorldToScreenPoint(null, target.position + distance);
    }
    public static Vector2 GetPopupWorldPoint(RectTransform target, Vector2 dir, float distanceAdd = 0)
    {
        Vector3[] corners = new Vector3[4];
        target.GetWorldCorners(corners);

        float height = (corners[1].y - corners[0].y) / 2f;
        float width = (corners[3].x - corners[0].x) / 2f;

        Vector3 distance = new Vector3((width + distanceAdd) * dir.x, (height + distanceAdd) * dir.y, 0);
        return RectTransformUtility.WorldToScreenPoint(null, target.position + distance);
    }


    public static void Init()
    {
        // Attaches a helper to the modal dialog manager's object when that manager exists and has
        // none yet.
        if (CibaModalDialogManager.instance != null && CibaModalDialogManager.instance.GetComponent<CibaPopupWindowHelper>() == null)
        {
            _instance = CibaModalDialogManager.instance.gameObject.AddComponent<CibaPopupWindowHelper>();
        }

        // Independently of the step above, a root-level object with this name is looked up, and
        // when it is missing a new one is made and its helper becomes _instance.
        GameObject go = GameObject.Find("/CibaPopupWindowHelper");
        if (go == null)
        {
            go = new GameObject("CibaPopupWindowHelper");
            _instance = go.AddComponent<CibaPopupWindowHelper>();
        }
    }

    private void Update()
    {
        if (Input.touches.Length > 0)
        {
            for(int i=0; i < Input.touches.Length; i++)
            {
                var touch = Input.GetTouch(i);
                // Only the first touch in the Moved phase is recorded; stationary or ended touches
                // leave the last point as it was.
                if(touch.phase == TouchPhase.Moved)
                {
                    lastScreenPoint = Input.GetTouch(i).position;
                    break;
                }
            }
        }
    }
}
