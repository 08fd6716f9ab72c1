/*
 * One cell of the part-warehouse grid. On Awake it spawns its own drag button, remembers its frame
 * and background colors, and builds the sell and level-up actions shown in the part info popup.
 * The owning view must call Init before Take, Put or a sell reloads it. A click opens the popup
 * above or below the cell, depending on which half of the screen the cell is in.
 */
using UnityEngine;
using UnityEngine.UI;
using AlviTec;

public class VSUnitEditorPartWarehouseSlot : MonoBehaviour, IPartSlot
{
	public GameObject prefabPartGridDragButton;

	// inside
	[HideInInspector]
	public PartGridDragButton partGridButton;
	protected Image imageBottom;
	protected Image imageFrame;
	protected Color colorBottom;
	protected Color colorFrame;
	private OperButtonInfo[] _buttonInfos;
	private VSUnitEditorPartWarehouseView _view;

	/// <summary>
	/// True gives the frame and background alpha 0.6. False dims them to 0.15 and also hides the
	/// drag button.
	/// </summary>
	public 	bool 	frameEnable
	{
		set
		{
			if(value) // 有frame与高亮
			{
				imageFrame.color = colorFrame.Alpha(0.6f);
				imageBottom.color = colorBottom.Alpha(0.6f);
			}
			else
			{
				imageFrame.color = colorFrame.Alpha(0.15f);
				imageBottom.color = colorBottom.Alpha(0.15f);
				partGridButton.gameObject.SetActive(false);

			}
		}
	}
	public 	void	Init(VSUnitEditorPartWarehouseView v)
	{
		_view = v;
	}

    void Awake()
    {
		// The frame image must be the first child, and the background image must be on this object
		// itself.
		imageFrame = transform.GetChild(0).GetComponent<Image>();
		colorFrame = imageFrame.color;

		imageBottom = transform.GetComponent<Image>();
		colorBottom = imageBottom.color;
		var go = Instantiate(prefabPartGridDragButton) as GameObject;
		go.transform.SetParent(transform);
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;

		partGridButton = go.GetComponent<PartGridDragButton>();
		partGridButton.Init(PartButton_OnClick, this);

		// The popup actions are a sell button and two level buttons, built with 10 and 1.
		_buttonInfos = new OperButtonInfo[]
		{
			new PartInfoOperButtonInfoSell(OperButton_OnClickSell_Post),
			new PartInfoOperButtonInfoLevel(10, OperButton_OnClickLevelUp_Post),
			new PartInfoOperButtonInfoLevel(1, OperButton_OnClickLevelUp_Post),
		};
    }

    public	void 	Refresh()
	{
		if(partGridButton != null)
		{
			partGridButton.Refresh();
		}
	}

	/// <summary>
	/// Take and Put ignore the given part and reload the whole view, because the filtered list
	/// changes whenever a part moves.
	/// </summary>
	public 	void	Take()
	{
		_view.Reload();
	}

	public 	void	Put(DataPart partData)
	{
		_view.Reload();
	}

	public 	DataPart	Get()
	{
		return partGridButton.partData;
	}

    void PartButton_OnClick(PartGridDragButton button)
    {
        var sp = RectTransformUtility.WorldToScreenPoint(null, button.transform.position);
        // Example: with a screen height of 1080, a button at y 700 is in the upper half, so the
        // popup opens downward 20 units away; at y 300 it opens upward.
        var lower = sp.y > Screen.height / 2;
        var pos = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, 
            lower ? new Vector2(0, -1) : new Vector2(0, 1), 20);

		var p = PartInfoPopupWindow.Show(pos, lower);
		// Every info section is shown except the OemUpgrade flag, which is masked out.
		p.Show(button.partData, null, _buttonInfos, PartInfoShowFlag.Full & ~PartInfoShowFlag.OemUpgrade);
    }

	public void OperButton_OnClickLevelUp_Post(CibaButton button)
	{
		Refresh();
		var ib = button as PartInfoOperButton;
		ib.panelPartInfo.Refresh();
	}

	/// <summary>
	/// Selling removes the part, so the popup closes and the grid is rebuilt rather than refreshed.
	/// </summary>
	public void OperButton_OnClickSell_Post(CibaButton button)
	{
		PartInfoPopupWindow.Hide();
		_view.Reload();
	}

	public void OperButton_OnClickClose(CibaButton button)
	{
		PartInfoPopupWindow.Hide();
	}
}
