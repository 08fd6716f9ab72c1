/*
 * Init stores a mission id and a hard-mode flag. A pointer press sets clickStart and zeroes
 * clickTimer, and releasing the pointer does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VSChestIcon : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	bool clickStart = false;
	float clickTimer = 0;

	int _missionId;
	bool _isHardMode;

	public void Init(int missionId, bool isHardMode)
	{
		_isHardMode = isHardMode;
		_missionId = missionId;
	}

	public void OnPointerDown (PointerEventData data)
	{
		clickStart = true;
		clickTimer = 0;
	}

	public void OnPointerUp (PointerEventData data)
	{
	}
}
