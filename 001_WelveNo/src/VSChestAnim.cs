/*
 * Plays a chest-opening frame animation on this object's Image using real time. Init picks the
 * normal or the other sprite set and starts playback. Update maps elapsed time linearly onto
 * frames and holds the last frame once durationTime has passed. Enabling the object resets the
 * timer and disabling it stops playback, so Init must be called again after re-enabling.
 */
using UnityEngine;
using UnityEngine.UI;
public class VSChestAnim : MonoBehaviour
{
    private Image image;
    public Sprite[] sprites_Normal;
    public Sprite[] sprites_BpChest;
    private Sprite[] sprites;
    public float m_Timer = 0;
    public float durationTime = 2;
    private bool _play;
    void Update()
    {
        if (_play)
        {
            m_Timer += Time.unscaledDeltaTime;
            if (m_Timer > durationTime)
            {
                image.sprite = sprites[sprites.Length - 1];
            }
            else
            {
                // With 8 sprites, a duration of 2 and a timer of 1.1, the index is 4. At exactly
                // timer == duration the result is 8, and the clamp brings it to 7.
                int index = (int)((this.sprites.Length) * m_Timer / durationTime);
                if (index >= sprites.Length)
                {
                    index = sprites.Length - 1;
                }
                image.sprite = sprites[index];
            }
        }
    }

    public void Init(bool normalChest)
    {
        if(normalChest)
        {
            sprites = sprites_Normal;
        }
        else
        {
            sprites = sprites_BpChest;
        }
        _play = true;
    }

    void OnDisable()
    {
        _play = false;
    }

    void OnEnable()
    {
        m_Timer = 0;
    }


    void Awake()
    {
        image = GetComponent<Image>();
    }

}
