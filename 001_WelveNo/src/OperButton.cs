/*
 * Builds a row of action buttons from OperButtonInfo descriptions and keeps them up to date after
 * clicks. OperButtonList returns its current children to the pool, then takes one pooled prefab
 * per info and calls Show on its OperButton. Show stores the context objects, loads icon and title
 * by the info's name, and wires click, check and error callbacks. After a click, a broadcast to
 * the parent window and source object makes every OperButton beneath them run UpdateState again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AlviTec;
using WelveNo;

public abstract class OperButton : CibaNetButton
{
	/// <summary>
	/// parentWindow and srcObject must be set by Show before any click, since
	/// RefreshWindowAndSource broadcasts to both.
	/// </summary>
	[HideInInspector]
	public GameObject parentWindow;
	[HideInInspector]
	public GameObject srcObject;
	[HideInInspector]
	public object data1;
	[HideInInspector]
	public object data2;
	[HideInInspector]
	public object data3;

	public virtual void Show(GameObject parentWindow, GameObject srcObject, OperButtonInfo buttonInfo, object data1, object data2, object data3)
	{
		this.parentWindow = parentWindow;
		this.srcObject = srcObject;
		this.data1 = data1;
		this.data2 = data2;
		this.data3 = data3;

		if (imageIcon != null)
		{
			imageIcon.sprite = CibaResourceLoad.LoadAsset<Sprite>("GUI/OperIcon/" + buttonInfo.name);
		}
		if (textTitle != null)
		{
			textTitle.text = CibaLocalization.Get("OperButton", buttonInfo.name);
		}

		// The refresh is added to whichever callback the info uses: the async-result handler when
		// one is given, otherwise the plain click handler.
		this._onClick = buttonInfo.onClick;
		if (buttonInfo.onClickAsyncResult != null)
		{
			this._onClickAsyncResult = buttonInfo.onClickAsyncResult;
			this._onClickAsyncResult += OnClickPostRefresh;
		}
		else
		{
			this._onClick += OnClickPostRefresh;
		}
		this._onCheck = buttonInfo.onCheck;
		this._onClickError = OnClickError;
		this.errorAudio = buttonInfo.audioError;
		this.clickAudio = buttonInfo.audioClick;

		UpdateState();
	}

	protected virtual void OnClickPostRefresh(CibaButton button)
	{
		RefreshWindowAndSource();
	}
	protected virtual void OnClickPostRefresh(CibaButton button, object data)
	{
		RefreshWindowAndSource();
	}
	
	/// <summary>
	/// Receiver of the broadcast in RefreshWindowAndSource; its name must match the string sent
	/// there.
	/// </summary>
	public void MC_OperButtonClickRefresh()
	{
		UpdateState();
	}

	public void RefreshWindowAndSource()
	{
		parentWindow.BroadcastMessage("MC_OperButtonClickRefresh", SendMessageOptions.DontRequireReceiver);
		srcObject.BroadcastMessage("MC_OperButtonClickRefresh", SendMessageOptions.DontRequireReceiver);
	}
	
	protected virtual void OnClickError(CibaButton button)
	{
		Vector2 popupPoint = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2(0, 1), 0);
		// The popup appears only when errorMsg has been set, for example by a check callback that
		// returned false.
		if(errorMsg!=null)
		{
			CibaPopupTextWindow.ShowMsg(errorMsg, popupPoint, 3);
		}
	}
}

public class OperButtonInfo
{
	/// <summary>
	/// Default name, used both as the icon path suffix and as the localisation key when the caller
	/// sets no name.
	/// </summary>
	public string name = "Close";

	public VSAudio audioClick = VSAudio.UIButtonClick;
	public VSAudio audioError = VSAudio.UIError;

	public System.Action<CibaButton> onClick;
	public System.Action<CibaButton, object> onClickAsyncResult;
	public System.Action<CibaButton> onRspSucc;
	public System.Action<CibaButton> onRspFail;
	public System.Func<CibaButton, bool> onCheck;
}

public class OperButtonList : MonoBehaviour
{
	public GameObject prefabOperButton;

	public void Show(GameObject parentWindow, GameObject srcObject, OperButtonInfo[] buttonInfos, object data1 = null, object data2 = null, object data3 = null)
	{
		// Children are freed from the last index down, so the remaining indices stay valid if
		// freeing detaches a child.
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			CibaGameObjectPool.Free(transform.GetChild(i).gameObject);
		}
		if(buttonInfos!=null)
		{
			for (int i = 0; i < buttonInfos.Length; i++)
			{
				var newObj = CibaGameObjectPool.Get(prefabOperButton);
				newObj.transform.SetParent(this.transform);
				// SetParent keeps world scale by default, which can change localScale, so it is
				// reset to one after parenting.
				newObj.transform.localScale = Vector3.one;
				if(newObj!=null)
				{
					newObj.GetComponent<OperButton>().Show(parentWindow, srcObject, buttonInfos[i], data1, data2, data3);
				}
			}
		}
	}
}
