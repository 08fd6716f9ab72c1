/*
 * Runs a conversation box that shows one entry of m_List at a time as a new bubble in a scroll
 * view; earlier bubbles stay until OnDisable destroys all children. Init looks up the view and
 * button labels by scene path, resets the index and speaker colour table, and shows the first
 * entry. Each OnContinue advances the index and adds the next bubble; once past the last entry it
 * exits the modal window with Cancel. Each bubble's prefab, portrait, tint, text and name come
 * from the DialogItem at that index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//弹出式对话框
public class MessageBoxDialog : MonoBehaviour 
{
	private GameObject m_ViewContent;
	private Text m_Skip;
	private Text m_Continue;
	private int m_CurIdx;
	private List< DialogItem > m_List = new List< DialogItem >();
	/// <summary>
	/// Maps speaker colour names to translucent tints and is refilled by Init; unknown or empty
	/// names fall back to grey in _GetColor.
	/// </summary>
	private Dictionary< string,Color > m_ColorDict = new Dictionary< string,Color >();

	#region ------------------------- Monobehaviour functions

	void OnDisable()
	{
		// Destroy only takes effect at frame end, so the child count stays stable while the loop
		// walks the indices.
		for( int i=0; i< m_ViewContent.transform.childCount; i++ )
			Destroy( m_ViewContent.transform.GetChild( i ).gameObject );
	}
	
	void OnEnable()
	{
	}

	#endregion

	#region ------------------------- Public functions

    // 这个Init函数貌似完全没有用到参数中的内容,应该是在最开始开发时候用作测试功能的临时实现方式
	public void Init( string DialogName )
	{
		m_ViewContent = GameObject.Find( "MessageBoxDialog/DialogView/Viewport/Content" );
		m_Skip = GameObject.Find( "MessageBoxDialog/Skip/Text" ).GetComponent< Text >();
		m_Continue = GameObject.Find( "MessageBoxDialog/Continue/Text" ).GetComponent< Text >();
		m_CurIdx = 0;
		m_ColorDict.Clear();
		// Every tint uses alpha 0.1, so the bubble panel colour stays faint.
		m_ColorDict.Add( "Red",new Color( 0.5f,0.1f,0.0f,0.1f ) );
		m_ColorDict.Add( "Blue",new Color( 0.0f,0.4f,1.0f,0.1f ) );
		m_ColorDict.Add( "Green",new Color( 0.25f,0.45f,0.1f,0.1f ) );

		m_Skip.text = CibaLocalization.GetUI( "DialogText","Skip" );
		// With an empty m_List, _UpdateState does nothing and the Continue label keeps its prefab
		// text.
		_UpdateState();
	}

	private Color _GetColor( string color )
	{
		if( color == string.Empty )
			return new Color( 0.4f,0.4f,0.4f,0.1f );

		Color c;
		if( m_ColorDict.TryGetValue( color,out c ) )
			return c;

		return new Color( 0.4f,0.4f,0.4f,0.1f );
	}

	#endregion

	#region ------------------------- Event function

	void Update () 
	{
	}

	public void OnContinue()
	{
		m_CurIdx++;
		// Stepping past the last entry closes the window instead of showing a bubble, which is why
		// the last entry's button is labelled End.
		if( m_CurIdx > m_List.Count-1 )
		{
			CibaModalDialogManager.ExitWindow( ModalDialogExitCode.Cancel );
			return;
		}

		_UpdateState();
	}

	#endregion

	#region ------------------------- Private functions

	private void _UpdateState()
	{
		if( m_List.Count > 0 )
		{
			_CreateDialog(m_CurIdx);
			// e.g. with 3 entries, indices 0 and 1 show Continue and index 2 shows End.
			if( m_CurIdx < m_List.Count-1 )
				m_Continue.text = CibaLocalization.GetUI( "DialogText","Continue" );
			else
				m_Continue.text = CibaLocalization.GetUI( "DialogText","End" );

			// Normalised y 0 is the bottom of the view, where the newest bubble lands as the last
			// child, so it is scrolled into sight.
			GameObject.Find("MessageBoxDialog/DialogView").GetComponent< ScrollRect >().normalizedPosition = new Vector2(0,0);
		}
	}

	public GameObject _CreateDialog( int idx )
	{
		GameObject dialog = null;
		// Left and Right must match exactly, while any type starting with Center picks the centre
		// prefab.
		if( m_List[ idx ].type == "Left" )
			dialog = Resources.Load< GameObject >( "GUI/Dialog/DialogLeft" );
		else if( m_List[ idx ].type == "Right" )
			dialog = Resources.Load< GameObject >( "GUI/Dialog/DialogRight" );
		else if( m_List[ idx ].type.StartsWith( "Center" ) )
			dialog = Resources.Load< GameObject >( "GUI/Dialog/DialogCenter" );

		GameObject item = Instantiate( dialog );
		// An empty portrait name hides the portrait image instead of loading a sprite from
		// GUI/Portrait.
		if( m_List[ idx ].portrait != string.Empty )
		{
			Image image = item.transform.Find( "Portrait" ).GetComponent< Image >();
			image.sprite = Resources.Load< Sprite >( "GUI/Portrait/" + m_List[ idx ].portrait );
		}
		else
		{
			item.transform.Find( "Portrait" ).GetComponent< Image >().enabled = false;
		}

		Image panel = item.GetComponent< Image >();
		panel.color = _GetColor(m_List[ idx ].color); 

		Text messageText = item.transform.Find( "Text" ).GetComponent< Text >();
		messageText.text = m_List[ idx ].msg;

		Text npcNameText = item.transform.Find( "Name" ).GetComponent< Text >();
		npcNameText.text = m_List[ idx ].name;

		item.transform.SetParent( m_ViewContent.transform );
		item.transform.localScale = Vector3.one;

		float buttonHeight = item.GetComponent< LayoutElement >().minHeight;
		float spacing = m_ViewContent.GetComponent< VerticalLayoutGroup >().spacing;
		
		// Height is the bubble count times (spacing + the newest bubble's minHeight), with no
		// padding and no spacing subtracted; e.g. 4 bubbles of 80 with spacing 10 give 360.
		m_ViewContent.GetComponent<RectTransform>().sizeDelta = new Vector2(
			m_ViewContent.GetComponent<RectTransform>().sizeDelta.x, 
			m_ViewContent.transform.childCount * (spacing + buttonHeight) );
		
		return item;
	}

	#endregion
}
