/*
 * Shows a paged tutorial where each TutorialItem in m_List fills the title, body text, alignment
 * and an optional picture, and Prev and Next step the index within the list. Init looks up the
 * panel parts by scene path, resets to the first page and refreshes. _UpdateState then turns off
 * Prev on the first page and Next on the last.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//Tutorial教学弹出窗口
public class MessageBoxTutorial : MonoBehaviour 
{
	private Image m_Picture;
	private Text m_Text;
	private Text m_Title;
	private StdButton m_Prev;
	private StdButton m_Next;

	private int m_CurIdx;
	private List< TutorialItem > m_List = new List< TutorialItem >();

	#region ------------------------- Public functions

	public void Init( string tutorialName )
	{
		m_Picture = GameObject.Find( "MessageBoxTutorial/Panel/Picture" ).GetComponent< Image >();
		m_Text	 = GameObject.Find( "MessageBoxTutorial/Panel/Text" ).GetComponent< Text >();
		m_Title	 = GameObject.Find( "MessageBoxTutorial/Panel/Title" ).GetComponent< Text >();
		m_Next = GameObject.Find( "MessageBoxTutorial/Next" ).GetComponent< StdButton >();
		m_Prev = GameObject.Find( "MessageBoxTutorial/Prev" ).GetComponent< StdButton >();
		m_CurIdx = 0;
		_UpdateState();
	}

	#endregion

	#region ------------------------- Event functions

	void Update () 
	{
	}

	public void OnPrev()
	{
		// Clamped at 0, so Prev on the first page just redraws the same page.
		m_CurIdx--;
		if( m_CurIdx < 0 )
			m_CurIdx = 0;

		_UpdateState();
	}

	public void OnNext()
	{
		m_CurIdx++;
		
		// Clamped to the last page; with an empty list this yields -1, and _UpdateState then skips
		// the content because the count is 0.
		if( m_CurIdx > m_List.Count-1 )
			m_CurIdx = m_List.Count-1;
		
		_UpdateState();
	}
	
	#endregion
	
	#region ------------------------- Private functions
	
	private void _UpdateState()
	{
		if( m_List.Count == 0 )
		{
			m_Prev.interactable = false;
			m_Next.interactable = false;
		}
		else
		{
			m_Prev.interactable = true;
			m_Next.interactable = true;
		}

		// Both checks apply per call, so a single page turns off both Prev and Next.
		if( m_CurIdx == 0 )
		{
			m_Prev.interactable = false;
		}
		if( m_CurIdx == m_List.Count-1 ) 
		{
			m_Next.interactable = false;
		}
		
		if( m_List.Count > 0 )
		{
			m_Text.text = m_List[ m_CurIdx ].text;
			// A null align, or any value other than Left, Center or Right, keeps the alignment
			// from the page shown before.
			if( m_List[ m_CurIdx ].align != null )
			{
				if( m_List[ m_CurIdx ].align == "Left" )
				{
					m_Text.alignment = TextAnchor.UpperLeft;
				}
				else if( m_List[ m_CurIdx ].align == "Center" )
				{
					m_Text.alignment = TextAnchor.UpperCenter;
				}
				else if( m_List[ m_CurIdx ].align == "Right" )
				{
					m_Text.alignment = TextAnchor.UpperRight;
				}
			}
			m_Title.text = m_List[ m_CurIdx ].title;
			Sprite picture = string.IsNullOrEmpty( m_List[ m_CurIdx ].pictureName ) ? null : Resources.Load< Sprite >( "GUI/Tutorial/" + m_List[ m_CurIdx ].pictureName );
			if( picture != null )
			{
				m_Picture.sprite = picture;
				// The LayoutElement is sized to the sprite's pixel rect so the picture shows at
				// native size; e.g. a 256 by 128 sprite asks for 256 by 128.
				m_Picture.GetComponent< LayoutElement >().preferredWidth = m_Picture.sprite.rect.width;
				m_Picture.GetComponent< LayoutElement >().preferredHeight = m_Picture.sprite.rect.height;
			}
			else
			{
				//------现在改成配置里面没有图片就不显示了
				m_Picture.sprite = null;
				// Zero preferred size lets the layout give no space to the picture on pages
				// without one.
				m_Picture.GetComponent< LayoutElement >().preferredWidth = 0;
				m_Picture.GetComponent< LayoutElement >().preferredHeight = 0;
			}
		}
	}
	
	#endregion
}
