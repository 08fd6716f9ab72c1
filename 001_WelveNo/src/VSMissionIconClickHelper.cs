/*
 * Passes the pointer down and up events it receives to the VSMissionIcon on its child named
 * "MissionIcon", so a tap on this object acts as a tap on that icon.
 */
using UnityEngine.EventSystems;

public class VSMissionIconClickHelper : UnityEngine.MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private VSMissionIcon _missionIcon;

    private void Awake()
    {
        _missionIcon = transform.Find("MissionIcon").GetComponent<VSMissionIcon>();
    }

    public void OnPointerDown(PointerEventData data)
    {
        _missionIcon.OnPointerDown(data);
    }

    public void OnPointerUp(PointerEventData data)
    {
        _missionIcon.OnPointerUp(data);
    }
}
