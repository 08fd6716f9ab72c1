/*
 * Loads asset bundles from the updatable resource folder and serves their assets by virtual path
 * and name. InitAsync reads the manifest bundle and registers every bundle it lists. It groups
 * .abb and .abe bundles under the text before the first dot of their names, indexes .abe bundles
 * from side list files, then loads each .abb bundle in turn and indexes its contents. The sync and
 * async loaders load a bundle's dependencies first and share the manifest, the per-bundle state
 * and the counters, so InitAsync must finish before any loader or unloader runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class CibaAssetBundleManager : MonoBehaviour
{
    /// <summary>
    /// Set by the Awake of whichever component woke last, or by the instance getter, so a second
    /// component replaces the earlier reference.
    /// </summary>
    private static CibaAssetBundleManager _instance = null;

    /// <summary>
    /// Both flags change only when initialization ends; a missing manifest leaves _initialize true
    /// with _error true, so callers must check both.
    /// </summary>
    protected bool _initialize = false;
    protected bool _error = false;

    /// <summary>
    /// Null until _InitAsync loads it; every load, unload, reload and variant lookup reads it.
    /// </summary>
    private AssetBundleManifest manifest = null;
    /// <summary>
    /// Folder holding the bundle files and side list files, set by InitAsync.
    /// </summary>
    private string dataPath;

    /// <summary>
    /// Every bundle named by the manifest, keyed by its full name with extension, e.g. "ui.abb";
    /// filled once by _InitAsync, whose Add throws if initialization runs a second time.
    /// </summary>
    private readonly Dictionary<string, CibaAssetBundleInfo> bundleInfos =
        new Dictionary<string, CibaAssetBundleInfo>();

    /// <summary>
    /// Bundles that share one virtual path, plus a table from asset key (asset name with its last
    /// extension removed) to the bundle holding that asset.
    /// </summary>
    private class VirtualPathInfo
    {
        public List<CibaAssetBundleInfo> assetBundles = new List<CibaAssetBundleInfo>();
        public Dictionary<string, CibaAssetIndex> assetIndexTable = new Dictionary<string, CibaAssetIndex>();
    }

    /// <summary>
    /// Keyed by virtual path; only .abb and .abe bundles join a group, so .abm bundles are
    /// reachable only through the manual calls.
    /// </summary>
    private readonly Dictionary<string, VirtualPathInfo> virPathInfos = new Dictionary<string, VirtualPathInfo>();

    // variants which is used to define the active variants.
    private string[] m_Variants = new string[] { };

    /// <summary>
    /// Lazily creates a new GameObject with this component when no instance is registered yet.
    /// </summary>
    public static CibaAssetBundleManager instance
    {
        get
        {
            if (_instance == null) _instance = Create();
            return _instance;
        }
    }

    public bool initialize => _initialize;
    public bool error => _error;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// AddComponent runs Awake, which registers the new component as the instance.
    /// </summary>
    public static CibaAssetBundleManager Create(GameObject attachTo = null)
    {
        if (attachTo == null)
        {
            var obj = new GameObject("CibaAssetBundleManager");
            return obj.AddComponent<CibaAssetBundleManager>();
        }

        return attachTo.AddComponent<CibaAssetBundleManager>();
    }

    /// <summary>
    /// Returns the text before the first dot: "ui.abb" and "ui.icons.abb" both give "ui", and a
    /// name with no dot is returned whole.
    /// </summary>
    private string _GetVirtualPath(string abName)
    {
        var fragments = abName.Split('.');
        if (fragments.Length >= 2)
            return fragments[0];
        return abName;
    }

    /// <summary>
    /// Sets dataPath and starts the init coroutine; the returned wait object reports progress and
    /// completion and can be yielded on.
    /// </summary>
    public CibaAsyncResourceWait InitAsync(System.Action onInitComplete = null)
    {
        dataPath = CibaURConfig.updatableResourcePath;
        var wait = new CibaAssetBundleInitWait();
        StartCoroutine(_InitAsync(wait));
        return wait;
    }

    /// <summary>
    /// Normalizes the name, so "Story" becomes "story.abm", and returns null for an unknown name or
    /// a bundle of any type other than Manual.
    /// </summary>
    public CibaAssetBundleInfo LoadAssetBundleManualSync(string assetBundleName)
    {
        assetBundleName = assetBundleName.ToLower();
        if (!assetBundleName.EndsWith(".abm"))
            assetBundleName += ".abm";
        if (bundleInfos.TryGetValue(assetBundleName, out var asset))
        {
            if (asset.type != CibaAssetBundleInfo.Type.Manual)
                return null;
            _LoadAssetBundleSync(asset);
            return asset;
        }

        return null;
    }

    /// <summary>
    /// Needs the exact registered name with extension, returns whatever bundle is currently held
    /// (null if not loaded), and changes no count.
    /// </summary>
    public AssetBundle GetABTest(string assetBundleName)
    {
        if (bundleInfos.TryGetValue(assetBundleName, out var asset))
        {
            return asset.assetBundle;
        }

        return null;
    }

    /// <summary>
    /// Releases the bundle and its dependencies with the same counting as every other unload.
    /// </summary>
    public void UnloadAssetBundleManual(CibaAssetBundleInfo info)
    {
        _UnloadAssetBundle(info);
    }


    /// <summary>
    /// Runs in two passes: the first registers and groups every bundle, the second loads the .abb
    /// bundles, which fills their asset indexes.
    /// </summary>
    IEnumerator _InitAsync(CibaAssetBundleInitWait wait)
    {
        wait.isDoneImp = false;
        wait.isErrorImp = false;

        // Path of the manifest bundle; without it no bundle can be registered, so initialization
        // ends at once flagged as an error.
        var remoteUrl = dataPath + "/" + CibaURConfig.updatableResourceDirName;
        if (!File.Exists(remoteUrl))
        {
            wait.isDoneImp = true;
            wait.isErrorImp = true;
            _error = true;
            _initialize = true;
            yield break;
        }

        // Unload(false) frees the bundle file but keeps the manifest object already loaded from
        // it.
        var assetBundle = AssetBundle.LoadFromFile(remoteUrl);
        manifest = assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        assetBundle.Unload(false);

        var allAssetBundles = manifest.GetAllAssetBundles();


        for (var i = 0; i < allAssetBundles.Length; i++)
        {
            // The type comes from the extension: .abe is Extend, .abm is Manual, and anything
            // else, .abb included, is Basic.
            var ext = Path.GetExtension(allAssetBundles[i]);
            var type = ext switch
            {
                ".abe" => CibaAssetBundleInfo.Type.Extend,
                ".abm" => CibaAssetBundleInfo.Type.Manual,
                _ => CibaAssetBundleInfo.Type.Basic
            };

            var bundleInfo = new CibaAssetBundleInfo
            {
                name = allAssetBundles[i],
                assetBundle = null,
                state = CibaAssetBundleInfo.State.NoLoad,
                type = type
            };

            bundleInfos.Add(allAssetBundles[i], bundleInfo);

            var abName = allAssetBundles[i];
            // .abb bundles are only grouped here; their asset index is built when they load in the
            // second pass.
            if (ext == ".abb")
            {
                var str = _GetVirtualPath(abName);
                if (!virPathInfos.TryGetValue(str, out var vPathInfo))
                {
                    vPathInfo = new VirtualPathInfo();
                    virPathInfos.Add(str, vPathInfo);
                }

                vPathInfo.assetBundles.Add(bundleInfo);
                // Counts only .abb bundles, matching the curCount steps of the second pass, so
                // progress runs from 0 up to bundleCount.
                wait.bundleCount++;
            }
            else if (ext == ".abe")
            {
                // .abe bundles are indexed from a side list file, so their assets can be found
                // without loading the bundle.
                var str = _GetVirtualPath(abName);
                if (!virPathInfos.TryGetValue(str, out var vPathInfo))
                {
                    vPathInfo = new VirtualPathInfo();
                    virPathInfos.Add(str, vPathInfo);
                }

                vPathInfo.assetBundles.Add(bundleInfo);

                var assetsFileName = allAssetBundles[i];
                assetsFileName = assetsFileName.Remove(assetsFileName.LastIndexOf('.'));
                // For "ui.abe" the list is dataPath + "/ui" + the configured postfix; a missing
                // file leaves the bundle grouped but with no index entries.
                var assetsFilePath = dataPath + "/" + assetsFileName + CibaURConfig.assetBundleAssetsListFilePostfix;
                string[] assetList = null;
                if (File.Exists(assetsFilePath))
                    assetList = File.ReadAllLines(assetsFilePath);

                if (assetList != null)
                    for (var j = 0; j < assetList.Length; j++)
                    {
                        var assetName = assetList[j];
                        // A listed line "hero.prefab" becomes the key "hero", and the whole line
                        // is kept as the full name passed to LoadAsset.
                        assetName = assetName.Remove(assetName.LastIndexOf('.'));
                        // On a duplicate key the later bundle takes the entry and an error is
                        // logged.
                        if (vPathInfo.assetIndexTable.ContainsKey(assetName))
                        {
                            vPathInfo.assetIndexTable[assetName].abInfo = bundleInfo;
                            CibaLog.Error(
                                "CibaAssetBundleManager, a same name assset found:name=" + assetName + ",ab=" +
                                bundleInfo.name);
                        }
                        else
                        {
                            vPathInfo.assetIndexTable.Add(assetName, new CibaAssetIndex(bundleInfo, assetList[j]));
                        }
                    }

                // Yields once per .abe bundle, so the file reads are spread across frames.
                yield return null;
            }
        }

        // 先处理初始化的基本AB，因为加载AB需要清单
        for (var i = 0; i < allAssetBundles.Length; i++)
        {
            var ext = Path.GetExtension(allAssetBundles[i]);
            if (ext == ".abb")
            {
                wait.messageImp = "Load " + allAssetBundles[i];
                // Waits for each bundle before starting the next, so curCount counts finished
                // loads; one already loaded as an earlier bundle's dependency is not opened again.
                if (bundleInfos[allAssetBundles[i]].state == CibaAssetBundleInfo.State.NoLoad)
                    yield return StartCoroutine(_LoadAssetBundleAsync(bundleInfos[allAssetBundles[i]]));
                wait.curCount++;
            }
        }

        wait.isDoneImp = true;
        wait.isErrorImp = false;
        _initialize = true;
        _error = false;
    }

    /// <summary>
    /// Every request raises refCount: a fresh load once it succeeds, a repeat request on a bundle
    /// that is Loaded or Loading at once.
    /// </summary>
    private void _LoadAssetBundleSync(CibaAssetBundleInfo bundleInfo)
    {
        if (bundleInfo.state == CibaAssetBundleInfo.State.Loaded)
        {
            bundleInfo.refCount++;
            return;
        }

        // Returns without a bundle while an async load is in flight; callers then find the state
        // still Loading and get nothing.
        if (bundleInfo.state == CibaAssetBundleInfo.State.Loading)
        {
            bundleInfo.refCount++;
            CibaLog.Warning(
                "CibaAssetBundleManager.LoadAssetBundleSync, some async is loading " + bundleInfo.name);
            return;
        }

        // GetAllDependencies lists direct and indirect dependencies, and each recursive call loads
        // one or counts a repeat before this bundle's own file is opened.
        var dependencies = manifest.GetAllDependencies(bundleInfo.name);
        if (dependencies != null)
            for (var i = 0; i < dependencies.Length; i++)
                if (bundleInfos.TryGetValue(dependencies[i], out var depBundleInfo))
                {
                    _LoadAssetBundleSync(depBundleInfo);
                }
                else
                {
                    CibaLog.Warning(
                        "CibaAssetBundleManager.LoadAssetBundleSync, AssetBundleInfo not found " + dependencies[i]);
                }

        var bundle = AssetBundle.LoadFromFile(dataPath + "/" + bundleInfo.name);
        // On failure the state stays NoLoad, so a later call will try again.
        if (bundle == null)
        {
            CibaLog.Error("CibaAssetBundleManager.LoadAssetBundleSync load fail: " + bundleInfo.name);
            return;
        }

        bundleInfo.assetBundle = bundle;
        bundleInfo.state = CibaAssetBundleInfo.State.Loaded;
        bundleInfo.refCount++;

        var ext = Path.GetExtension(bundleInfo.name);
        // Only .abb bundles get their contents indexed on load.
        if (ext == ".abb")
            _BasicAssetBundleLoaded(bundleInfo);
    }

    /// <summary>
    /// Coroutine form of the sync loader; it is the only one that waits for a dependency that is
    /// already loading.
    /// </summary>
    private IEnumerator _LoadAssetBundleAsync(CibaAssetBundleInfo bundleInfo)
    {
        var dependencies = manifest.GetAllDependencies(bundleInfo.name);
        if (dependencies != null)
        {
            for (var i = 0; i < dependencies.Length; i++)
                if (bundleInfos.TryGetValue(dependencies[i], out var depBundleInfo))
                {
                    // Counts the dependency and waits until the other load marks it Loaded.
                    if (depBundleInfo.state == CibaAssetBundleInfo.State.Loading)
                    {
                        depBundleInfo.refCount++;
                        yield return new WaitUntil(() => depBundleInfo.state == CibaAssetBundleInfo.State.Loaded);
                    }
                    else if (depBundleInfo.state == CibaAssetBundleInfo.State.NoLoad)
                    {
                        // A fresh dependency load counts it once it succeeds, as in the sync
                        // loader.
                        yield return StartCoroutine(_LoadAssetBundleAsync(depBundleInfo));
                    }
                    else if (depBundleInfo.state == CibaAssetBundleInfo.State.Loaded)
                    {
                        depBundleInfo.refCount++;
                    }
                }
                else
                {
                    CibaLog.Warning(
                        "CibaAssetBundleManager.LoadAssetBundleAsync, AssetBundleInfo not found " + dependencies[i]);
                }
        }

        // Marked Loading before the request starts, so callers arriving meanwhile count and wait
        // instead of opening the same file again.
        bundleInfo.state = CibaAssetBundleInfo.State.Loading;
        var bundleLoadRequest = AssetBundle.LoadFromFileAsync(dataPath + "/" + bundleInfo.name);
        yield return bundleLoadRequest;

        if (bundleLoadRequest.assetBundle == null)
        {
            CibaLog.Error("CibaAssetBundleManager.LoadAssetBundleAsync load fail: " + bundleInfo.name);
            bundleInfo.state = CibaAssetBundleInfo.State.NoLoad;
            yield break;
        }

        bundleInfo.assetBundle = bundleLoadRequest.assetBundle;
        bundleInfo.state = CibaAssetBundleInfo.State.Loaded;
        bundleInfo.refCount++;

        var ext = Path.GetExtension(bundleInfo.name);
        if (ext == ".abb")
            _BasicAssetBundleLoaded(bundleInfo);
    }

    /// <summary>
    /// Indexes every asset in a just-loaded .abb bundle under its virtual path, so "hero.prefab"
    /// inside "ui.abb" becomes key "hero" in group "ui"; a duplicate key moves to this bundle and
    /// logs an error.
    /// </summary>
    private void _BasicAssetBundleLoaded(CibaAssetBundleInfo bundleInfo)
    {
        var virPath = _GetVirtualPath(bundleInfo.name);
        if (virPathInfos.TryGetValue(virPath, out var vPathInfo))
        {
            var assetNames = bundleInfo.assetBundle.GetAllAssetNames();
            for (var i = 0; i < assetNames.Length; i++)
            {
                var assetName = assetNames[i];
                assetName = assetName.Remove(assetName.LastIndexOf('.'));
                if (vPathInfo.assetIndexTable.ContainsKey(assetName))
                {
                    vPathInfo.assetIndexTable[assetName].abInfo = bundleInfo;
                    CibaLog.Error(
                        "CibaAssetBundleManager, a same name assset found:name=" + assetName + ",ab=" +
                        bundleInfo.name);
                }
                else
                {
                    vPathInfo.assetIndexTable.Add(assetName, new CibaAssetIndex(bundleInfo, assetNames[i]));
                }
            }
        }
    }

    /// <summary>
    /// Releases dependencies first, then this bundle; a Loaded bundle is freed when its count drops
    /// to zero, and a NoLoad bundle is left untouched.
    /// </summary>
    private void _UnloadAssetBundle(CibaAssetBundleInfo bundleInfo)
    {
        var allDependencies = manifest.GetAllDependencies(bundleInfo.name);
        if (allDependencies != null)
            for (var i = 0; i < allDependencies.Length; i++)
                if (bundleInfos.TryGetValue(allDependencies[i], out var depBundleInfo))
                {
                    _UnloadAssetBundle(depBundleInfo);
                }
                else
                {
                    CibaLog.Warning("CibaAssetBundleManager.UnloadAssetBundle, AssetBundleInfo not found " +
                                    allDependencies[i]);
                }

        if (bundleInfo.state == CibaAssetBundleInfo.State.Loaded)
        {
            bundleInfo.refCount--;
            if (bundleInfo.refCount == 0)
            {
                // Unload(false) keeps alive any asset objects already taken from the bundle.
                if (bundleInfo.assetBundle != null) bundleInfo.assetBundle.Unload(false);
                bundleInfo.assetBundle = null;
                bundleInfo.state = CibaAssetBundleInfo.State.NoLoad;
            }
        }
        else if (bundleInfo.state == CibaAssetBundleInfo.State.Loading)
        {
            // A bundle still loading only loses a count; its load goes on and still ends in
            // Loaded, or in NoLoad if it fails.
            bundleInfo.refCount--;
        }
    }

    /// <summary>
    /// Returns null when the path or name is not indexed, the bundle fails to load, or an async
    /// load is in progress; path and name are lowercased to match the keys.
    /// </summary>
    public T LoadAssetSync<T>(string path, string name) where T : UnityEngine.Object
    {
        path = path.ToLower();
        name = name.ToLower();
        VirtualPathInfo vPathInfo = null;
        if (virPathInfos.TryGetValue(path, out vPathInfo))
        {
            if (vPathInfo.assetIndexTable.TryGetValue(name, out var assetInfo))
            {
                // The asset count rises before the load, even when no object is returned.
                assetInfo.refCount++;
                if (assetInfo.abInfo.state == CibaAssetBundleInfo.State.Loaded)
                {
                    if (assetInfo.abInfo.assetBundle != null)
                        return assetInfo.abInfo.assetBundle.LoadAsset<T>(assetInfo.fullName);
                }
                else if (assetInfo.abInfo.state == CibaAssetBundleInfo.State.NoLoad)
                {
                    _LoadAssetBundleSync(assetInfo.abInfo);
                    if (assetInfo.abInfo.state == CibaAssetBundleInfo.State.Loaded &&
                        assetInfo.abInfo.assetBundle != null)
                        return assetInfo.abInfo.assetBundle.LoadAsset<T>(assetInfo.fullName);
                }
                else if (assetInfo.abInfo.state == CibaAssetBundleInfo.State.Loading)
                {
                    // A sync caller cannot wait for the async load, so it gets null.
                    CibaLog.Warning(
                        "CibaAssetBundleManager.LoadAssetBundleSync, some async is loading " + assetInfo.abInfo.name +
                        ":" + name);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same lookup and state handling as LoadAssetSync, but returns the asset together with its
    /// sub-assets.
    /// </summary>
    public T[] LoadSubAssetsSync<T>(string path, string name) where T : UnityEngine.Object
    {
        path = path.ToLower();
        name = name.ToLower();
        VirtualPathInfo vPathInfo = null;
        if (virPathInfos.TryGetValue(path, out vPathInfo))
        {
            if (vPathInfo.assetIndexTable.TryGetValue(name, out var assetInfo))
            {
                assetInfo.refCount++;
                if (assetInfo.abInfo.state == CibaAssetBundleInfo.State.Loaded)
                {
                    if (assetInfo.abInfo.assetBundle != null)
                        return assetInfo.abInfo.assetBundle.LoadAssetWithSubAssets<T>(name);
                }
                else if (assetInfo.abInfo.state == CibaAssetBundleInfo.State.NoLoad)
                {
                    _LoadAssetBundleSync(assetInfo.abInfo);
                    if (assetInfo.abInfo.state == CibaAssetBundleInfo.State.Loaded &&
                        assetInfo.abInfo.assetBundle != null)
                        return assetInfo.abInfo.assetBundle.LoadAssetWithSubAssets<T>(name);
                }
                else if (assetInfo.abInfo.state == CibaAssetBundleInfo.State.Loading)
                {
                    CibaLog.Warning(
                        "CibaAssetBundleManager.LoadAssetBundleSync, some async is loading " + assetInfo.abInfo.name +
                        ":" + name);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Loads every bundle grouped under the path and passes each asset of type T to action, raising
    /// the count of assets whose name matches an index key.
    /// </summary>
    public void LoadAllAssetSync<T>(string path, System.Action<T> action, bool exclusionSubdirAsset)
        where T : UnityEngine.Object
    {
        path = path.ToLower();
        VirtualPathInfo vPathInfo = null;
        if (virPathInfos.TryGetValue(path, out vPathInfo))
        {
            for (var i = 0; i < vPathInfo.assetBundles.Count; i++)
            {
                var abInfo = vPathInfo.assetBundles[i];
                if (abInfo.state == CibaAssetBundleInfo.State.NoLoad)
                {
                    _LoadAssetBundleSync(abInfo);
                }
                else if (abInfo.state == CibaAssetBundleInfo.State.Loading)
                {
                    // Bundles still loading asynchronously are skipped, so their assets are not
                    // passed to action.
                    CibaLog.Warning("CibaAssetBundleManager.LoadAllAssetSync, some async is loading " + abInfo.name);
                    continue;
                }

                if (abInfo.assetBundle != null)
                {
                    var assets = abInfo.assetBundle.LoadAllAssets<T>();
                    for (var j = 0; j < assets.Length; j++)
                    {
                        // With exclusionSubdirAsset set, assets whose name contains "/" are
                        // skipped.
                        if (exclusionSubdirAsset && assets[j].name.Contains("/")) continue;

                        if (vPathInfo.assetIndexTable.TryGetValue(assets[j].name.ToLower(),
                                out var assetInfo))
                            assetInfo.refCount++;
                        action(assets[j]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only lowers the asset's count and never unloads a bundle; the path is lowercased but name is
    /// not, so name must already be lowercase to match a key.
    /// </summary>
    public void UnloadAssetSync(string path, string name)
    {
        path = path.ToLower();
        VirtualPathInfo vPathInfo = null;
        if (virPathInfos.TryGetValue(path, out vPathInfo))
        {
            if (vPathInfo.assetIndexTable.TryGetValue(name, out var assetInfo))
                assetInfo.refCount--;
        }
    }

    /// <summary>
    /// Picks the variant of a bundle listed earliest in m_Variants: with m_Variants {"hd","sd"},
    /// "ui.sd" maps to "ui.hd" because index 0 beats 1; with no match, or a name without variants,
    /// the input comes back unchanged.
    /// </summary>
    string RemapVariantName(string assetBundleName)
    {
        var allAssetBundlesWithVariant = manifest.GetAllAssetBundlesWithVariant();
        if (System.Array.IndexOf(allAssetBundlesWithVariant, assetBundleName) < 0)
            return assetBundleName;

        // Get base bundle path by stripping all the variants.
        var baseName = assetBundleName.Split('.');
        var bestFit = int.MaxValue;
        var bestFitIndex = -1;

        // Loop all the assetBundles with variant to find the best fit variant assetBundle.
        for (var i = 0; i < allAssetBundlesWithVariant.Length; i++)
        {
            // Fragment 0 is the base name and fragment 1 is the variant.
            var curSplit = allAssetBundlesWithVariant[i].Split('.');
            var curBaseName = curSplit[0];
            var curVariant = curSplit[1];

            if (curBaseName != baseName[0])
                continue;

            var found = System.Array.IndexOf(m_Variants, curVariant);

            if (found != -1 && found < bestFit)
            {
                bestFit = found;
                bestFitIndex = i;
            }
        }

        if (bestFitIndex != -1)
            return allAssetBundlesWithVariant[bestFitIndex];

        return assetBundleName;
    }

    /// <summary>
    /// Reloads, one after another, each .abb bundle whose name contains any of the given
    /// substrings; an empty array reloads nothing.
    /// </summary>
    public IEnumerator ReloadBasic(string[] nameTips)
    {
        var allAssetBundles = manifest.GetAllAssetBundles();
        for (var i = 0; i < allAssetBundles.Length; i++)
        {
            var ext = Path.GetExtension(allAssetBundles[i]);
            if (ext != ".abb")
                continue;

            var check = false;
            for (var j = 0; j < nameTips.Length; j++)
                if (allAssetBundles[i].Contains(nameTips[j]))
                {
                    check = true;
                    break;
                }

            if (!check)
                continue;
            yield return StartCoroutine(_ReloadAssetBundleAsync(bundleInfos[allAssetBundles[i]]));
        }
    }

    /// <summary>
    /// Only a Loaded bundle that holds an AssetBundle is reloaded; the others are left alone.
    /// </summary>
    private IEnumerator _ReloadAssetBundleAsync(CibaAssetBundleInfo bundleInfo)
    {
        if (bundleInfo.state != CibaAssetBundleInfo.State.Loaded)
            yield break;

        if (bundleInfo.assetBundle == null)
            yield break;

        // Unload(true) also destroys every object already loaded from the bundle.
        bundleInfo.assetBundle.Unload(true);

        bundleInfo.state = CibaAssetBundleInfo.State.Loading;
        var bundleLoadRequest = AssetBundle.LoadFromFileAsync(dataPath + "/" + bundleInfo.name);
        yield return bundleLoadRequest;

        if (bundleLoadRequest.assetBundle == null)
        {
            CibaLog.Error("CibaAssetBundleManager.ReoadAssetBundleAsync load fail: " + bundleInfo.name);
            bundleInfo.state = CibaAssetBundleInfo.State.NoLoad;
            yield break;
        }

        // Index entries refer to this same info object, so they reach the new bundle without being
        // rebuilt; refCount is kept as it was.
        bundleInfo.assetBundle = bundleLoadRequest.assetBundle;
        bundleInfo.state = CibaAssetBundleInfo.State.Loaded;
    }

    public void Clear()
    {
    }

    /// <summary>
    /// Drops only the manifest reference; the bundles listed in bundleInfos are not unloaded here.
    /// </summary>
    private void OnDestroy()
    {
        if (manifest != null)
        {
            manifest = null;
        }
    }
}
