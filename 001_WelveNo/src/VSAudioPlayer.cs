/*
 * Plays the game's sound through one persistent player object. One-shot effects go through a
 * shared source, in-battle effects through a pool of child sources, and two music sources are
 * crossfaded by iTween as bosses enter and leave. Init finds or instantiates the player, and its
 * Awake sets the static instance every static call goes through. The pool is static, so _Get and
 * Free share it across the game. Every playback path checks VSOption.soundEnable, and SetMute
 * applies the same switch to all sources.
 */
using UnityEngine;
using System.Collections.Generic;

using Random = UnityEngine.Random;

[RequireComponent(typeof(AudioSource))]
public class VSAudioPlayer : MonoBehaviour
{
	public AudioSource bgmSource;
    AudioSource audioSource;
    public AudioClip[] bgm;
	public AudioSource bossSource;
    /// <summary>
    /// Counts bosses on the field; only the change from 0 to 1 and back to 0 starts a crossfade.
    /// </summary>
    int bossRefCounter = 0;

	static GameObject m_NodeGO = null;

    /// <summary>
    /// Inactive effect objects waiting for reuse; _Get takes from the front and Free appends at the
    /// back.
    /// </summary>
    static LinkedList<GameObject> m_Recycle = new LinkedList<GameObject>();
    /// <summary>
    /// Volumes the music sources had in Awake; fades scale from these rather than from 1.
    /// </summary>
    float bgmVolume = 0;
    float bossVolume = 0;

    public const int BGM_MAIN = 0;
    public const int BGM_BATTLE = 1;
    public const int BGM_BATTLE_BOSS = 2;
	public const int BGM_BATTLE_BOSS_COM = 2;
	public const int BGM_BATTLE_WIN = 3;
    public const int BGM_BATTLE_LOSS = 4;
    public const int BGM_MENU = 5;
	public float audioVolumn = 0.25f;

	public static VSAudioPlayer instance = null;

	/// <summary>
	/// Reuses a pooled object first, otherwise creates a child source. Returns null when there is
	/// no instance or the child count is already above ConfigCommon._.MaxAudioSourceCount. Pooled
	/// objects remain children, so the cap counts them too.
	/// </summary>
	static AudioSource _Get()
	{
        if (instance == null)
        {
            return null;
        }

        GameObject go = null;

        if (m_Recycle.Count > 0)
		{
            go = m_Recycle.First.Value;
			m_Recycle.RemoveFirst();
			go.SetActive(true);
            return go.GetComponent<AudioSource>();
        }

        if (instance.transform.childCount > ConfigCommon._.MaxAudioSourceCount)
        {
            return null;
        }

        go = new GameObject();
        go.transform.parent = instance.transform;
        go.name = "Audio";
        go.transform.localPosition = Vector3.zero;
        AudioSource audio = go.AddComponent<AudioSource>();
        audio.loop = false;
        audio.volume = 1.0f;
        audio.priority = 196;
        audio.playOnAwake = false;
        go.AddComponent<VSAudioHelper>();
        return audio;
    }

	/// <summary>
	/// Deactivates the object and returns it to the pool; the caller must not use it again until
	/// _Get hands it back.
	/// </summary>
	public static void Free(GameObject go)
	{
		go.SetActive(false);
		m_Recycle.AddLast(go);
	}

    /// <summary>
    /// Awake runs inside Instantiate, so instance is set before the mute state is applied. The
    /// object survives scene loads, and a later Init finds it by name instead of making another
    /// one.
    /// </summary>
    public static void Init()
    {
        GameObject player = GameObject.Find("AudioPlayer");
        if (player == null)
        {
			GameObject go = CibaResourceLoad.LoadAsset<GameObject>("GlobalObject/AudioPlayer");
            player = UnityEngine.Object.Instantiate(go) as GameObject;
            player.name = "AudioPlayer";
            UnityEngine.Object.DontDestroyOnLoad(player);
        }

        if(instance != null)
        {
            instance.SetMute();
        }
	}

