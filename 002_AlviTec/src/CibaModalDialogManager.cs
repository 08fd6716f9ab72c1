/*
 * Keeps a stack of open modal dialogs. Show takes a dialog by name from the hidden panelPrefab, or
 * loads and instantiates it from Resources, then moves it under panelMDShown on top, applies its
 * pause and time scale, and pushes it. Exit pops the top dialog and moves it back under
 * panelPrefab so later Shows reuse it, then restores pause and time scale and runs its callbacks.
 * The static methods forward to the instance set in Awake when global is set, and do nothing when
 * no instance exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class CibaModalDialogManager : MonoBehaviour {

	public const string MESSAGEBOX_OK = "MessageBoxOK";

	public const string MESSAGEBOX_YES_NO = "MessageBoxYesNo";

	public const string MESSAGEBOX_MESSAGE_GO_NAME = "Message";


	public static CibaModalDialogManager instance { get; private set; }



	public GameObject panelMDShown;

	public GameObject panelPrefab;


	public string msgBoxResPath = "Prefab/UI/MessageBox";


	public bool global = true;


	/// <summary>
	/// Used as a stack: Last is the topmost dialog.
	/// </summary>
	private LinkedList<CibaModalDialog> callStack = new LinkedList<CibaModalDialog>();




	void Awake()
	{
		if (global) {
			instance = this;
		}

		this.transform.localPosition = new Vector3 (0f, 0f, 0f);

		// Every stored dialog starts hidden.
		for (int i = 0; i < panelPrefab.transform.childCount; i++) {
			
			panelPrefab.transform.GetChild (i).gameObject.SetActive (false);
		}
	}

	void Start () {
	}

	/// <summary>
	/// True while any dialog is open; false when there is no global instance.
	/// </summary>
	public static bool inModel
	{
		get{
			if (instance == null) {
				return false;
			}
			return (instance.callStack.Count > 0);
		}
	}



	public static GameObject ShowOld(string msgBoxName, Dictionary<ModalDialogExitCode, ModalDialogExitCallback> callbacks=null)
	{
		if (instance == null) {
			return null;
		}

		CibaModalDialog md = instance.Show (msgBoxName);
		// Replaces the dictionary that Reset just cleared; a null argument leaves no per-code
		// callbacks.
		md.callDict = callbacks;

		return md.gameObject;
	}

	public static CibaModalDialog ShowWindow(string msgBoxName)
	{
		if (instance == null) {
			return null;
		}

		return instance.Show (msgBoxName);
	}


	public static CibaMessageBox ShowWindow_MessageBoxOK()
	{
		return ShowWindow (MESSAGEBOX_OK).Get<CibaMessageBox> ().Show();
	}

	public static CibaMessageBox ShowWindow_MessageBoxYesNo()
	{
		return ShowWindow (MESSAGEBOX_YES_NO).Get<CibaMessageBox> ().Show ();
	}


	public static void ExitWindow(ModalDialogExitCode result)
	{
		if (instance == null) {
			return;
		}

		instance.Exit (result);
	}

	public static void ExitAllWindow()
	{
		if (instance == null) {
			return;
		}

		instance.ExitAll (false);
	}

	public static bool ExitWindow(CibaModalDialog md, ModalDialogExitCode result)
	{
		if (instance == null) {
			return false;
		}

		return instance.Exit (md, result);
	}

	public static bool ExitWindow(object id, ModalDialogExitCode result)
	{
		if (instance == null) {
			return false;
		}
		return instance.Exit (id, result);
	}

	public static bool ExitWindow(string name, ModalDialogExitCode result)
	{
		if (instance == null) {
			return false;
		}
		return instance.Exit (name, result);
	}

	public static bool IsWindowInShown(string name)
	{
		if (instance == null) {
			return false;
		}
		return instance.IsInShown (name);
	}
	

	public CibaModalDialog Show(string msgBoxName)
	{
		GameObject mdGO = null;
		// A dialog that is already open sits under panelMDShown, so Find misses it and a second
		// copy is loaded from Resources.
		var mdRoot = this.panelPrefab.transform.Find (msgBoxName);

		if (mdRoot != null) {
			
			mdRoot.transform.SetParent (this.panelMDShown.transform);
			mdRoot.transform.localPosition = new Vector3 (0f, 0f, 0f);

			mdGO = mdRoot.gameObject;
		} else {
			GameObject prefabGO = Resources.Load<GameObject> (this.msgBoxResPath + "/" + msgBoxName);

			if (prefabGO == null) {
				Debug.LogError ("Load MessageBox fail: " + msgBoxName);
				return null;
			}

			mdGO = Instantiate (prefabGO);
			// The instance is named after msgBoxName so that Find locates it once Exit moves it
			// back.
			mdGO.name = msgBoxName;
			mdGO.transform.SetParent (this.panelMDShown.transform);
			(mdGO.transform as RectTransform).anchorMax = Vector2.one;
			(mdGO.transform as RectTransform).anchorMin = Vector2.zero;
			(mdGO.transform as RectTransform).offsetMax = Vector2.zero;
			(mdGO.transform as RectTransform).offsetMin = Vector2.zero;
			mdGO.transform.localPosition = new Vector3 (0f, 0f, 0f);
			mdGO.transform.localScale = new Vector3 (1f, 1f, 1f);
		}
		mdGO.transform.SetAsLastSibling ();

		CibaModalDialog md = mdGO.GetComponent<CibaModalDialog> ();
		if (md == null) {
			md = mdGO.AddComponent<CibaModalDialog> ();
		}

		// Clears callbacks left over from an earlier showing of this reused object.
		md.Reset (this);



		// _Enter saves the current pause and time scale into the dialog before changing them.
		this._Enter (md);

		if (md.onShow != null) {
			md.onShow (md);
		} else {
			md.Show ();
		}

		callStack.AddLast (md);

		return md;
	}

	public bool Exit(CibaModalDialog md, ModalDialogExitCode result)
	{
		if (callStack.Count == 0) {
			return false;
		}

		CibaModalDialog top = callStack.Last.Value;
		// Only the topmost dialog can be closed this way; for any other dialog the call returns
		// false and nothing changes.
		if (md == top) {
			this.Exit (result);
			return true;
		}

		return false;
	}

	public bool Exit(string MDName, ModalDialogExitCode result)
	{
		if (callStack.Count == 0) {
			return false;
		}

		CibaModalDialog top = callStack.Last.Value;
		if (MDName == top.name) {
			this.Exit (result);
			return true;
		}

		return false;
	}

	public bool Exit(object id, ModalDialogExitCode result)
	{
		if (callStack.Count == 0) {
			return false;
		}

		CibaModalDialog top = callStack.Last.Value;
		// == on object operands compares references, so callers must pass the same object that was
		// given to SetId.
		if (id == top.id) {
			this.Exit (result);
			return true;
		}

		return false;
	}


	public void Exit(ModalDialogExitCode result)
	{
		if (callStack.Count == 0) {
			return;
		}


		var top = callStack.Last.Value;
		// The dialog leaves the stack before its callbacks run, so a callback may open another
		// dialog or exit the next one.
		callStack.RemoveLast ();

		var mdRoot = top.transform;
		mdRoot.SetParent (this.panelPrefab.transform);
		

		if (top.onHide != null) {
			top.onHide (top);
		} else {
			top.Hide ();
		}

		this._Leave (top);

		ModalDialogExitCallback callback;
		// The callback for the exit code runs before exitCall.
		if (top.callDict != null && top.callDict.TryGetValue(result, out callback)) {
			
			if (callback != null) {
				callback (top);
			}
		}

		if (top.exitCall != null) {
			top.exitCall (top);
		}
	}


	public void ExitAll(bool enableCallback = false, ModalDialogExitCode result = ModalDialogExitCode.Close)
	{
		while(callStack.Count>0)
		{
			var top = callStack.Last.Value;
			callStack.RemoveLast ();


			var mdRoot = top.transform;
			mdRoot.SetParent (this.panelPrefab.transform);


			if (top.onHide != null) {
				top.onHide (top);
			} else {
				top.Hide ();
			}


			// Each dialog saved the values in force when it opened, so only the bottom one holds
			// the state from before any dialog. For example, timeScale 1 followed by two dialogs
			// that each set 0 is restored to 1.
			if (callStack.Count == 0) {
				this._Leave (top);
			}





			// The static ExitAllWindow passes false, so no callbacks run.
			if (enableCallback) {
				ModalDialogExitCallback callback;
				if (top.callDict != null && top.callDict.TryGetValue (result, out callback)) {

					if (callback != null) {
						callback (top);
					}
				}

				if (top.exitCall != null) {
					top.exitCall (top);
				}
			}
		}
	}


	public bool IsInShown(string name)
	{
		foreach (CibaModalDialog md in this.callStack) {
			if (md.name == name) {
				return true;
			}
		}
		return false;
	}

	private void _Enter(CibaModalDialog md)
	{
		// When a flag is off, the change is skipped here and _Leave skips the restore as well.
		if (md.changeGamePause) {
			md.backupGamePause = CibaGlobal.pause;
			CibaGlobal.pause = md.gamePause;
		}

		if (md.changeTimeScale) {
			md.backupTimeScale = Time.timeScale;
			Time.timeScale = md.timeScale;
		}
		
	}

	private void _Leave(CibaModalDialog md)
	{
		if (md.changeGamePause) {
			CibaGlobal.pause = md.backupGamePause;
		}

		if (md.changeTimeScale) {
			Time.timeScale = md.backupTimeScale;
		}
		
	}
}
