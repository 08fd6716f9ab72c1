/*
 * A popup that opens at a screen point, fades in, stays inside its parent rect, and closes itself
 * when a touch begins outside it. Show activates and places it, then allows closing after a short
 * unscaled delay. Update then checks each frame for an outside touch and calls Exit. OnDisable
 * clears both flags, so each Show starts from a cleared state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class CibaModalDialogPopup : CibaModalDialog {

	public ModalDialogExitCode defaultExitCode = ModalDialogExitCode.Close;

	public Vector2 edgePadding = new Vector2(0, 0);

	public GameObject mainPanel;

	private bool inShown = false;

	private bool enableClose = false;


	void Awake () {
		
		if (mainPanel == null) {
			mainPanel = this.gameObject;
		}
	}

	public GameObject GetMainPanel()
	{
		if (this.mainPanel == null) {
			return this.gameObject;
		}

		return this.mainPanel;
	}

	/// <summary>
	/// Returns true only when a touch began this frame and the UI raycast at its position hits
	/// nothing that is this object or one of its descendants. IsChildOf also counts the object
	/// itself. Only the first touch in the Began phase is checked, and mouse input is not read.
	/// </summary>
	private bool _IsPointerTouchButNotOnButton()
	{
		Vector2 pos = new Vector2();

		bool touched = false;


		if( Input.touches.Length > 0 )
		{

			for( int i = 0 ; i < Input.touches.Length ; i++)
			{
				if( Input.GetTouch( i ).phase == TouchPhase.Began) {

					pos = Input.GetTouch (i).position;
					touched = true;					
					break;
				}
			}


		}

		if (!touched)
			return false;


		PointerEventData ped = new PointerEventData(EventSystem.current);
		ped.position = pos; //視界座標。Viewport座標とかは不可。

		bool buttonHit = false;

		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(ped, results); //ヒットしたUIを返す。

		foreach(RaycastResult result in results) //ヒットしたものを使って処理
		{
			if (result.gameObject.transform.IsChildOf(this.transform))
			{
				buttonHit = true;
			}
		}

		return !buttonHit;
	}



	void Update () {

		if (inShown) {
			if (enableClose) {
				if (_IsPointerTouchButNotOnButton ()) {
					Exit ();
				}
			}
		}
	}

	void OnDisable()
	{
		this.inShown = false;
		this.enableClose = false;
	}
		
	public void Exit()
	{
		CibaModalDialogManager.ExitWindow (defaultExitCode);
	}

	public void ClampToWindow () {


		RectTransform rt = this.GetComponent<RectTransform> ();



		Vector3 pos = rt.localPosition;


		// These bounds keep the rect inside the parent. For example, take a parent rect
		// (-400,-300)..(400,300) and a popup with pivot (0,1) and size 200x100, whose rect is
		// (0,-100)..(200,0). That gives x in [-400,200] and y in [-200,300]. An edgePadding of
		// (10,10) narrows these to [-390,190] and [-190,290].
		Vector3 minPosition = this.transform.parent.GetComponent<RectTransform>().rect.min - rt.rect.min + edgePadding; 
		Vector3 maxPosition = this.transform.parent.GetComponent<RectTransform>().rect.max - rt.rect.max - edgePadding;

		pos.x = Mathf.Clamp (rt.localPosition.x, minPosition.x, maxPosition.x);
		pos.y = Mathf.Clamp (rt.localPosition.y, minPosition.y, maxPosition.y);

		rt.localPosition = pos;
	}

	public GameObject Show(Vector2 screenPoint, bool upperOrDownInScreen = true)
	{
		this.inShown = true;
		this.gameObject.SetActive (true);

		this._ShowAlpha ();


		Vector2 pos;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform.parent.GetComponent<RectTransform>(), screenPoint, null, out pos);
						
		RectTransform rt = this.GetComponent<RectTransform>();

		// Pivot (0,1) puts the popup's top-left corner on the point so it hangs below it; (0,0)
		// puts its bottom-left corner there so it rises above it.
		if (upperOrDownInScreen) {
			rt.pivot = new Vector3 (0.0f, 1.0f);
		} else {
			rt.pivot = new Vector3 (0.0f, 0.0f);
		}

		rt.localPosition = pos;

		ClampToWindow ();



		this.enableClose = false;

		// Until this fires, touches do not close the popup, so the touch that opened it cannot
		// close it at once; SetUpdate(true) counts unscaled time.
		DOVirtual.DelayedCall(0.2f, 
			() => {
				this.enableClose = true;
			}).SetId(this).SetUpdate(true);


		return mainPanel;
	}


	private void _ShowAlpha()
	{
		CanvasGroup cg = this.mainPanel.GetComponent<CanvasGroup> ();
		if (cg != null) {
			this.StartCoroutine (this._ShowAlphaNextFrame (cg));
		}
	}


	private IEnumerator _ShowAlphaNextFrame(CanvasGroup canvasGroup)
	{
		canvasGroup.alpha = 0.0f;

		ClampToWindow ();

		// Waits a frame before fading in, then re-clamps on every tween step so that size changes
		// after layout still keep the popup inside its parent.
		yield return null;

		DOVirtual.Float (0.0f, 1.0f, 0.25f, (float f) => {
			canvasGroup.alpha = f;
			ClampToWindow ();
		}).SetUpdate (true);
	}
}