	void Awake()
	{
        audioSource = GetComponent<AudioSource>();
        m_NodeGO = gameObject;
        // Drops entries left by an earlier player, so only objects under this one are reused.
        m_Recycle.Clear();
		instance = this;

        bossVolume = bossSource.volume;
        bgmVolume = bgmSource.volume;

        clipManager = CibaAudioClipManager.CreateManager("Audio/Game", typeof(VSAudio));
    }

	void Start () {

	}
    private void SetMute()
    {
        if (audioSource != null)
            audioSource.mute = !VSOption.soundEnable;
        if (bgmSource != null)
            bgmSource.mute = !VSOption.soundEnable;
        if (bossSource != null)
            bossSource.mute = !VSOption.soundEnable;

        AlviTecSoundPlayer.SetMute(!VSOption.soundEnable);
    }

	void OnDestroy()
	{
		instance = null;
	}

    /// <summary>
    /// Uses instance without a null check, so Init must have run. The flag is stored and saved
    /// before the sources are muted.
    /// </summary>
    public static void EnableSound(bool isOn)
    {
        VSOption.soundEnable.Set(isOn);
		VSProgressSetting.Save();

        instance.SetMute();
    }

    public static bool IsEnable()
    {
        return VSOption.soundEnable;
    }


    private CibaAudioClipManager clipManager;

    public static void PlayOneShot(VSAudio audio,float volumnScale = 1.0f)
    {
        if(instance == null)
        {
            return;
        }

        if (false == VSOption.soundEnable)
        {
            return;
        }


        // Plays at the clip's own volume on the shared source; the string overload differs only in
        // how the clip is looked up.
        CibaAudioClip clip = instance.clipManager.GetClip((System.Enum)audio);
        instance.audioSource.PlayOneShot(clip.clip, clip.volume);
    }

    public static void PlayOneShot(string audioName, float volumnScale = 1.0f)
    {
        if (instance == null)
        {
            return;
        }

        if (false == VSOption.soundEnable)
        {
            return;
        }


        CibaAudioClip clip = instance.clipManager.GetClip(audioName);
        instance.audioSource.PlayOneShot(clip.clip, clip.volume);
    }

	/// <summary>
	/// Sounds only during battle. Each call takes its own pooled source, so overlapping effects do
	/// not cut each other off. Volume is clip volume times audioVolumn, e.g. 0.8 × 0.25 = 0.2.
	/// </summary>
	public static void Play(VSAudio audio,float volumnScale = 1.0f)
	{
		if (Common.isInBattle == false) {
			return;
		}

        if (false == VSOption.soundEnable)
        {
            return;
        }

        AudioSource source = _Get();
		if(source == null)
		{
			return;
		}
		
        CibaAudioClip clip = instance.clipManager.GetClip((System.Enum)audio);
        source.clip = clip.clip;
        source.volume = clip.volume * instance.audioVolumn;
		source.Play();
	}

    /// <summary>
    /// With sound off, the music stops and nothing else changes. Asking for the clip already loaded
    /// while it is playing only updates loop, so the track does not restart. A new or stopped clip
    /// plays at the saved volume and
    /// silences the boss track.
    /// </summary>
    public static void PlayBGM(int idx, bool loop = true)
    {
        if (false == VSOption.soundEnable)
        {
            instance.bgmSource.Stop();
            return;
        }

        instance.bgmSource.loop = loop;
        if (instance.bgmSource.clip != instance.bgm[idx] || !instance.bgmSource.isPlaying)
        {
            instance.bgmSource.clip = instance.bgm[idx];
            instance.bgmSource.volume = instance.bgmVolume;
            instance.bgmSource.Play();
            instance.bossSource.volume = 0;

            instance.bossSource.Stop();
        }
	}

	public static void ResetBGM()
	{
		// Stopping the tween first keeps a running crossfade's callbacks from changing volumes
		// after the reset.
		iTween.Stop(instance.gameObject);
        instance.bgmSource.volume = instance.bgmVolume;
		instance.bgmSource.Stop();

        instance.bossSource.volume = 0;
        instance.bossSource.Stop();
	}

