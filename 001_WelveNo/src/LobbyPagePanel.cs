/*
 * Base behaviour for a lobby page. It shows and hides the page's UI object and its world object,
 * and can take the world part from an additively loaded scene. It also drives the shared label
 * bar, label buttons, account panel and side button panel with timed animations. Show resets
 * sub-window state, rebuilds the main label list and plays the page-mode animation; StartHide
 * animates the shared pieces out, and Hide deactivates or unloads. ChangeSubWindow pushes the
 * current subWindow and data onto stacks, and OnSubWindowClose pops them back and replays the
 * sub-window animation. When isSceneLoad is set, a LoadScene coroutine must bind goWorldObject
 * from the scene's LobbyPageSceneBridge before it can be shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LobbyPagePanel : MonoBehaviour
{
    /// <summary>
    /// World-space object shown and hidden with the page; for scene-loaded pages ApplyFromBridge
    /// assigns it, and Hide clears it when the scene is unloaded.
    /// </summary>
    public GameObject goWorldObject;

    /// <summary>
    /// When true, the world part lives in the scene named sceneName, which is loaded additively and
    /// unloaded on Hide unless keepSceneLoaded is set.
    /// </summary>
    public bool isSceneLoad = false;
    /// <summary>
    /// Only read when isSceneLoad is true: Hide then keeps the scene and just deactivates
    /// goWorldObject.
    /// </summary>
    public bool keepSceneLoaded = false;

    /// <summary>
    /// This flag and accountStatePanelState make up the page's default UI, replayed by
    /// _ShowDefaultPageUI and OnSubWindowClose.
    /// </summary>
    public bool showSideButtonPanel;
    public VSAccountStatePanel.State accountStatePanelState;

    /// <summary>
    /// Empty by default; SceneInit fills it with the GameObject's name for scene-loaded pages.
    /// </summary>
    public string sceneName = string.Empty;

    /// <summary>
    /// Label buttons for the page's default UI; Show clears the list before MainLabelAddGoBack
    /// runs, so anything added before Show is lost.
    /// </summary>
    public List<SPageLabelButtonInfo> mainLabelButtonInfo = new List<SPageLabelButtonInfo>();

    /// <summary>
    /// Current sub-window key and its payload; Show, ChangeSubWindow and OnSubWindowClose set them.
    /// </summary>
    [HideInInspector] public string subWindow { get; protected set; }
    [HideInInspector] public object data { get; protected set; }

    /// <summary>
    /// Set by MainLabelAddGoBack when a GoBack label is added; nothing in this class sets it back
    /// to false.
    /// </summary>
    protected bool hasGoBack = false;

    /// <summary>
    /// True only while Show runs, so a ShowUIAuto call made during Show uses page mode and any
    /// other call uses sub-window mode.
    /// </summary>
    protected bool inPageInitShow = false;

    //-------------------------
    bool _sceneLoaded;

    /// <summary>
    /// True while a scene-loaded page has not finished LoadScene or LoadScenePreLoad, and again
    /// after Hide has unloaded its scene.
    /// </summary>
    public bool needLoad
    {
        get { return isSceneLoad && !_sceneLoaded; }
    }

    /// <summary>
    /// A scene-loaded page left without a name uses its GameObject's name; pages with isSceneLoad
    /// false keep an empty name.
    /// </summary>
    public virtual void SceneInit()
    {
        if(isSceneLoad && sceneName == string.Empty)
        {
            sceneName = this.name;
        }
    }

    //-------------------------

    private Stack<string> backupSubWindows = new Stack<string>();
    /// <summary>
    /// Parallel history of earlier subWindow and data values. ChangeSubWindow pushes to both and
    /// OnSubWindowClose pops both, so they stay the same depth.
    /// </summary>
    private Stack<object> backupData = new Stack<object>();

    /// <summary>
    /// Saves the current pair before switching. From subWindow A, ChangeSubWindow(B) then
    /// ChangeSubWindow(C) leaves stacks [B, A] with C current, and two closes return to B and then
    /// A. It plays no UI animation itself.
    /// </summary>
    public void ChangeSubWindow(string subWindow, object data = null)
    {
        backupSubWindows.Push(this.subWindow);
        backupData.Push(this.data);

        this.subWindow = subWindow;
        this.data = data;
    }

    /// <summary>
    /// Called by Show, so a freshly shown page never returns into sub-windows from an earlier
    /// visit.
    /// </summary>
    protected void ClearSubWindowBackupStack()
    {
        backupData.Clear();
        backupSubWindows.Clear();
    }

    //-------------------------

    public virtual IEnumerator LoadScenePreLoad(System.Action onLoadCompleteAndSwitchHidden)
    {
        // Starts no load itself: it marks the scene named sceneName as loaded, waits for its root
        // objects and binds the bridge.
        CibaLog.Debug2("LobbyPagePanel: Page scene load(pre-load) complete: " + sceneName);

        _sceneLoaded = true;

        var scene = SceneManager.GetSceneByName(sceneName);
        GameObject[] rootGOs = scene.GetRootGameObjects();
        // Polls once per frame until the scene has root objects; if it never gets any, the
        // callback is never invoked.
        while (rootGOs.Length == 0)
        {
            yield return null;
            rootGOs = scene.GetRootGameObjects();
        }

        bool bridgeFound = false;
        // Only the first root object carrying a LobbyPageSceneBridge is applied; child objects are
        // not searched.
        for (int i = 0; i < rootGOs.Length; i++)
        {
            var bridge = rootGOs[i].GetComponent<LobbyPageSceneBridge>();
            if (bridge != null)
            {
                CibaLog.Debug2("LobbyPagePanel: Apply from bridge  " + bridge.name);

                bridgeFound = true;

                ApplyFromBridge(bridge);
                break;
            }
        }

        // A missing bridge is only logged: goWorldObject keeps its previous value and the callback
        // still runs.
        if (!bridgeFound)
        {
            Debug.LogError("LobbyPagePanel: cannot found bridge from sub-scene:" + sceneName);
        }

        onLoadCompleteAndSwitchHidden();
    }

    public virtual IEnumerator LoadScene(float delay, System.Action onLoadCompleteAndSwitchHidden)
    {
        // Realtime wait, so the delay still elapses when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(delay);

        var asyncOp = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        // With activation held back, progress stops at 0.9, which is why the loop tests progress
        // >= 0.9 and not isDone.
        asyncOp.allowSceneActivation = false;

        while(true)
        {
            // Activation is released only once the load has reached that point and
            // LobbyPageManager.instance.switchHidden is true; until both hold, it yields one frame
            // at a time.
            if (asyncOp.progress >= 0.9f && LobbyPageManager.instance.switchHidden)
            {
                asyncOp.allowSceneActivation = true;

                CibaLog.Debug2("LobbyPagePanel: Page scene load complete: " + sceneName);

                // Marked loaded before activation completes; the frame yield and the root-object
                // poll below cover the gap.
                _sceneLoaded = true;

                yield return null;

                var scene = SceneManager.GetSceneByName(sceneName);
                GameObject[] rootGOs = scene.GetRootGameObjects();
                while(rootGOs.Length == 0)
                {
                    yield return null;
                    rootGOs = scene.GetRootGameObjects();
                }
                
                bool bridgeFound = false;
                for(int i = 0; i < rootGOs.Length; i++)
                {
                    var bridge = rootGOs[i].GetComponent<LobbyPageSceneBridge>();
                    if (bridge != null)
                    {
                        CibaLog.Debug2("LobbyPagePanel: Apply from bridge  " + bridge.name);

                        bridgeFound = true;

                        ApplyFromBridge(bridge);
                        break;
                    }
                }
                
                if(!bridgeFound)
                {
                    Debug.LogError("LobbyPagePanel: cannot found bridge from sub-scene:" + sceneName);
                }

                onLoadCompleteAndSwitchHidden();
                break;
            }
            else
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// The base copies only goWorldObject; overrides can take more references from the bridge.
    /// </summary>
    protected virtual void ApplyFromBridge(LobbyPageSceneBridge bridge)
    {
        goWorldObject = bridge.goWorldObject;
    }

    //-------------------------

    public virtual void Show(string subLabel, object data, bool newOpenOrGoBack = true)
    {
        // Raised for the whole of Show so that ShowUIAuto picks page mode until the flag drops at
        // the end.
        inPageInitShow = true;

        subWindow = subLabel;
        this.data = data;

        // Any sub-window history from earlier visits is discarded.
        ClearSubWindowBackupStack();

        _ShowPageGO();

        // After these two calls the list holds only the GoBack entry, if one was added.
        mainLabelButtonInfo.Clear();
        MainLabelAddGoBack();

        _ShowDefaultPageUI();

        // Game speed is reset to normal every time a page is shown.
        Time.timeScale = 1f;

        inPageInitShow = false;

    }

    protected void _ShowPageGO()
    {
        // A scene-loaded page activates its world object only after its scene is loaded; the page
        // object itself is activated in every case.
        if (isSceneLoad)
        {
            if (_sceneLoaded && goWorldObject != null)
            {
                goWorldObject.SetActive(true);
            }
        }
        else
        {
            if (goWorldObject != null)
            {
                goWorldObject.SetActive(true);
            }
        }

        gameObject.SetActive(true);
    }

    protected void _ShowDefaultPageUI()
    {
        ShowUIPageMode(mainLabelButtonInfo, accountStatePanelState, showSideButtonPanel);
    }

    //******* Show UI 不同类型 ************

    public void ShowUIAuto(List<SPageLabelButtonInfo> labelButtonInfo, VSAccountStatePanel.State accountStatePanelState, bool showSideButtonPanel = false)
    {
        // Callers that don't know whether they run inside Show get page mode during it and
        // sub-window mode afterwards.
        if (inPageInitShow)
        {
            ShowUIPageMode(labelButtonInfo, accountStatePanelState, showSideButtonPanel);
        }
        else
        {
            ShowUISubWindowMode(labelButtonInfo, accountStatePanelState, showSideButtonPanel);
        }
    }

    //***********************************************

    // 起始状态： 假设 LabelBar Hide 状态， Label Hide 状态， Account Panel Hide 状态
    // 结束状态： LabelBar Show 状态， Label Show 状态， Account Panel Show 状态
    public void ShowUIPageMode(List<SPageLabelButtonInfo> labelButtonInfo, VSAccountStatePanel.State accountStatePanelState, bool showSideButtonPanel)
    {
        // s scales every time and delay below; at 1 the numbers apply as written.
        float s = 1f;

        // On the first show the label bar slides in over 0.4 s after 0.5 s, and the rest follow:
        // account panel at 0.9 s, labels at 1.0 s, side panel at 1.2 s. Otherwise the bar is
        // reshown in 0.25 s with no delay, and the rest start between 0.25 s and 0.5 s.
        if (LobbyPageManager.firstShowFlag)
        {
            // LabelBar Show
            // 起始状态 LabelBar 是 Hide 状态
            // 结束状态 LabelBar 是 Normal 状态
            LobbyPageLabelBarAnim.instance.Show(
                time: s * 0.4f,
                delay: s * 0.5f);

            // Label Show
            // 起始状态 Label 是 Hide 状态
            // 结束状态 Label 是 Show 状态
            if (labelButtonInfo != null)
            {
                // Skipped when labelButtonInfo is null, so the labels keep their current state.
                LobbyPageManager.instance.ShowLabels(labelButtonInfo, 
                    time: s * 0.15f,
                    delay: s * 1f);
            }

            // Account Show
            // 起始状态 Account 是 Hide 状态
            // 结束状态 Account 是 Normal 状态
            if (accountStatePanelState != VSAccountStatePanel.State._None)
            {
                // State._None leaves the account panel as it is.
                VSAccountStatePanel.instance.Show(
                    state: accountStatePanelState,
                    time: s * 0.4f,
                    delay: s * 0.9f);
            }

            // Side Button Panel
            if(showSideButtonPanel)
            {
                // The side panel is set explicitly either way, so its state never carries over
                // from what was shown before.
                LobbyPageManager.SideButtonPanel.Show(
                    time: s * 0.25f,
                    delay: s * 1.20f);
            }
            else
            {
                LobbyPageManager.SideButtonPanel.Hide(
                    time: s * 0.25f,
                    delay: s * 1.20f);
            }
        }
        else
        {
            // LabelBar Show
            // 起始状态 LabelBar 是 Normal 状态
            // 结束状态 LabelBar 是 Normal 状态
            LobbyPageLabelBarAnim.instance.Show(
                time: s * 0.25f,
                delay: 0f);

            // Label Show
            // 起始状态 Label 是 Hide 状态
            // 结束状态 Label 是 Show 状态
            if (labelButtonInfo != null)
            {
                LobbyPageManager.instance.ShowLabels(labelButtonInfo,
                    time: s * 0.4f,
                    delay: s * 0.35f);
            }

            // Account Show
            // 起始状态 Account 是 Hide 状态
            // 结束状态 Account 是 Normal 状态
            if (accountStatePanelState != VSAccountStatePanel.State._None)
            {
                VSAccountStatePanel.instance.Show(
                    state: accountStatePanelState,
                    time: s * 0.25f,
                    delay: s * 0.25f);
            }

            // Side Button Panel
            if (showSideButtonPanel)
            {
                LobbyPageManager.SideButtonPanel.Show(
                    time: s * 0.25f,
                    delay: s * 0.50f);
            }
            else
            {
                LobbyPageManager.SideButtonPanel.Hide(
                    time: s * 0.25f,
                    delay: s * 0.50f);
            }
        }

    }

    // 起始状态： 假设 LabelBar Normal 状态， Label Normal 状态， Account Panel Normal 状态
    // 结束状态： LabelBar Normal 状态， Label Show 状态， Account Panel Show 状态
    public void ShowUISubWindowMode(List<SPageLabelButtonInfo> labelButtonInfo, VSAccountStatePanel.State accountStatePanelState, bool showSideButtonPanel)
    {
        // Everything starts at once: the account and side panels take 0.25 s, while the labels use
        // a fixed 0.4 s.
        float s = 0.25f;

        // Label Show
        // 起始状态LabelBack 是Normal或者Hide状态
        // 结束状态LabelBack 是 Show
        if (labelButtonInfo != null)
        {
            LobbyPageManager.instance.ShowLabels(
                labelButtonInfo, 
                time: 0.4f,
                delay: 0);
        }

        // Account Show
        // 起始状态 Account 是 Normal 状态
        // 结束状态 Account 是 Normal 状态
        if (accountStatePanelState != VSAccountStatePanel.State._None)
        {
            VSAccountStatePanel.instance.Show(
                state: accountStatePanelState,
                time: s,
                delay: 0.0f);
        }

        // Side Button Panel
        if (showSideButtonPanel)
        {
            LobbyPageManager.SideButtonPanel.Show(
                time: s,
                delay: 0.0f);
        }
        else
        {
            LobbyPageManager.SideButtonPanel.Hide(
                time: s,
                delay: 0.0f);
        }
    }

    /// <summary>
    /// Like the other overload, except that the labels also take 0.25 s and onMaskCompleteHide is
    /// passed to ShowSwitchMask with the same duration.
    /// </summary>
    public void ShowUISubWindowMode(List<SPageLabelButtonInfo> labelButtonInfo, VSAccountStatePanel.State accountStatePanelState, bool showSideButtonPanel, System.Action onMaskCompleteHide)
    {
        float s = 0.25f;

        // Label Show
        // 起始状态LabelBack 是Normal或者Hide状态
        // 结束状态LabelBack 是 Show
        if (labelButtonInfo != null)
        {
            LobbyPageManager.instance.ShowLabels(
                labelButtonInfo,
                time: s,
                delay: 0);
        }

        // Account Show
        // 起始状态 Account 是 Normal 状态
        // 结束状态 Account 是 Normal 状态
        if (accountStatePanelState != VSAccountStatePanel.State._None)
        {
            VSAccountStatePanel.instance.Show(
                state: accountStatePanelState,
                time: s,
                delay: 0.0f);
        }

        // Side Button Panel
        if (showSideButtonPanel)
        {
            LobbyPageManager.SideButtonPanel.Show(
                time: s,
                delay: 0.0f);
        }
        else
        {
            LobbyPageManager.SideButtonPanel.Hide(
                time: s,
                delay: 0.0f);
        }

        LobbyPageManager.instance.ShowSwitchMask(onMaskCompleteHide, s);
    }

    //******************************************************************

    // 起始状态： 假设 LabelBar Normal 状态， Label Show 状态， Account Panel Show 状态
    // 结束状态： LabelBar Hide 状态， Label Hide 状态， Account Panel Hide 状态
    public virtual void StartHide(LobbyPagePanel nextPage)
    {
        // With s = 0.3 the pieces leave in sequence: labels and side panel over 0–0.1 s, account
        // panel over 0.1–0.3 s, label bar over 0.2–0.3 s. It only animates the shared UI; the page
        // stays active until Hide.
        float s = 0.3f;

        // Label Hide
        // 起始状态 Label 是 Show 状态
        // 结束状态 Label 是 Hide 状态
        LobbyPageManager.instance.HideLabels(
            time: s * 1f / 3f, 
            delay: 0);

        // Side -Button Panel Hide 
        // 起始状态 Account 是 Show 状态
        // 结束状态 Account 是 Hide 状态
        LobbyPageManager.SideButtonPanel.Hide(
            time: s * 1f / 3f,
            delay: 0);

        // Account Hide
        // 起始状态 Account 是 Normal 状态
        // 结束状态 Account 是 Hide 状态
        VSAccountStatePanel.instance.Hide(
            time: s * 2f / 3f,
            delay: s * 1f / 3f);

        // LabelBar Hide
        // 起始状态 LabelBar 是 Normal 状态
        // 结束状态 LabelBar 是 Hide 状态
        LobbyPageLabelBarAnim.instance.Hide(
            time: s * 1f / 3f,
            delay: s * 2f / 3f);
    }

    public virtual void Hide()
    {
        // A scene page without keepSceneLoaded unloads its loaded scene, so needLoad becomes true
        // again. A kept scene or a non-scene page just deactivates goWorldObject. The page object
        // is deactivated in every case.
        if (isSceneLoad)
        {
            if (!keepSceneLoaded)
            {
                if (_sceneLoaded)
                {
                    AsyncOperation asyncOp = SceneManager.UnloadSceneAsync(sceneName);

                    // The completion handler only logs; Hide returns before the unload finishes.
                    asyncOp.completed += (a => {
                        CibaLog.Debug2("LobbyPagePanel: Page scene unload complete: " + sceneName);
                    });

                    // Cleared at once because the object belongs to the scene being unloaded.
                    goWorldObject = null;

                    _sceneLoaded = false;
                }
            }
            else
            {
                if (goWorldObject != null)
                {
                    goWorldObject.SetActive(false);
                }
            }
        }
        else
        {
            if (goWorldObject != null)
            {
                goWorldObject.SetActive(false);
            }
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores the pair saved by the latest ChangeSubWindow, falling back to an empty subWindow
    /// and null data when the stacks are empty. It then replays the page's default UI in sub-window
    /// mode.
    /// </summary>
    public virtual void OnSubWindowClose()
    {
        if (backupSubWindows.Count > 0)
        {
            subWindow = backupSubWindows.Pop();
        }
        else
        {
            subWindow = string.Empty;
        }

        if (backupData.Count > 0)
        {
            data = backupData.Pop();
        }
        else
        {
            data = null;
        }

        ShowUISubWindowMode(mainLabelButtonInfo, accountStatePanelState, showSideButtonPanel);
    }

    /// <summary>
    /// Same restore, but replays through the overload that also starts the switch mask with
    /// onMaskCompleteHide.
    /// </summary>
    public virtual void OnSubWindowClose(System.Action onMaskCompleteHide)
    {
        if (backupSubWindows.Count > 0)
        {
            subWindow = backupSubWindows.Pop();
        }
        else
        {
            subWindow = string.Empty;
        }

        if (backupData.Count > 0)
        {
            data = backupData.Pop();
        }
        else
        {
            data = null;
        }

        ShowUISubWindowMode(mainLabelButtonInfo, accountStatePanelState, showSideButtonPanel, onMaskCompleteHide);

    }

    /// <summary>
    /// Delegates to the parameterless overload.
    /// </summary>
    public virtual void OnSubWindowClose(CibaModalDialog dialog)
    {
        OnSubWindowClose();
    }

    /// <summary>
    /// Adds a GoBack label bound to LobbyPageManager.instance.GoBack only when CallHistoryCount is
    /// above zero; calling it twice without clearing the list adds two entries.
    /// </summary>
    public void MainLabelAddGoBack()
    {
        if (LobbyPageManager.CallHistoryCount > 0)
        {
            hasGoBack = true;
            mainLabelButtonInfo.Add(new SPageLabelButtonInfo("GoBack", LobbyPageManager.instance.GoBack));
        }
    }
}
