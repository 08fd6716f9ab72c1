/*
 * Draws a chapter node's progress on the world map and opens that chapter's page on a tap. Start
 * waits for login, then Show marks milestones (chapterNum - 1) * 60 + 15, 30, 45 and 60, which are
 * 135, 150, 165 and 180 for chapter 3. A tap counts only when released within 0.5 s and 12 pixels
 * of the press. The node is then checked for a lock, the camera is frozen briefly, and either a
 * locked message or the page named after this GameObject is shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class VSWorldMapChapter : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public int chapterNum;
	
	public GameObject circle1;
	public GameObject circle2;
	public GameObject circle3;
	public GameObject circle4;
	
	public GameObject line1;
	public GameObject line2;
	public GameObject line3;
	
	public GameObject textMesh;
	
	private bool clickStart;
    /// <summary>
    /// Counts from the latest press; OnPointerDown resets it.
    /// </summary>
    private float clickTimer;
	
	private bool _locked;
	
	void Awake()
    {
		
    }
	
	IEnumerator Start() {
		yield return new WaitUntil(()=>GameClient.isLoginOK);
		Show();
	}
	
    void Update()
	{
        if (clickStart)
        {
            clickTimer += Time.deltaTime;
        }
    }
	
	public void OnPointerUp(PointerEventData data)
    {
        if (clickTimer > 0.5f)
        {
            return;
        }
        if ((data.position - data.pressPosition).sqrMagnitude > 12f * 12f)
        {
            return;
        }
		
		// Chapter 1 is never locked; any other chapter needs its first milestone index,
		// (chapterNum - 1) * 60, passed.
		_locked = !VSWorldData.missionPass.IsPass((chapterNum - 1) * 60, -1) && chapterNum != 1;
		// Freezes map dragging for a second whether or not the chapter opens.
		VSWorldMapCamera.current.LockForAMoment();
		if (_locked) {
			CibaPopupFixWindow.ShowMsg (CibaLocalization.GetScene ("LockedOnClick"), data.position);
			VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            return;
		}
		VSLobbyMain.instance.ui.pageManager.Show(name, null, null);
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonEnterChapter);
	}
	
	public void OnPointerDown(PointerEventData data)
    {
        clickStart = true;
        clickTimer = 0f;
    }
	
	public void Show() {
		// Only objects whose name starts with Chapter get progress drawn.
		if (name.StartsWith("Chapter")) {
			if (VSWorldData.missionPass.IsPass((chapterNum - 1) * 60, -1) && chapterNum != 1) {
				circle1.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				textMesh.SetActive(true);
			}
			
			if (VSWorldData.missionPass.IsPass((chapterNum - 1) * 60 + 15, -1)) {
				// Each passed milestone turns its circle cyan, shows the line after it and makes
				// the next circle white.
				circle1.GetComponent<SpriteRenderer>().color = new Color(0f, 1f, 1f, 1f);
				line1.SetActive(true);
				circle2.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			
			if (VSWorldData.missionPass.IsPass((chapterNum - 1) * 60 + 30, -1)) {
				circle2.GetComponent<SpriteRenderer>().color = new Color(0f, 1f, 1f, 1f);
				line2.SetActive(true);
				circle3.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			
			if (VSWorldData.missionPass.IsPass((chapterNum - 1) * 60 + 45, -1)) {
				circle3.GetComponent<SpriteRenderer>().color = new Color(0f, 1f, 1f, 1f);
				line3.SetActive(true);
				circle4.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			
			if (VSWorldData.missionPass.IsPass((chapterNum - 1) * 60 + 60, -1)) {
				circle4.GetComponent<SpriteRenderer>().color = new Color(0f, 1f, 1f, 1f);
			}
		}
    }
}
