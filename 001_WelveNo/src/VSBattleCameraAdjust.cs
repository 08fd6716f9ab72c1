/*
 * Fits a battle camera to the screen shape on Awake, and in the editor too through
 * ExecuteInEditMode. Screens with a height/width ratio under 2 use the whole viewport with the
 * first size and y position. Taller screens use the second pair and a viewport cut to
 * Screen.safeArea.
 */
using UnityEngine;
[ExecuteInEditMode]
public class VSBattleCameraAdjust : MonoBehaviour
{
    public float cameraPosY1 = -315f;
    public float cameraSize1 = 2500f;
    public float cameraPosY2 = -350f;
    public float cameraSize2 = 1000f;
    public void Set(Camera camera)
    {
        var sa = Screen.safeArea;
        // Example: 1920 by 1080 gives about 1.78 and takes the full-screen branch, while 2436 by
        // 1125 gives about 2.17 and takes the safe-area branch.
        if ((float)Screen.height / (float)Screen.width < 2.0f)
        {
            camera.rect = new Rect(0, 0, 1, 1);
            camera.orthographicSize = cameraSize1;
            if (camera.GetComponent<BattleCamera>())
                camera.GetComponent<BattleCamera>().InitPosition(new Vector3(0, cameraPosY1, camera.transform.position.z));
        }
        else
        {
            camera.orthographicSize = cameraSize2;
            if (camera.GetComponent<BattleCamera>())
                camera.GetComponent<BattleCamera>().InitPosition(new Vector3(0, cameraPosY2, camera.transform.position.z));

            // Safe-area pixels are divided by the screen size because camera.rect expects viewport
            // fractions from 0 to 1.
            Rect cameraRect = new Rect();
            cameraRect.x = sa.x / Screen.width;
            cameraRect.y = sa.y / Screen.height;
            cameraRect.width = sa.width / Screen.width;
            cameraRect.height = sa.height / Screen.height;
            camera.rect = cameraRect;
        }
    }
    void Awake()
    {
        Set(GetComponent<Camera>());
    }
}
