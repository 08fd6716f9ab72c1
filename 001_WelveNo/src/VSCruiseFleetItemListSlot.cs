/*
 * List cell that holds one drag button and implements IVS2FleetItemSlot. Take and Put change no
 * data here; they reload the owning view, because the list is rebuilt from fleet state. Init must
 * supply the view before either is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VSCruiseFleetItemListSlot : MonoBehaviour, IVS2FleetItemSlot
{
	private VSCruiseFleetItemListView _view;

    public GameObject prefabItemDragButton;

    [HideInInspector]
	public VSCruiseFleetItemDragButton itemButton;

    public void Init(VSCruiseFleetItemListView v)
    {
        this._view = v;
    }

    void Awake()
    {
		GameObject button = Instantiate(prefabItemDragButton);
		button.transform.SetParent(transform);
		button.transform.localScale = Vector3.one;
		button.transform.localPosition = Vector3.zero;
		itemButton = button.GetComponent<VSCruiseFleetItemDragButton>();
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
		// Hidden cells are skipped, since their button may hold an old source.
		if (itemButton.gameObject.activeSelf)
        {
        	itemButton.Refresh();
        }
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
