/*
 * Holds the per-dialog state that CibaModalDialogManager reads when it shows and exits the dialog.
 * This covers exit callbacks by code, a callback for any exit, exit sounds, show and hide hooks,
 * an id, and the pause and time-scale values to apply and restore. Setters return the dialog so
 * they can chain after ShowWindow. Exit goes back through the manager, which acts only when this
 * dialog is on top.
 */
using System.Collections.Generic;
using UnityEngine;

public class CibaModalDialog : MonoBehaviour
{
    [HideInInspector]
    public Dictionary<ModalDialogExitCode, ModalDialogExitCallback> callDict;
    [HideInInspector]
    public ModalDialogExitCallback exitCall; // current exit target call
    [HideInInspector]
    public Dictionary<ModalDialogExitCode, System.Enum> audioDict;
	[HideInInspector]
	public System.Action<CibaModalDialog> onHide;
	[HideInInspector]
	public System.Action<CibaModalDialog> onShow;
    [HideInInspector]
    public object id; // call show(id, ...) and exit callback(id)
    [HideInInspector]
    public bool shown; // window open state
    [HideInInspector]
    public CibaModalDialogManager manager;

    [HideInInspector]
    public float backupTimeScale;
    [HideInInspector]
    public bool backupGamePause;

	public bool changeTimeScale = true; // true: disable time(paused) when modal dlg is open;
	public bool changeGamePause = true; // true: can't pause during modal dlg is open;

	/// <summary>
	/// Time.timeScale applied while the dialog is open, when changeTimeScale is set.
	/// </summary>
	public float timeScale;

    public  bool   gamePause = true; // false: normal gui, true: game pause gui

 	public virtual T Get<T>()
	{
		return GetComponent<T>();
	}

    public virtual void Hide()
    {
        shown = false;
        this.gameObject.SetActive(false);        
    }
    public virtual void Show()
    {
		shown = true;
		this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaves onShow and shown as they were. The manager reads onShow right after this, so a
    /// handler set with OnShow on the returned dialog applies only to its next Show.
    /// </summary>
    public void Reset(CibaModalDialogManager manager)
    {
        this.manager = manager;
        if(this.callDict != null) this.callDict.Clear();
        if(this.audioDict != null) this.audioDict.Clear();
        this.exitCall = null;
        this.onHide = null;
        this.id = null;
    }

    public CibaModalDialog GetMD(out CibaModalDialog v)
    {
        v = this;
        return this;
    }

    public CibaModalDialog SetId(object id)
    {
        this.id = id;
        return this;
    }

    public CibaModalDialog SetExitCallback(ModalDialogExitCode code, ModalDialogExitCallback callback)
    {
        if(callDict == null)
        {
            callDict = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
        }
        if(callDict.ContainsKey(code)) callDict[code] += callback;
        else callDict.Add(code, callback);

        return this;
    }
    public CibaModalDialog SetExitCallback(ModalDialogExitCode[] code, ModalDialogExitCallback callback)
    {
        if(callDict == null)
        {
            callDict = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
        }

        for(int i=0; i<code.Length; ++i)
        {
            if(callDict.ContainsKey(code[i])) callDict[code[i]] += callback;
            else callDict.Add(code[i], callback);
        }

        return this;
    }
    public CibaModalDialog SetExitCallback(ModalDialogExitCallback callback, params ModalDialogExitCode[] code)
    {
        if(callDict == null)
        {
            callDict = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
        }

        for(int i = 0; i< code.Length; ++i)
        {
            if(callDict.ContainsKey(code[i])) callDict[code[i]] += callback;
            else callDict.Add(code[i], callback);
        }

        return this;
    }

    /// <summary>
    /// With no codes given, this overload wins over the params version, so the callback runs on
    /// every exit.
    /// </summary>
    public CibaModalDialog SetExitCallback(ModalDialogExitCallback callback)
    {
		exitCall += callback;
        return this;
    }

	public CibaModalDialog OnHide(System.Action<CibaModalDialog> action)
	{
		// Replaces any earlier handler rather than combining with it.
		this.onHide = action;
		return this;
	}
	public CibaModalDialog OnShow(System.Action<CibaModalDialog> action)
	{
		this.onShow = action;
		return this;
	}
    public CibaModalDialog SetExitAudio(ModalDialogExitCode code, System.Enum audio)
    {
        if(audioDict == null)
        {
            audioDict = new Dictionary<ModalDialogExitCode, System.Enum>();
        }
        if(audioDict.ContainsKey(code)) audioDict[code] = audio;
        else audioDict.Add(code, audio);

        return this;
    }
    public CibaModalDialog SetExitAudio(System.Enum audio, params ModalDialogExitCode[] code)
    {
        if(audioDict == null)
        {
            audioDict = new Dictionary<ModalDialogExitCode, System.Enum>();
        }

        for(int i=0; i<code.Length; ++i)
        {
            if(audioDict.ContainsKey(code[i])) audioDict[code[i]] = audio;
            else audioDict.Add(code[i], audio);
        }

        return this;
    }


    /// <summary>
    /// Returns false without closing when another dialog is above this one.
    /// </summary>
    public bool Exit(ModalDialogExitCode result)
    {
		return manager.Exit(this, result);
    }
    /// <summary>
    /// Virtual so a subclass can change it; the exit components call this one.
    /// </summary>
    public virtual bool ExitEx(ModalDialogExitCode result)
    {
        return manager.Exit(this, result);
    }
}
