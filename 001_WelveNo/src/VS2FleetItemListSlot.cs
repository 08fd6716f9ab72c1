/*
 * A cell of the item grid. It creates its own drag button from a prefab, passes itself to the
 * button as its slot, and forwards show, hide and refresh calls to it. Take and Put ignore their
 * arguments and reload the owning view, which Init must have set.
 */
using UnityEngine;

public class VS2FleetItemListSlot : MonoBehaviour ,
	IVS2FleetItemSlot
{
	public GameObject prefabItemDragButton;
	[HideInInspector]
	public VS2FleetItemDragButton itemButton;

	VS2FleetItemListView _view;

	public void Init(VS2FleetItemListView v)
	{
		_view = v;
	}

	private void Awake()
	{
		GameObject g = GameObject.Instantiate(prefabItemDragButton);
		g.transform.SetParent(transform);
		g.transform.localScale = Vector3.one;
		g.transform.localPosition = Vector3.zero;
		itemButton = g.GetComponent<VS2FleetItemDragButton>();
		itemButton.Init(this);
	}

	public void HideItem()
	{
		itemButton.gameObject.SetActive(false);
	}

	public void ShowItem(VS2GenericSource source)
	{
		itemButton.gameObject.SetActive(true);
		itemButton.Show(source);
	}

	public void Refresh()
	{
		if (itemButton.gameObject.activeSelf)
			itemButton.Refresh();
	}

	public void Take()
	{
		_view.Reload();
	}

	public void Put(VS2GenericSource source)
	{
		_view.Reload();
	}

	public VS2GenericSource Get()
	{
		return itemButton.source;
	}
}
