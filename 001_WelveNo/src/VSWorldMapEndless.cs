/*
 * Shows the endless-mode entry on the map once login finishes and endless mode is open, and enters
 * that mode on a tap. The icon and links start hidden. The collider is enabled only when the mode
 * is open, so a closed mode leaves nothing to tap.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class VSWorldMapEndless : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public GameObject goEndlessIcon;
	public GameObject[] toChapter;

    private bool clickStart;
    private float clickTimer;

    private bool _locked;

    void Update()
    {
        if (clickStart)
        {
            clickTimer += Time.deltaTime;
        }
    }

    IEnumerator Start() {
		goEndlessIcon.SetActive(false);
		foreach (var go in toChapter) {
			go.SetActive(false);
		}
		yield return new WaitUntil(()=>GameClient.isLoginOK);
		if (VSWorldData.missionPass.IsEndlessModeOpen()) {
			goEndlessIcon.SetActive(true);
			foreach (var go in toChapter) {
				go.SetActive(true);
			}
			GetComponent<Collider2D>().enabled = true;
		} else {
			goEndlessIcon.SetActive(false);
			foreach (var go in toChapter) {
				go.SetActive(false);
			}
			GetComponent<Collider2D>().enabled = false;
		}
	}
	
	public void OnPointerUp(PointerEventData data) {
		// Same tap test as the chapter nodes: released within 0.5 s and 12 pixels of the press.
		if (clickTimer > 0.5f)
        {
            return;
        }
        if ((data.position - data.pressPosition).sqrMagnitude > 12f * 12f)
        {
            return;
        }
		VSWorldMapCamera.current.LockForAMoment();
		EnterEndless();
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonEnterEndless);
	}

    public void OnPointerDown(PointerEventData data)
    {
        clickStart = true;
        clickTimer = 0f;
    }

	/// <summary>
	/// Static, so other code can open the Endless page without this node.
	/// </summary>
	public static void EnterEndless() {
		VSLobbyMain.instance.ui.pageManager.Show("Endless", null, null);
	}
}
