/*
 * Builds and tracks a list or grid of item objects under a content object, and resizes that
 * content so a scroll view can scroll over all of them. Awake picks the content object and checks
 * whether it has a GridLayoutGroup. Every create method copies or pools an item, parents it to the
 * content and makes sure it has a ListViewItem pointing back here. It then records the item in the
 * list and resizes the content. Clearing and removing destroy or free the objects, drop them from
 * the list and recompute the height from the remaining children. Awake must have run before any
 * create call, since all of them use viewContent.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

// This class is responsible for creating and maintaining the actual list of items on the view
// NOTE: ListView only applies to ScrollView/GridView Object.
public class ListView : MonoBehaviour 
{
	/// <summary>
	/// Template copied for each item by CreateItem, CreateItemWithPool and CreateItemButton; its
	/// name becomes the item object's name or the start of it.
	/// </summary>
	public GameObject itemButtonType;

	[HideInInspector] public GameObject viewContent;	// The object that contains the actual list items (the ScrollRect content, or this object when there is no ScrollRect)

	/// <summary>
	/// Set once in Awake; when true, ResizeContent counts rows of grid cells instead of stacked
	/// rows.
	/// </summary>
	protected bool gridLayout;

	private List<ListViewItem> m_Items = new List<ListViewItem> ();		// To keep track of items in the list and maintain button actions on them

	protected void Awake()
	{
		if( GetComponent< ScrollRect >() )
			viewContent = GetComponent< ScrollRect >().content.gameObject;
		else
			viewContent = gameObject;
		
		// The layout check is made on the content object, not on this object, so a grid must sit
		// on the ScrollRect content.
		gridLayout = viewContent.GetComponent< GridLayoutGroup >() != null;
	}

	public List< ListViewItem > items
	{
		get{ return m_Items; }
	}

	public void Remove(ListViewItem item)
	{
		GameObject itemObject = item.gameObject;
		DestroyImmediate(itemObject);
		ResizeContent( itemObject );
		m_Items.Remove( item );
	}

	public void Clear()
	{
		foreach( ListViewItem item in m_Items )
			Destroy( item.gameObject );

		// DetachChildren empties the content's child list at once, so the resize that follows
		// counts zero children even though Destroy only takes effect at the end of the frame; with
		// no children the height becomes top padding minus one spacing.
		viewContent.transform.DetachChildren();
		ResizeContent( null );
		m_Items.Clear();
	}

	public void ClearWithPool()
	{
		// Pooled objects go back to the pool instead of being destroyed, and the detach below
		// unparents whatever is still a child of the content.
		foreach( ListViewItem item in m_Items )
			CibaGameObjectPool.Free( item.gameObject );
	
		viewContent.transform.DetachChildren();
		ResizeContent( null );
		m_Items.Clear();
	}

	/// <summary>
	/// Matches on the GameObject name, so items made by CreateItem or CreateItemWithPool all share
	/// the template name and switch together, while CreateItemButton names carry an extra suffix;
	/// each matching item must have a StdButton.
	/// </summary>
	public void SetItemInteractable( string name,bool interactable )
	{
		foreach( ListViewItem item in m_Items )
		{
			if( item.name == name)
				item.GetComponent<StdButton>().interactable = interactable;
		}
	}

	/// <summary>
	/// typeRemark is only set through ListViewItem.Init or InitPopup, so items not yet initialised
	/// have a null remark and match no non-null argument.
	/// </summary>
	public void SetItemInteractableByTypeRemark( string typeRemark,bool interactable )
	{
		foreach( ListViewItem item in m_Items )
		{
			if( item.typeRemark == typeRemark)
				item.GetComponent<StdButton>().interactable = interactable;
		}
	}

    // 创建一个ListViewItem，会被挂接
	public GameObject CreateItem()
	{
		GameObject item = Instantiate( itemButtonType );
		// The new item becomes the last child of the content, so layout order follows creation
		// order.
		item.transform.SetParent( viewContent.transform );
        // SetParent keeps world scale by default, which can leave an odd local scale under a
        // scaled canvas; resetting to one makes the item match the template size.
        item.transform.localScale = new Vector3( 1,1,1 );
		item.name = itemButtonType.name;

		ListViewItem viewItem = item.GetComponent< ListViewItem >();
		// Templates without a ListViewItem get one added, so every tracked entry can route its
		// button events back through listView.
		if( viewItem == null )
			viewItem = item.AddComponent< ListViewItem >();

		viewItem.listView = this;
		m_Items.Add( viewItem );

		// Passing the new item lets the vertical resize read its LayoutElement.minHeight as the
		// height of every row.
		ResizeContent( item );

		return item;
	}

	// 创建一个ListViewItem，会被挂接
	public GameObject CreateItemWithPool()
	{
		// Same as CreateItem but takes the object from CibaGameObjectPool; ClearWithPool is the
		// clearing method that hands such objects back to the pool.
		GameObject item = CibaGameObjectPool.Get(itemButtonType);
		item.transform.SetParent( viewContent.transform );
        item.transform.localScale = new Vector3( 1,1,1 );
		item.name = itemButtonType.name;

		ListViewItem viewItem = item.GetComponent< ListViewItem >();
		if( viewItem == null )
			viewItem = item.AddComponent< ListViewItem >();

		viewItem.listView = this;
		m_Items.Add( viewItem );

		ResizeContent( item );

		return item;
	}

	// 创建一个ListViewItem，会被挂接
	public ListViewItem CreateItemButton(  string itemName )
	{
		GameObject item = Instantiate( itemButtonType );
		item.transform.SetParent( viewContent.transform );
		item.transform.localScale = new Vector3( 1,1,1 );
		// Appends a dot and the display text, e.g. template Button with itemName Save gives
		// Button.Save; SetItemInteractable must be given this full name.
		item.name = itemButtonType.name + "." + itemName;

        // A child named Text is optional here; without one the object keeps its template label.
        if (item.transform.Find("Text"))
        {
            Text text = item.transform.Find("Text").GetComponent<Text>();
            text.text = itemName;
        }

		ListViewItem viewItem = item.GetComponent< ListViewItem >();
		if( viewItem == null )
			viewItem = item.AddComponent< ListViewItem >();

		viewItem.listView = this;
		m_Items.Add( viewItem );

		// Calls the vertical resize directly, skipping the grid check and the scroll reset in
		// ResizeContent, so this path needs a VerticalLayoutGroup on the content.
		_ResizeVerticalContent( item );

		return viewItem;
	}

	public ListViewItem CreateTextButton(  string itemName )
	{
		// The prefab comes from Resources on every call instead of from itemButtonType, and it
		// must have a child named Text.
		GameObject pref = Resources.Load< GameObject >( "GUI/Prefab/ItemTextButton" );
		GameObject item = Instantiate( pref );
		item.transform.SetParent( viewContent.transform );
		item.transform.localScale = new Vector3( 1,1,1 );
		// Uses an underscore separator, unlike the dot in CreateItemButton, giving names such as
		// ItemTextButton_Save.
		item.name = pref.name + "_" + itemName;

		Text text = item.transform.Find( "Text" ).GetComponent< Text >();
		// Each component is a byte value divided by 255 to give the 0 to 1 range that Color
		// expects.
		text.color = new Color( 0xA9/255.0f,0xDD/255.0f,0xFD/255.0f );
		text.text = itemName;

		ListViewItem viewItem = item.GetComponent< ListViewItem >();
		if( viewItem == null )
			viewItem = item.AddComponent< ListViewItem >();

		viewItem.listView = this;
		m_Items.Add( viewItem );

		_ResizeVerticalContent( item );

		return viewItem;
	}

    void Start()
    {

    }

	// Calculate size of parent object based on number of items in the list
	// button - The button we just added to the list - Use null for dynamic resize (recalculates everything)
	public void ResizeContent( GameObject button = null )
	{
		if( gridLayout )
			_ResizeGridContent( button );
		else
			_ResizeVerticalContent( button );

		// Normalised position (1,1) is the top-right, so every resize scrolls the view back to its
		// start.
		ScrollRect scrollRect = GetComponent< ScrollRect >();
		if( scrollRect != null )
			scrollRect.normalizedPosition = new Vector2( 1,1 );
	}

	private void _ResizeVerticalContent( GameObject button )
	{
		// Get size parameters of the list items
		float buttonHeight;
		// With no button given, the first child's minHeight stands for every row, so all rows are
		// taken as equally tall; an empty content uses height 0.
		if( button == null )
		{
			if( viewContent.transform.childCount > 0 )
				buttonHeight = viewContent.transform.GetChild(0).GetComponent< LayoutElement >().minHeight;
			else
				buttonHeight = 0;
		}
		else
		{
			buttonHeight = button.GetComponent< LayoutElement >().minHeight;
		}
		float spacing = viewContent.GetComponent< VerticalLayoutGroup >().spacing;
		float top = viewContent.GetComponent< VerticalLayoutGroup >().padding.top;

		// Height is the child count times (spacing + row height), minus one spacing, plus top
		// padding; e.g. 3 rows of 40 with spacing 5 and top 10 give 3*45 - 5 + 10 = 140. Bottom
		// padding is not added and the width is kept.
		viewContent.GetComponent<RectTransform>().sizeDelta = new Vector2(
			viewContent.GetComponent<RectTransform>().sizeDelta.x, 
			viewContent.transform.childCount * (spacing + buttonHeight) - spacing + top );
	}

	private void _ResizeGridContent( GameObject button )
	{
		// Get size parameters of the list items
		float itemHeight = viewContent.GetComponent< GridLayoutGroup >().cellSize.y;
		float spacing = viewContent.GetComponent< GridLayoutGroup >().spacing.y;
		float top = viewContent.GetComponent< GridLayoutGroup >().padding.top;
		// Number of whole cells that fit across the content width, truncated; e.g. width 500 with
		// 120-wide cells gives 4. Horizontal spacing is not counted.
		int itemPerCol = (int)(viewContent.GetComponent<RectTransform>().rect.width / viewContent.GetComponent< GridLayoutGroup >().cellSize.x);

		// The child count is rounded up to whole rows; e.g. 10 items at 4 per row give 3 rows, and
		// with cell height 100, spacing 10 and top 0 the height is 3*110 - 10 = 320.
		viewContent.GetComponent<RectTransform>().sizeDelta = new Vector2(
		    viewContent.GetComponent<RectTransform>().sizeDelta.x, 
            ( viewContent.transform.childCount % itemPerCol != 0 ? viewContent.transform.childCount/itemPerCol + 1 : viewContent.transform.childCount/itemPerCol )
		    * (spacing + itemHeight) - spacing + top );
	}
}
