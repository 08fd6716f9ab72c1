/*
 * Hands its GameObject back to VSAudioPlayer.Free once the attached AudioSource stops playing,
 * checked each LateUpdate.
 */
using UnityEngine;

public class VSAudioHelper : MonoBehaviour
{
    private AudioSource source;
    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    void LateUpdate()
    {
        if(!source.isPlaying)
        {
            VSAudioPlayer.Free(gameObject);
        }
    }
}
