/*
 * Connects one entry of a ListView to the code that created it. Init stores a remark, a data
 * object and a callback, then hooks the entry's StdButton so a click or press calls the callback
 * with this item and its data and hides any PopupMenu on the owning list. InitPopup instead makes
 * a sub menu through PopupMenu.Create and hooks the button to show it on click, or on pointer
 * enter with a check on leave. listView must be set before any button event fires, as the ListView
 * create methods do.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

// This class is responsible for linking views with list items.  It also forwards button events to the
// appropriate calling script as needed.
public class ListViewItem : MonoBehaviour
{
	public delegate void Callback( ListViewItem viewItem, object data );

	[HideInInspector] public ListView listView;

	public bool				popup {			// popup为true:当鼠标移动到上方时会弹出popupMenu
			get; protected set;
	}

	public object			data {			// data为通过init传进来的object 该值会在callback中回调
			get; protected set;
	}

	public Callback			callback {		// ListViewItem中初始化的回调函数
			get; protected set;
	}

	public string			typeRemark {	// ListViewItem中初始化的typeRemark,其主要目的是用来区分不同的ListViewItem以实现相同的callback
			get; protected set; 
	}

	public PopupMenu popupMenu {
			get; protected set;
	}

	/// <summary>
	/// clickOrDrag true binds onClick and false binds onPress; each call adds another listener
	/// without removing earlier ones, so initialising an item twice makes one click run the
	/// callback twice.
	/// </summary>
	public void Init( string typeRemark, object data, bool clickOrDrag, Callback callback )
	{
		popup = false;
		this.typeRemark = typeRemark;
		this.data = data;
		this.callback = callback;

		if( GetComponent< StdButton>() )
		{
			if( clickOrDrag )
				GetComponent< StdButton >().onClick.AddListener( OnAction );		// Bind delegate for clicking (default)
			else
				GetComponent< StdButton >().onPress.AddListener( OnActionPress );	// Bind delegate for dragging
		}
	}

	/// <summary>
	/// Passing rootMenu null makes the new menu its own root; this item becomes its creator, so the
	/// menu is parented under this item.
	/// </summary>
	public PopupMenu InitPopup(string popupName, float width, GameObject uiNode, PopupMenu rootMenu, bool clickOrEnter )
	{
		popup = true;
		typeRemark = popupName;
		data = null;

		// create popupMenu
		popupMenu = PopupMenu.Create( popupName, width, uiNode, rootMenu, this );

		if( GetComponent< StdButton>() )
		{
			if( clickOrEnter )
				GetComponent< StdButton >().onClick.AddListener( OnActionPopup );	// Bind delegate for click popup (default)
			else
			{
				GetComponent< StdButton >().onEnter.AddListener( OnActionPopup );	// Bind delegate for enter popup
				GetComponent< StdButton >().onLeave.AddListener( OnActionPopupCannel );
			}
		}

		return popupMenu;
	}

	private void OnAction()
	{
		// Provide instance of this list view item and it's data object to calling script callback
		if( callback != null )
			callback( this, data );

		// 基本上所有的通用实现都会有这一句
		if(listView.GetComponent<PopupMenu>())
			listView.GetComponent<PopupMenu>().Hide();
	}

	private void OnActionPress( bool press )
	{
		// Only the press-down edge runs the callback; the call with false on release is ignored.
		if( !press ) return;

		// Provide instance of this list view item and it's data object to calling script callback
		if( callback != null )
			callback( this, data );

		if(listView.GetComponent<PopupMenu>())
			listView.GetComponent<PopupMenu>().Hide();
	}

	private void OnActionPopup()
	{
		popupMenu.Show();
	}

	private void OnActionPopupCannel()
	{
		// Hides the sub menu only when the pointer has not moved onto it, so moving from this item
		// into its menu keeps the menu open.
		popupMenu.TryHideWhenMouseLeaveCreator();
	}
}
