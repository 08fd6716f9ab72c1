/*
 * A single Unity component plays interface sounds as one-shot clips through its AudioSource. Init
 * finds or creates the player object and has Init_ build a clip manager over an enum of audio
 * types. SetUISound then maps integer ids to enum values, with slot 0 holding the "none" value.
 * The static Play overloads forward to the shared instance and return false until Init has set it.
 * Mute skips playback but still reports success.
 */
using UnityEngine;
using System;

/// <summary>
/// Guarantees the AudioSource that Awake fetches and every Play overload uses.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AlviTecSoundPlayer : MonoBehaviour
{
    /// <summary>
    /// 界面音效的id, 0为无; 用SetUISound设定对应的音效
    /// </summary>
    public enum UISoundType
    {
        ButtonClick = 1,
        ButtonClick2,
        ButtonClick3,
        ButtonClickBack,
        Error,
    }

    /// <summary>
    /// 窗口按钮的音效(界面音效id, 用Play(int)播放)
    /// </summary>
    public class SE_TYPE
    {
        public const int OK = (int)UISoundType.ButtonClick;
        public const int YES = (int)UISoundType.ButtonClick;
        public const int NO = (int)UISoundType.ButtonClickBack;
        public const int CLOSE = (int)UISoundType.ButtonClickBack;
    }

    public class SoundType
    {
        public const int LobbyBottomButton = (int)UISoundType.ButtonClick2;
    }

    public class AlviTecSound
    {
        public const int TabSwitch = (int)UISoundType.ButtonClick3;
    }

    public static AlviTecSoundPlayer instance;

    public string audioResPath = "Audio/UI";

    public bool mute = false;

    private AudioSource audioSource;
    private CibaAudioClipManager clipManager;

    /// <summary>
    /// Indexed by UI sound id; slot 0 is the none value from Init_, returned for out-of-range ids.
    /// </summary>
    private System.Collections.Generic.List<System.Enum> id2AudioType = new System.Collections.Generic.List<System.Enum>();

    /// <summary>
    /// Once an instance exists, later calls return it unchanged, so their enumType and noneType are
    /// ignored. A scene object already named "AlviTecSoundPlayer" is used before the prefab is
    /// loaded, and it must carry this component.
    /// </summary>
    public static AlviTecSoundPlayer Init(System.Type enumType, System.Enum noneType, string prefabPath = "GlobalObject/AlviTecSoundPlayer")
    {
        if (instance == null)
        {
            GameObject go = GameObject.Find("AlviTecSoundPlayer");
            if (go == null)
            {
                GameObject prefab = Resources.Load<GameObject>(prefabPath);
                go = Instantiate(prefab);
                go.name = "AlviTecSoundPlayer";
                DontDestroyOnLoad(go);
            }
            instance = go.GetComponent<AlviTecSoundPlayer>();
            instance.Init_(enumType, noneType);
            return instance;
        }
        return instance;
    }

    public static bool Play(int uiSoundId)
    {
        if (instance == null)
            return false;
        return instance.Play_(uiSoundId);
    }
    public static bool Play(System.Enum audioType)
    {
        if (instance == null)
            return false;
        return instance.Play_(audioType);
    }

    public static bool Play(string audioName)
    {
        if (instance == null)
            return false;
        return instance.Play_(audioName);
    }

    /// <summary>
    /// Plays at the AudioSource's default volume, bypassing the clip manager, and returns true even
    /// when muted.
    /// </summary>
    public static bool Play(AudioClip clip)
    {
        if (instance == null)
            return false;
        if (!instance.mute)
            instance.audioSource.PlayOneShot(clip);
        return true;
    }

    public static System.Enum GetAudioType(int uiSoundId)
    {
        return instance.GetAudioType_(uiSoundId);
    }

    public static void SetMute(bool mute)
    {
        if (instance == null)
            return;
        instance.mute = mute;
    }


    /// <summary>
    /// Pads the list up to id, so every skipped id plays nothing. For example, on [None],
    /// SetUISound(3, X) appends None twice more and then X, giving [None, None, None, X]. It
    /// returns this so calls can be chained.
    /// </summary>
    public AlviTecSoundPlayer SetUISound(int id, System.Enum type)
    {
        while(id2AudioType.Count <= id)
        {
            id2AudioType.Add(id2AudioType.Count > 0 ? id2AudioType[0] : type);
        }
        id2AudioType[id] = type;
        return this;
    }

    /// <summary>
    /// Must run before any Play_ call, since it creates the clip manager. Clearing the list drops
    /// all earlier SetUISound mappings.
    /// </summary>
    public void Init_(System.Type enumType, System.Enum noneType)
    {
	    clipManager = CibaAudioClipManager.CreateManager(audioResPath, enumType);

        id2AudioType.Clear();
        id2AudioType.Add(noneType);
    }

    public System.Enum GetAudioType_(int uiSoundId)
    {
        if(uiSoundId <= 0 || uiSoundId >= id2AudioType.Count)
        {
            return id2AudioType[0];
        }
        return id2AudioType[uiSoundId];
    }


    /// <summary>
    /// Id 0, negative ids and ids never set up return false without a lookup.
    /// </summary>
    public bool Play_(int uiSoundId)
    {
        if(uiSoundId <= 0 || uiSoundId >= id2AudioType.Count)
            return false;
        var clip = this.clipManager.GetClip(id2AudioType[uiSoundId]);
        // isNone marks a lookup that found no clip. A muted hit still returns true.
        if(!clip.isNone)
        {
            if(!mute)
                audioSource.PlayOneShot(clip.clip, clip.volume);
			return true;
        }
        return false;
    }

    public bool Play_(string audioName)
    {
        var clip = this.clipManager.GetClip(audioName);
        if(!clip.isNone)
        {
            if(!mute)
                audioSource.PlayOneShot(clip.clip, clip.volume);
            return true;
        }
        return false;
    }
    
    public bool Play_(System.Enum audioType)
    {
        // A null enum is rejected before it reaches the clip manager.
        if(audioType == null)
            return false;
        var clip = this.clipManager.GetClip(audioType);
        if(!clip.isNone)
        {
            if(!mute)
                audioSource.PlayOneShot(clip.clip, clip.volume);
            return true;
        }
        return false;
    }

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }
}
