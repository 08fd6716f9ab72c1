/*
 * Creates and controls nested popup menus built from the GUI/Prefab/PopupMenu prefab. A root menu
 * is parented to a given UI node and keeps a list of itself and every sub menu created with it as
 * root. A sub menu is parented to the ListViewItem that opens it and offset from it by that item's
 * list width. Menus start hidden: Show activates one, optionally at a screen position converted to
 * canvas units. Hide either closes one menu and re-enables its buttons or closes every menu under
 * the root, while pointer enter and exit record whether the pointer is over the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PopupMenu : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public string			menuName {
		get; protected set; }

	public PopupMenu		rootMenu {		// a root menu refers to itself, a sub menu to its root
		get; protected set; }

	public ListViewItem		creator {
		get; protected set; }

	public List< PopupMenu > menus {		// set on the root menu only, holds the root and all of its sub menus
		get; protected set; }

	GameObject				m_UINode;
	/// <summary>
	/// True while the pointer is over this menu; read by TryHideWhenMouseLeaveCreator.
	/// </summary>
	bool m_Enter;

	public static PopupMenu Create( string name, float width, GameObject uiNode, PopupMenu root, ListViewItem creator )
	{
		GameObject pref = Resources.Load< GameObject >( "GUI/Prefab/PopupMenu" );
		GameObject popupNode = Instantiate( pref );
		popupNode.name = pref.name + "_" + name;

		//no creator means it's a root else it's a sub menu
		if( creator == null )
		{
			popupNode.transform.SetParent( uiNode.transform );
		}
		else
		{
			popupNode.transform.SetParent( creator.transform );
			// Offset from the creator by the list's width in x, and by the creator's height plus
			// the list's top padding in y.
			popupNode.GetComponent< RectTransform >().anchoredPosition = 
				new Vector2( creator.listView.GetComponent< RectTransform >().sizeDelta.x,
				             creator.GetComponent< RectTransform >().sizeDelta.y
				             + creator.listView.GetComponent< VerticalLayoutGroup >().padding.top );
		}
		popupNode.GetComponent< RectTransform >().sizeDelta =
			new Vector2( width, popupNode.GetComponent< RectTransform >().sizeDelta.y );

		popupNode.transform.localScale = new Vector3( 1,1,1 );

		PopupMenu popup = popupNode.GetComponent< PopupMenu >();
		popup.menuName = name;
		//no root means it's a root else it's a sub menu
		if( root == null )
		{
			popup.rootMenu = popup;
			popup.menus = new List< PopupMenu >();
			popup.menus.Add( popup );
		}
		else
		{
			popup.rootMenu = root;
			root.menus.Add( popup );
		}
		popup.creator = creator;
		popup.m_UINode = uiNode;

		popup.gameObject.SetActive( false );	// will be shown when show is called

		return popupNode.GetComponent< PopupMenu >();
	}

	public bool shown {
		get{ return gameObject.activeSelf; }
	}

	// 在当前位置显示菜单
	public void Show()
	{
		gameObject.SetActive( true );
	}

	// 在指定的位置显示menu,坐标的参考点在其父对象左下角，位置为坐标为设置的位置
	public void Show( Vector2 pos )
	{
		gameObject.SetActive( true );

		CanvasScaler scaler = m_UINode.GetComponent< CanvasScaler >();
		if( scaler.uiScaleMode == CanvasScaler.ScaleMode.ScaleWithScreenSize )
		{
			// Screen pixels are scaled per axis into reference-resolution units; e.g. with a
			// 1920-wide reference on a 960-pixel-wide screen, x 100 becomes 200.
			pos.x = pos.x * ( scaler.referenceResolution.x / Screen.width );
			pos.y = pos.y * ( scaler.referenceResolution.y / Screen.height );
		}
		else if( scaler.uiScaleMode == CanvasScaler.ScaleMode.ConstantPixelSize )
		{
			pos = pos / scaler.scaleFactor;
		}

		GetComponent< RectTransform >().anchorMax = Vector2.zero;
		GetComponent< RectTransform >().anchorMin = Vector2.zero;
		GetComponent< RectTransform >().anchoredPosition = pos;
	}

	// selfOnly为true时只隐藏本菜单并恢复其按钮可用,否则隐藏根菜单下的所有菜单
	public void Hide( bool selfOnly = false )
	{
		if( selfOnly )
		{
			gameObject.SetActive( false );

			// Needs a ListView on the same object; every StdButton directly under its content is
			// made interactable again.
			GameObject listView = GetComponent< ListView >().viewContent;
			for( int i=0; i<listView.transform.childCount; i++ )
			{
				if( listView.transform.GetChild( i ).GetComponent< StdButton >() != null )
				{
					listView.transform.GetChild( i ).GetComponent< StdButton >().interactable = true;
				}
			}
		}
		else
		{
			// Walks the root's list, so hiding from any sub menu closes the root and every other
			// menu under it.
			foreach( PopupMenu pop in this.rootMenu.menus )
			{
				pop.Hide( true );
			}
		}
	}

	public void TryHideWhenMouseLeaveCreator()
	{
		if( !m_Enter )
			Hide(true);
	}

	public void OnPointerEnter( PointerEventData eventData )
	{
		m_Enter = true;
	}

	public void OnPointerExit( PointerEventData eventData )
	{
		m_Enter = false;
	}
}
