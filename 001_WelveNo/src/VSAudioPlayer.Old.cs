/*
 * Plays the game's sounds from one persistent object, using a pool of one-shot sources added in
 * Awake plus a BGM source and a boss source set in the inspector. The static methods all go
 * through instance, so they need an object whose Awake has already run. The sound switch is kept
 * in PlayerPrefs and read by Init. It gates the one-shots and Play, but not the BGM or boss
 * methods.
 */
using UnityEngine;

public class VSAudioPlayer : MonoBehaviour
{
	public const int BGM_MAIN = 0;
	public const int BGM_BATTLE = 1;
	public const int BGM_BATTLE_BOSS = 2;
	/// <summary>
	/// This id shares index 2 with BGM_BATTLE_BOSS, so both play the same clip.
	/// </summary>
	public const int BGM_BATTLE_BOSS_COM = 2;
	public const int BGM_BATTLE_WIN = 3;
	public const int BGM_BATTLE_LOSS = 4;
	public const int BGM_MENU = 5;

	public static VSAudioPlayer instance = null;
	public static void Free( GameObject go )
	{
		if( instance != null && go == instance.gameObject )
			instance = null;

		GameObject.Destroy( go );
	}

	void Awake()
	{
		// The first object stays as instance and survives scene loads. Later copies still add
		// their own sources but do not replace it.
		if (instance == null) 
		{
			instance = this;
			DontDestroyOnLoad( this );
		}
		
		// The sources must exist before the audioVolumn setter runs, because it writes to every
		// slot.
		for (int i = 0; i < UTILE.MAX_AUDIO_SOURCE_COUNT; i++)
		{
			_oneShotSource[i] = gameObject.AddComponent<AudioSource>();
			_oneShotSource[i].playOnAwake = false;
			_oneShotSource[i].volume = _audioVolumn;
		}

		Init();
	}

	void Start()
	{
	}

   	public void OnBossIn()
    {
        BossIn();
    }

    public void OnBossOut()
    {
        BossOut();
    }

    public static void Init()
    {
        // Sound defaults to 1, meaning on, when the key was never saved.
        _bEnableSound = PlayerPrefs.GetInt("_bEnableSound", 1) == 1 ? true : false;
    }

	public static void EnableSound( bool bEnable )
	{
        _bEnableSound = bEnable;
        if (bEnable)
            PlayerPrefs.SetInt("_bEnableSound", 1);
        else
            PlayerPrefs.SetInt("_bEnableSound", 0);
    }

    public static bool IsEnable()
    {
        return _bEnableSound;
    }

    private float _audioVolumn = 1;
	public float audioVolumn
	{
		set 
		{
			for( int i = 0; i < UTILE.MAX_AUDIO_SOURCE_COUNT; i ++ )
			{
				_oneShotSource[i].volume = value;
			}
			_audioVolumn = value;
		}
		get{ return _audioVolumn; }
	}

	private static void _PlayOneShot(AudioClip audioClip, float volumeScale = 1f)
	{
		if (!_bEnableSound || audioClip == null)
			return;

		// The first idle source takes the clip. When every source is busy, the clip is not played.
		for (int i = 0; i < UTILE.MAX_AUDIO_SOURCE_COUNT; i++)
		{
			if( !instance._oneShotSource[i].isPlaying )
			{
				instance._oneShotSource[i].clip = audioClip;//只有一个clip
				instance._oneShotSource[i].PlayOneShot(audioClip, volumeScale);
				break;
			}
		}
	}

	public static void PlayOneShot(VSAudio vsAudio, float volumeScale = 1f )
	{
		if( vsAudio == null )
		{
			Debug.LogWarning( " PlayOneShot(VSAudio vsAudio, float volumeScale = 1f ), vsAudio == null !! " );
			return ;
		}

		_PlayOneShot( vsAudio.audioC , volumeScale);
	}

	public static void PlayOneShot(string strAudioName, float volumeScale = 1f )
	{
		if (string.IsNullOrEmpty (strAudioName))
			return ;
		AudioClip audioClip = Resources.Load( "Audio/" + strAudioName ) as AudioClip;
		if( audioClip != null )
		{
			_PlayOneShot( audioClip , volumeScale );
		}
	}

    public static void Play(VSAudio vsAudio, float volumeScale = 1f )
	{
		if( vsAudio == null )
		{
			Debug.LogWarning( "Play(VSAudio vsAudio), vsAudio == null !!" );
			return;
		}

		if (!_bEnableSound || vsAudio.audioC == null)
			return;
		
		// Play uses the boss source, so it replaces the clip that BossIn would replay. volumeScale
		// is set as the source volume directly.
		instance.bossSource.enabled = true;
		instance.bossSource.volume = volumeScale;
		instance.bossSource.clip = vsAudio.audioC;
		instance.bossSource.Play();
	}

    public static void PlayBGM(int index, bool Loop = true) 
	{
        // The assert only checks in development builds. An index such as -2 passes it and still
        // throws on the array read.
        Debug.Assert(index != -1 && index < instance.bgm.Length, "PlayBGM index == -1 !!!!");

        instance.bgmSource.loop = Loop;
		instance.bgmSource.clip = instance.bgm[index];

        instance.MusicSwitch(true, true);
    }

	public static void ResetBGM() 
	{
        instance.MusicSwitch(true, true);
    }

    public static void StopBGM()
    {
        instance.MusicSwitch(false);
    }

    public static void PauseBGM()
    {
        instance.MusicSwitch(false, false);
    }

    public static void UnpauseBGM()
    {
        instance.MusicSwitch(true, false);
    }

    private void MusicSwitch(bool bPlay, bool bRestart = false)
	{
        // A restart rewinds to 0 before playing. A pause keeps the time, so UnpauseBGM resumes;
        // StopBGM is also only a pause.
        if( bRestart )
            bgmSource.time = 0;

		if( !bPlay )
		{
			bgmSource.Pause();
		}
		else
		{
			bgmSource.Play();
		}
	}

	public static void BossIn()
	{
		instance.bossSource.Play ();
	}

	public static void BossOut()
	{
		instance.bossSource.Stop ();
	}

	protected AudioSource[] _oneShotSource = new AudioSource[ UTILE.MAX_AUDIO_SOURCE_COUNT ];
	public AudioSource bgmSource = null;
	public AudioClip[]	bgm = null;
	public AudioSource	bossSource = null;

    static bool _bEnableSound = true;
}