	public static void StopBGM()
	{
		instance.bgmSource.Stop();
		// Clearing the clip makes the next PlayBGM start playback even for the same index.
		instance.bgmSource.clip = null;
	}

	public static void PauseBGM()
	{
		// Uses Stop, so UnpauseBGM plays the kept clip from its beginning.
		instance.bgmSource.Stop();
	}

    public static void UnpauseBGM()
    {
        if (false == VSOption.soundEnable)
        {
            return;
        }
        instance.bgmSource.Play();
    }

    public void OnBossIn()
    {
        if (false == VSOption.soundEnable)
        {
            return;
        }

        // The first boss starts a 5-second fade from the main music to the boss track; later
        // bosses only raise the count. While sound is off, the count is left unchanged.
        if (bossRefCounter == 0)
        {
            iTween.Stop(instance.gameObject);
            // iTween calls these callbacks by the method names given in the hash, so renaming a
            // method breaks the fade.
            iTween.ValueTo(instance.gameObject,
                                iTween.Hash("from", 0, "to", 1, "delay", 0f, "time", 5,
                                "onstart", "_OnStart_Boss",
                                "onupdate", "_OnUpdate_Boss",
                                "oncomplete", "_OnEnd_Boss"
									));
        }

        bossRefCounter++;
    }

    public void OnBossOut()
    {
        if (false == VSOption.soundEnable)
        {
            return;
        }

        bossRefCounter--;

        if (bossRefCounter == 0)
        {
            iTween.Stop(instance.gameObject);
            iTween.ValueTo(instance.gameObject,
                                iTween.Hash("from", 0, "to", 1, "delay", 0, "time", 5,
                                "onstart", "_OnStart_BGM",
                                "onupdate", "_OnUpdate_BGM",
                                "oncomplete", "_OnEnd_BGM"
									));
        }
    }

    public static void BossIn()
    {
        if(instance && instance.gameObject)
            instance.OnBossIn();
    }

    public static void BossOut()
    {
        if (instance && instance.gameObject)
            instance.OnBossOut();
    }

    /// <summary>
    /// The start callbacks begin the incoming source at zero volume, and the end callbacks stop the
    /// outgoing one once the fade completes.
    /// </summary>
    void _OnStart_BGM()
    {
        bgmSource.volume = 0f;
        bgmSource.Play();
    }

    void _OnEnd_BGM()
    {
        bossSource.volume = 0f;
        bossSource.Stop();
    }

    void _OnStart_Boss()
    {
        bossSource.volume = 0f;
        bossSource.Play();
    }

    void _OnEnd_Boss()
    {
        bgmSource.volume = 0f;
        bgmSource.Stop();
    }

    /// <summary>
    /// v runs from 0 to 1. The outgoing track follows (0.5−v)/0.5: it is full at 0, half at 0.25
    /// and zero at 0.5. The incoming track is silent until 0.8 and reaches full at 1, e.g. 0.9
    /// gives 0.5.
    /// </summary>
    void _OnUpdate_Boss(float v)
    {
        float v2 = ((v - 0.8f) / 0.2f);
        if (v2 < 0)
            v2 = 0;

        float v1 = ((0.5f - v) / 0.5f);
        if (v1 > 1)
            v1 = 1;

        bossSource.volume = v2 * bossVolume;
        bgmSource.volume = v1 * bgmVolume;
    }

    /// <summary>
    /// Uses the same curve as _OnUpdate_Boss with the roles swapped: the boss track fades out and
    /// the main music fades in.
    /// </summary>
    void _OnUpdate_BGM(float v)
    {
        float v2 = ((v - 0.8f) / 0.2f);
        if (v2 < 0)
            v2 = 0;

        float v1 = ((0.5f - v) / 0.5f);
        if (v1 > 1)
            v1 = 1;

        bgmSource.volume = v2 * bgmVolume;
        bossSource.volume = v1 * bossVolume;
    }
}
