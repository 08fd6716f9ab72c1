/*
 * Switches between the lobby pages, which are the direct children of this object and are found by
 * their names. It also keeps a static history of page calls, capped at 10, so GoBack can return to
 * earlier pages. A shared full-screen mask image fades in to cover each page swap and blocks input
 * while it is up. Pages that need a scene load are swapped inside the LoadScene callback, with
 * optional loading tips shown meanwhile. A second part manages the sub-label bars, choosing the
 * bar whose index matches the button count. FirstShow must run before Show, because Show records
 * the current page into history.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using LuaInterface;

public class LobbyPageManager : MonoBehaviour {
	public static bool              firstShowFlag = false;		// true while the first page is being shown

	/// <summary>
	/// Static, so the history outlives this instance until ClearHistory replaces it; it holds the
	/// pages to return to, newest last.
	/// </summary>
	static LinkedList<Call>         _callList = new LinkedList<Call>();
	/// <summary>
	/// Target of the latest FirstShow, Show or GoBack. FirstShow reuses it when called without a
	/// page name.
	/// </summary>
	static Call						_currentCall = new Call();

	public LobbyPageLabelBar[]			subLabelBarList;
	public LobbySideButtonMainPanel		sideButtonPanel;
	public Image						pageSwitchMask;
	public CanvasGroup					pageSceneLoadingTips;
	public CibaModalDialogManager		MDManager;
	[HideInInspector] public bool		switchHidden;

	public const float					switchTime = 1f;

	/// <summary>
	/// Reads _curPage, so it only works after FirstShow or a switch has set a page.
	/// </summary>
	public string						curPageName { get { return _curPage.name; } }
	public int							callHistoryCount { get { return _callList.Count; } }

	private LobbyPagePanel				_curPage;
	private LobbyPageLabelBar			_curSubLabelBar;
	private bool						subLabelBarShown;

	public LobbyPagePanel				curPage { get { return _curPage; } }

	/// <summary>
	/// These static accessors go through instance, which is assigned in Awake.
	/// </summary>
	public static LobbyPagePanel		CurPage { get { return instance._curPage; } }
	public static int					CallHistoryCount { get { return instance.callHistoryCount; } }

	public static LobbyPageManager		instance;

	public static LobbySideButtonMainPanel		SideButtonPanel { get { return instance.sideButtonPanel; } }

	public static void ClearHistory() {
		_callList = new LinkedList<Call> ();
		_currentCall = new Call ();
	}

	void Awake() {
		instance = this;
	}

	void Start() {
		if (pageSceneLoadingTips != null)
			pageSceneLoadingTips.gameObject.SetActive(false);
	}

	void Update() {
	}

	/// <summary>
	/// Searches only direct children and returns the first one with that name, or null.
	/// </summary>
	public GameObject FindPage(string pageName) {
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild(i).name == pageName)
				return transform.GetChild(i).gameObject;
		}
		return null;
	}

	/// <summary>
	/// Recenters the mask, then initializes and hides every child that carries a LobbyPagePanel.
	/// </summary>
	public void			SceneInit() {
		pageSwitchMask.transform.localPosition = Vector3.zero;

		for (int j = 0; j < transform.childCount; j++) {
			var lobbyPage = transform.GetChild (j).GetComponent<LobbyPagePanel> ();
			if (lobbyPage != null) {
				lobbyPage.SceneInit ();
				lobbyPage.Hide ();
			}
		}
	}

	[NoToLua]
	public void FirstShow(string pageName = "", string subPage = "", System.Object data = null, Boolean preloaded = false, Boolean firstGameRun = false) {
		if (_curPage != null)
			_curPage.Hide();

		if (!string.IsNullOrEmpty(pageName))
			_currentCall = new Call(pageName, subPage, data);
		// ClearHistory builds new Call() on the struct, which leaves page null rather than "".
		// IsNullOrEmpty covers that case and falls back to "World".
		if (string.IsNullOrEmpty(_currentCall.page))
			_currentCall = new Call("World");

		// hide sub label bars
		subLabelBarShown = false;
		for (int i = 0; i < subLabelBarList.Length; i++)
			subLabelBarList[i].Hide(0, 0);

		// hide bottom panel label bar
		LobbyPageLabelBarAnim.instance.Hide (0, 0);

		// hide account status bar ( gold and gem )
		VSAccountStatePanel.instance.Hide(0, 0);

		// hide side button panel
		sideButtonPanel.Hide (0, 0);

		// exit modal dialog
		MDManager.ExitAll(false, ModalDialogExitCode.forForceUsing);

		// show a fullscreen mask
		firstShowFlag = true;
		// Sets the mask fully opaque and blocking at once, with no fade-in, so nothing shows until
		// the page is ready.
		pageSwitchMask.DOKill(false);
		pageSwitchMask.raycastTarget = true;
		pageSwitchMask.color = CibaColor.Alpha(pageSwitchMask.color, 1f);

		// hide all pages but first shown page
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild(i).name != _currentCall.page) {
				var p = transform.GetChild(i).GetComponent<LobbyPagePanel>();
				if (p != null) {
					p.Hide();
				}
			}
		}

		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild(i).name == _currentCall.page) {
				_curPage = transform.GetChild(i).GetComponent<LobbyPagePanel>();

				// Pages needing no load are shown immediately. The other branch waits for the
				// scene coroutine, then runs the same show-and-unmask steps.
				if (_curPage.needLoad == false) {
					_curPage.transform.localPosition = new Vector3(0, 0, 0);

					_curPage.Show(_currentCall.subLabel, _currentCall.data);

					pageSwitchMask.DOFade(0, 0.5f).SetUpdate(true).OnComplete(delegate() {
						pageSwitchMask.raycastTarget = false;
						firstShowFlag = false;
					});
					
				}
				else {
					// Set before loading, because no old page is left to cover here.
					switchHidden = true;
					if (preloaded) {
						StartCoroutine(_curPage.LoadScenePreLoad(delegate() {
							_curPage.transform.localPosition = new Vector3(0, 0, 0);
							_curPage.Show(_currentCall.subLabel, _currentCall.data);

							pageSwitchMask.DOFade(0, 0.5f).SetUpdate(true).OnComplete(delegate() {
								pageSwitchMask.raycastTarget = false;
								firstShowFlag = false;
							});

							// Loading tips are faded only if something activated them. A first
							// show does not activate them itself.
							if (pageSceneLoadingTips != null && pageSceneLoadingTips.gameObject.activeSelf) {
								pageSceneLoadingTips.DOKill(false);
								pageSceneLoadingTips.DOFade(0, 0.15f).SetUpdate(true).OnComplete(delegate() {
									pageSceneLoadingTips.gameObject.SetActive(false);
								});
							}

						}));

					}
					else
						StartCoroutine(_curPage.LoadScene(0f, delegate()
						{
							_curPage.transform.localPosition = new Vector3(0, 0, 0);
							
							_curPage.Show(_currentCall.subLabel, _currentCall.data);
							
							pageSwitchMask.DOFade(0, 0.5f).SetUpdate(true).OnComplete(delegate() {
								pageSwitchMask.raycastTarget = false;
								firstShowFlag = false;
							});
							
							if (pageSceneLoadingTips != null && pageSceneLoadingTips.gameObject.activeSelf) {
								pageSceneLoadingTips.DOKill(false);
								pageSceneLoadingTips.DOFade(0, 0.15f).SetUpdate(true).OnComplete(delegate() {
									pageSceneLoadingTips.gameObject.SetActive(false);
								});
							}
							
						}));
				}
			}
		}
	}

	/// <summary>
	/// Returns early when the page is already current. The page leaving is pushed onto history
	/// before the switch starts.
	/// </summary>
	public void Show(string pageName, string subLabel = "", System.Object data = null) {
		CibaLog.Debug2("LobbyPageManager: go to page: " + pageName);

		// already in this page
		if (_curPage != null && _curPage.name == pageName)
			return;

		// exit modal dialog
		MDManager.ExitAll(false, ModalDialogExitCode.forForceUsing);
		
		Transform next = transform.Find(pageName);
		if (next == null) {
			Debug.LogError("LobbyPageManager: page is not found: " + pageName);
			return;
		}

		
		LobbyPagePanel nextPage = next.GetComponent<LobbyPagePanel>();
		
		// record the sequence of user actions
		_currentCall = new Call(pageName, subLabel, data);
		// Needs _curPage to be set, so FirstShow must have run before this.
		_callList.AddLast(new Call(_curPage.name, _curPage.subWindow, _curPage.data));
		
		// Keeps at most 10 entries. An 11th push drops the oldest.
		if (_callList.Count > 10)
			_callList.RemoveFirst();
		
		// show switch
		_ShowSwitch(nextPage, subLabel, data, true);
		
	}

	/// <summary>
	/// Handles the no-load path like this. The mask fades in over 0.5 s, the pages swap once it is
	/// opaque, and a second fade out on the same mask starts at 0.6 s and runs 0.4 s, leaving the
	/// screen clear at 1.0 s. In the load path the old page is hidden once the 0.3 s mask fade-in
	/// ends, switchHidden turns true at that point, and the new page appears only when LoadScene
	/// calls back.
	/// </summary>
	void _ShowSwitch(LobbyPagePanel nextPage, string subLabel, object data, Boolean newOpenOrGoBack) {
		// no need to load
		if (nextPage.needLoad == false) {
			// show a mask to hide it
			pageSwitchMask.DOKill(false);
			pageSwitchMask.raycastTarget = true;
			pageSwitchMask.color = CibaColor.Alpha(pageSwitchMask.color, 0);
			
			if (_curPage != null)
				_curPage.StartHide(nextPage);
			
			// when fade to 1
			pageSwitchMask.DOFade(1f, 0.5f).SetUpdate(true).OnComplete(delegate()
			                                                           {
				if (_curPage != null)
					_curPage.Hide();
				
				_curPage = nextPage;
				
				_curPage.transform.localPosition = new Vector3(0, 0, 0);
				
				_curPage.Show(subLabel, data, newOpenOrGoBack);
			});
			
			// when mask fade to 0
			pageSwitchMask.DOFade(0, 0.4f).SetUpdate(true)
				.OnComplete(delegate() {
					pageSwitchMask.raycastTarget = false;
				}).SetDelay(0.6f);
			
		}
		else {
			// Stays false until the mask covers the old page, marking when the switch is hidden.
			switchHidden = false;
			
			pageSwitchMask.DOKill(false);
			pageSwitchMask.raycastTarget = true;
			pageSwitchMask.color = CibaColor.Alpha(pageSwitchMask.color, 0);
			
			if (_curPage != null)
				_curPage.StartHide(nextPage);
			
			// when fade to 1
			pageSwitchMask.DOFade(1f, 0.3f).SetUpdate(true).OnComplete(delegate()
			                                                           {
				if (_curPage != null)
					_curPage.Hide();

				switchHidden = true;
			});

			// show tips
			if (pageSceneLoadingTips != null) {
				pageSceneLoadingTips.gameObject.SetActive(true);
				pageSceneLoadingTips.DOKill(false);
				// Tips start clear, wait 0.15 s, then fade in over 0.15 s, so they are opaque when
				// the 0.3 s mask fade-in ends.
				pageSceneLoadingTips.alpha = 0f;

				pageSceneLoadingTips.DOFade(1, 0.15f).SetUpdate(true).SetDelay(0.15f);
			}
			
			// Passes 0.301 s, a value just past the 0.3 s mask fade-in.
			StartCoroutine(nextPage.LoadScene(3 * 0.1f + 0.001f, delegate()
			                                  {
				_curPage = nextPage;
				
				_curPage.transform.localPosition = new Vector3(0, 0, 0);
				
				_curPage.Show(subLabel, data, newOpenOrGoBack);
				
				// when mask fade to 0
				pageSwitchMask.DOFade(0, 0.4f).SetUpdate(true).OnComplete(delegate() {
					pageSwitchMask.raycastTarget = false;
				});

				if (pageSceneLoadingTips != null && pageSceneLoadingTips.gameObject.activeSelf) {
					pageSceneLoadingTips.DOKill(false);
					pageSceneLoadingTips.DOFade(0, 0.15f).SetUpdate(true).OnComplete(delegate() {
						pageSceneLoadingTips.gameObject.SetActive(false);
					});
				}

			}));
		}
	}

	/// <summary>
	/// Pops the newest call without pushing the current page, so each GoBack shortens the history.
	/// Passes false to mark a return rather than a new opening.
	/// </summary>
	public void GoBack() {
		if (_callList.Count == 0)
			return;
		
		Call call = _callList.Last.Value;
		_callList.RemoveLast();
		
		_currentCall = call;
		
		// exit modal dialog
		MDManager.ExitAll(false, ModalDialogExitCode.forForceUsing);
		
		Transform next = transform.Find(call.page);
		if (next == null) {
			Debug.LogError("LobbyPageManager: page is not found: " + call.page);
			return;
		}
		
		LobbyPagePanel nextPage = next.GetComponent<LobbyPagePanel>();
		
		_ShowSwitch(nextPage, call.subLabel, call.data, false);
	}

	/// <summary>
	/// Covers the screen for twice the given time. With the default 0.25 s, the mask fades in over
	/// 0.25 s, runs the callback when opaque, waits 0.25 s and fades out by 0.5 s. Unlike
	/// _ShowSwitch, it fades from the mask's current alpha.
	/// </summary>
	public void ShowSwitchMask(Action onCompleteHide= null, float time = -1) {
		if (time < 0)
			time = 0.25f;

		pageSwitchMask.DOKill(false);
		pageSwitchMask.raycastTarget = true;
		
		// when fade to 1
		pageSwitchMask.DOFade(1f, time).SetUpdate(true).OnComplete(delegate()
		                                                           {
			if (onCompleteHide != null)
				onCompleteHide();
		});
		
		// when mask fade to 0
		pageSwitchMask.DOFade(0, time).SetUpdate(true)
			.OnComplete(delegate() {
				pageSwitchMask.raycastTarget = false;
			}).SetDelay(time);
	}

	/// <summary>
	/// Coroutine form, so the caller must start it. After the fade-in it waits time in real time,
	/// then until canShow returns true, then fades out after a further delay of time.
	/// </summary>
	public IEnumerator ShowSwitchMask(Func<bool> canShow,Action onCompleteHide = null, float time = -1) {
		if (time < 0)
			time = 0.25f;
		
		pageSwitchMask.DOKill(false);
		pageSwitchMask.raycastTarget = true;
		
		// when fade to 1
		pageSwitchMask.DOFade(1f, time).SetUpdate(true).OnComplete(delegate()
		                                                           {
			if (onCompleteHide != null)
				onCompleteHide();
		});

		yield return new WaitForSecondsRealtime(time);

		yield return new WaitUntil(canShow);

		// when mask fade to 0
		pageSwitchMask.DOFade(0, time).SetUpdate(true)
			.OnComplete(delegate() {
			pageSwitchMask.raycastTarget = false;
		}).SetDelay(time);
	}

	/// <summary>
	/// Does nothing unless a bar is up. A negative time means the default of 0.30 s.
	/// </summary>
	public void HideLabels(float time = -1, float delay = 0) {
		if (!subLabelBarShown || _curSubLabelBar == null)
			return;

		if (time < 0)
			time = 0.30f;
		subLabelBarShown = false;
		if (_curSubLabelBar != null)
			_curSubLabelBar.Hide(time, delay);
	}

	public void ShowLabels(List<SPageLabelButtonInfo> newInfos, float time = -1, float delay =0) {
		if (newInfos.Count > subLabelBarList.Length) {
			Debug.LogError("LobbyPageManager: ChangeSubLabels: button infos' count is more than bar list ");
			return;
		}
		
		// The bar is picked by button count, so 3 infos use subLabelBarList[2]. An empty list
		// gives null, which only hides the current bar.
		LobbyPageLabelBar nextBar = newInfos.Count == 0 ? null : subLabelBarList [newInfos.Count - 1];
		
		if (time < 0)
			time = 0.30f;
		
		if (subLabelBarShown) {
			HideLabels(time, delay);
			// Waits for the hide to finish plus 0.1 s (0.3 + 0.1 + 0 = 0.4 s by default) before
			// showing the new bar. The delay is not passed again because it was already waited.
			DOVirtual.DelayedCall(time + 0.1f + delay, delegate() {
				_curSubLabelBar = nextBar;
				if (_curSubLabelBar != null) {
					subLabelBarShown = true;
					_curSubLabelBar.Show(newInfos, time);
				}
			}).SetUpdate(true);
			
		}
		else {
			_curSubLabelBar = nextBar;
			if (_curSubLabelBar != null) {
				subLabelBarShown = true;
				_curSubLabelBar.Show(newInfos, time, delay);
			}
				
		}
	}




	/// <summary>
	/// Snapshot of one page visit: page name, sub label and data. It is stored in the history and
	/// replayed by GoBack.
	/// </summary>
	struct Call {
		public string   page;
		public string   subLabel;
		public System.Object	data;

		public Call(string p = "", string s = "", System.Object d = null) {
			page = p; subLabel = s; data = d;
		}
	}
}
