/*
 * Singleton loading screen. Load activates it, plays the intro tweens and starts a coroutine that
 * async-loads one scene, or a main scene plus an additive one. Update shows the larger of the real
 * load progress and a simulated progress tweened from 0 to 0.36 and then to 1 over five seconds,
 * so the bar moves even while loading reports little. Tweens and waits use unscaled time.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScreenLoading : MonoBehaviour
{
	public Image imageProgressBar;

	public Text textProgress;

	public Image imageBG;

	public GameObject panelLoading;

	/// <summary>
	/// Set in Awake. The static Load methods need Awake to have run.
	/// </summary>
	public static ScreenLoading instance;

	private AsyncOperation m_Async;

	private AsyncOperation m_Async2;

	private float _simProgress;

	private bool _startLoading;

	private void Awake()
	{
		instance = this;
		_startLoading = false;
	}

	private void Start()
	{
		base.gameObject.SetActive(false);
	}

	public void Show()
	{
		base.transform.localPosition = new Vector3(0f, 0f, 0f);
		textProgress.text = 0f.ToString("f0") + "%";
		imageProgressBar.fillAmount = 0f;
		(panelLoading.transform as RectTransform).DOAnchorPosY(0f, 0.1f).From()
			.SetUpdate(isIndependentUpdate: true);
		instance.imageBG.color = CibaColor.Alpha(instance.imageBG.color, 0f);
		instance.imageBG.DOFade(0.6f, 0.1f).SetUpdate(isIndependentUpdate: true);
		_simProgress = 0f;
		DOVirtual.Float(0f, 0.36f, 0.2f, delegate(float f)
		{
			_simProgress = f;
		}).SetUpdate(isIndependentUpdate: true).SetDelay(0.1f);
		// This tween starts at 0.3 s, just as the first one (0.1 s delay plus 0.2 s) ends, so the
		// simulated value rises without a gap.
		DOVirtual.Float(0.36f, 1f, 5f, delegate(float f)
		{
			_simProgress = f;
		}).SetUpdate(isIndependentUpdate: true).SetDelay(0.3f);
		_startLoading = true;
	}

	public static void Load(string sceneName)
	{
		instance.gameObject.SetActive(true);
		instance.Show();
		instance.StartCoroutine(instance.LoadScene(sceneName));
	}

	public static void Load(string sceneName, string sceneName2)
	{
		instance.gameObject.SetActive(true);
		instance.Show();
		instance.StartCoroutine(instance.LoadScene(sceneName, sceneName2));
	}

	private IEnumerator LoadScene(string sceneName)
	{
		yield return new WaitForSecondsRealtime(0.05f);
		VSAudioPlayer.PlayOneShot(VSAudio.UILoading);
		yield return new WaitForSecondsRealtime(0.15f);
		m_Async = SceneManager.LoadSceneAsync(sceneName);
		instance.m_Async = m_Async;
		yield return m_Async;
	}

	private IEnumerator LoadScene(string sceneName, string sceneName2)
	{
		yield return new WaitForSecondsRealtime(0.3f);
		VSAudioPlayer.PlayOneShot(VSAudio.UILoading);
		m_Async = SceneManager.LoadSceneAsync(sceneName);
		m_Async2 = SceneManager.LoadSceneAsync(sceneName2, LoadSceneMode.Additive);
		yield return m_Async;
		yield return m_Async2;
	}

	private void Update()
	{
		if (!_startLoading)
		{
			return;
		}
		float loadProgress = 0f;
		if (m_Async != null && m_Async2 != null)
		{
			// Two loads are averaged; for example, 0.9 and 0.5 give 0.7.
			loadProgress = m_Async.progress + m_Async2.progress;
			loadProgress *= 0.5f;
		}
		else if (m_Async != null && m_Async2 == null)
		{
			loadProgress = m_Async.progress;
		}
		else if (m_Async == null && m_Async2 != null)
		{
			loadProgress = m_Async2.progress;
		}
		// Unity's async progress stops near 0.9 before the scene activates, so anything above 0.89
		// is shown as complete.
		if (loadProgress > 0.89f)
		{
			loadProgress = 1f;
		}
		float shownProgress = Mathf.Max(loadProgress, _simProgress);
		textProgress.text = (shownProgress * 100f).ToString("f0") + "%";
		imageProgressBar.fillAmount = shownProgress;
		// Background alpha rises from 0.6 at zero progress to 1.0 at full progress.
		imageBG.color = CibaColor.Alpha(imageBG.color, 0.6f + shownProgress * 0.4f);
	}
}
