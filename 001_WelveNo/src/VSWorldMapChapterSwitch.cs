/*
 * Jumps the world-map camera to aimsChapterPos when this node is tapped, using the same 0.5 s and
 * 12 pixel tap test as the chapter nodes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VSWorldMapChapterSwitch : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Vector2 aimsChapterPos;
	
	private bool clickStart;
    private float clickTimer;
    
	void Awake()
    {
        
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
		VSWorldMapCamera camera = VSWorldMapCamera.current;

        if (clickTimer > 0.5f)
        {
            return;
        }
        if ((data.position - data.pressPosition).sqrMagnitude > 12f * 12f)
        {
            return;
        }
		
		Vector2 d = aimsChapterPos - (Vector2)camera.transform.position;

        // Skips the jump when the camera is within 1 unit already. The camera's z is kept, so only
        // x and y change, and the sound plays either way.
        if (d.sqrMagnitude>1f)
		{
            Vector3 worldPos = new Vector3(aimsChapterPos.x, aimsChapterPos.y, camera.transform.position.z);
			camera.WorldPosJump(worldPos);
		}
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonSwitchChapter);
	}
	
	public void OnPointerDown(PointerEventData data)
    {
        clickStart = true;
        clickTimer = 0f;
    }
}
