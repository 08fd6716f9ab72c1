/*
 * After each update, copies a camera's rotation onto this object so it faces that camera, and does
 * so in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraBillboard : MonoBehaviour
{
    public Camera targetCamera;

    private void LateUpdate()
    {
        if (targetCamera != null)
        {
            this.transform.rotation = targetCamera.transform.rotation;
        }
        else if (Application.isPlaying)
        {
            this.transform.rotation = Camera.main.transform.rotation;
        }
    }
}
