/*
 * Treats a press on the plant as a tap that opens the Book page for plantName. Update counts the
 * time since the last pointer down. Pointer up acts only if that press lasted at most 0.5 s and
 * moved at most 12 pixels.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlantManager : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool clickStart = false;
    private float clickTimer = 0f;

	public string plantName = string.Empty;

	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
		if (clickStart)
		{
			clickTimer += Time.deltaTime;
		}
	}

    public void OnPointerDown(PointerEventData data)
    {
        clickStart = true;
        clickTimer = 0f;
    }
    public void OnPointerUp(PointerEventData data)
    {
        if (clickTimer > 0.5f)
        {
            return;
        }
        var delta = data.position - data.pressPosition;
        // Comparing the squared length with 144 avoids a square root; a 13-pixel drag along one
        // axis (169) is rejected.
        if (delta.sqrMagnitude > 12f*12f)
        {
            return;
        }
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse, 1f);

		if (plantName != null)
		{
			VSLobbyMain.instance.ui.pageManager.Show("Book", plantName);
		}
	}
}
