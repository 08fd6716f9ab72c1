using System.Security.Cryptography;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System;

using Debug = UnityEngine.Debug;
using UnityEngine.Networking;
using UnityEngine;
using System.Collections;

/// <summary>
/// The shared instance is reached through the instance property, which builds one on a new
/// GameObject the first time; further updaters made by calling Create directly are not stored in
/// _instance.
/// </summary>
public class CibaURFileUpdater : MonoBehaviour {

    /// <summary>
    /// One stale entry queued by UpdateResource: abName is the path from the index, fileName is the
    /// path used on the server and on disk (abName plus gzFilePostfix when isGZ), and abHash is the
    /// index's hash field, which ProcessFile later writes into the sidecar.
    /// </summary>
    private struct UpdateFileInfo {
        public string fileName;
        public string abName;
        public bool isGZ;
        public string abHash;
    }

    /// <summary>
    /// Set only by the instance getter; Unity's overloaded == also treats a destroyed component as
    /// null, so a destroyed updater is replaced on the next access.
    /// </summary>
    private static CibaURFileUpdater _instance = null;

    /// <summary>
    /// Reset by InitAsync and set to true by every exit branch of the run, whether it succeeded or
    /// failed, so it must be read together with _error.
    /// </summary>
    protected bool _initialize = false;

    protected bool _error = false;

    public bool initialize {
        get {
            return _initialize;
        }
    }

    /// <summary>
    /// Re-reads the local index on every access, so the value reflects the stamp currently on disk;
    /// File.ReadAllLines throws if the index has not been created yet.
    /// </summary>
    public string urdataTime {
        get {
            _ReadLocalUrdataTime();
            return _localUrdataTime;
        }
    }

    /// <summary>
    /// Added in Awake on the same GameObject, so it already exists when UpdateResource first uses
    /// it.
    /// </summary>
    private ICibaHttpDownloader downloader;

    private void Awake() {
        downloader = gameObject.AddComponent<CibaUnityDownloader>();        
    }

    public static CibaURFileUpdater instance {
        get {
            if (_instance == null) {
                _instance = Create();
            }
            return _instance;
        }
    }

    /// <summary>
    /// With no argument, a new GameObject is created to host the component; otherwise the component
    /// is added to attachTo. In both cases Awake runs during AddComponent and adds the
    /// CibaUnityDownloader.
    /// </summary>
    public static CibaURFileUpdater Create(GameObject attachTo = null) {
        if (attachTo == null) {
            GameObject go = new GameObject("CibaURFileDownloader");
            return go.AddComponent<CibaURFileUpdater>();
        } else {
            return attachTo.AddComponent<CibaURFileUpdater>();
        }
    }

    /// <summary>
    /// Returns at once; the caller polls or yields on the returned wait object while _InitAsync
    /// runs as a coroutine on this component, so the component has to stay enabled until the run
    /// finishes.
    /// </summary>
    public CibaURFileUpdateWait InitAsync() {
        _initialize = false;
        var wait = new CibaURFileUpdateWait();
        StartCoroutine(_InitAsync(wait));
        return wait;
    }

    protected string _localUrdataTime;

    /// <summary>
    /// The stamp is the first line without its '!!' prefix: '!!1002' gives '1002'. A first line
    /// without the prefix, or an empty file, gives '0', which callers treat as "no stamp". The
    /// stamp stays a string and is parsed as a long only when compared.
    /// </summary>
    private void _ReadLocalUrdataTime() {
        string[] lines = File.ReadAllLines(CibaURConfig.updatableResourceIndexPath);
        if (lines.Length > 0 && lines[0].StartsWith("!!")) {
            _localUrdataTime = lines[0].Substring(2);
        } else {            
            _localUrdataTime = "0";
        }
    }

    protected string _appStreamingAssetTime;

    /// <summary>
    /// Uses the same stamp parsing as _ReadLocalUrdataTime, applied to the index shipped in
    /// StreamingAssets. On Android that folder lies inside the app package and is read through WWW;
    /// on other platforms it is an ordinary directory read with File.
    /// </summary>
    private IEnumerator _ReadAppStreamingAssetTime() {
        string resPath = CibaURConfig.urStreamingAssetRuntimePath;
        string resIndexFileName = resPath + "/" + CibaURConfig.updatableResourceIndexFileName;
        if (Application.platform == RuntimePlatform.Android) {
            WWW www = new WWW(resIndexFileName);
            yield return www;
            if (www.isDone) {
                string[] lines = www.text.Split('\n');
                if (lines.Length > 0 && lines[0].StartsWith("!!")) {
                    _appStreamingAssetTime = lines[0].Substring(2);
                } else {
                    _appStreamingAssetTime = "0";
                    yield break;
                }
            }
        } else {
            string[] lines = File.ReadAllLines(resIndexFileName);
            if (lines.Length > 0 && lines[0].StartsWith("!!")) {
                _appStreamingAssetTime = lines[0].Substring(2);
            } else {
                _appStreamingAssetTime = "0";
                yield break;
            }
        }
    }

    protected string _serverDataTime;

    private IEnumerator _InitAsync(CibaURFileUpdateWait wait) {
        bool needExtract = false;
        // Both the folder and its index must be present; if either is missing, nothing usable has
        // been extracted yet.
        bool isExists = Directory.Exists(CibaURConfig.updatableResourcePath) &&
            File.Exists(CibaURConfig.updatableResourceIndexPath);
        if (!isExists) {
            needExtract = true;
            wait.messageImp = "No URData in persistentDataPath. need extract.";
        } else {
            wait.messageImp = "check URData time, start...";            
            _ReadLocalUrdataTime();
            if (_localUrdataTime != "0") {                
                wait.messageImp = "check URData time, _localUrdataTime=" + _localUrdataTime;
            } else {
                wait.messageImp = "check URData time, not !!time in index file, need extract.";
                needExtract = true;
            }
            // Waits for the shipped stamp before comparing, because on Android it arrives through
            // an asynchronous WWW request.
            yield return StartCoroutine(_ReadAppStreamingAssetTime());
            if (_appStreamingAssetTime != "0") {
                wait.messageImp = "check URData time, _appStreamingAssetTime=" + _appStreamingAssetTime;
            } else {
                // Without a valid stamp in the shipped index, the run ends as a success, without
                // extracting and without contacting the server, even when needExtract was already
                // set.
                wait.messageImp = "check URData time fail. index file in StreamingAsset is invalid";
                _initialize = true;
                _error = false;
                wait.isDoneImp = true;
                wait.isErrorImp = false;
                yield break;
            }
            try {
                // Example: a shipped stamp of 1002 against a local 1001 extracts again, while
                // equal stamps fall through to the server update.
                if (long.Parse(_appStreamingAssetTime) > long.Parse(_localUrdataTime)) {
                    wait.messageImp = "check URData time,_appStreamingAssetTime > _localUrdataTime, need extract.";
                    needExtract = true;
                }
            } catch (Exception ex) {
                wait.messageImp = "check URData time, compare error, need extract:" + ex.Message;
                needExtract = true;
            }
        }
        // The chosen coroutine is started but not awaited; this one ends here, and the started
        // coroutine reports completion through wait.
        if (needExtract) {
            StartCoroutine(ExtractResource(wait));
        } else {
            StartCoroutine(UpdateResource(wait));
        }
    }

    /// <summary>
    /// Rebuilds the persistent folder from StreamingAssets: it copies the index, then copies each
    /// listed entry and runs ProcessFile on it, and finally chains into UpdateResource so the
    /// server can still supply newer files.
    /// </summary>
    private IEnumerator ExtractResource(CibaURFileUpdateWait wait) {
        wait.state = CibaURFileUpdateWait.State.Extract;
        // dataPath
        string dataPath = CibaURConfig.updatableResourcePath;
        string resPath = CibaURConfig.urStreamingAssetRuntimePath;
        // 检查目录
        if (Directory.Exists(dataPath)) {
            Directory.Delete(dataPath, true);
        }
        Directory.CreateDirectory(dataPath);
        // 提取索引文件
        string infile = resPath + "/" + CibaURConfig.updatableResourceIndexFileName;
        string outfile = dataPath + "/" + CibaURConfig.updatableResourceIndexFileName;
        if (File.Exists(outfile)) {
            File.Delete(outfile);
        }
        wait.messageImp = "Extract " + CibaURConfig.updatableResourceIndexFileName;
        if (Application.platform == RuntimePlatform.Android) {
            WWW www = new WWW(infile);
            yield return www;
            if (www.isDone) {
                File.WriteAllBytes(outfile, www.bytes);
            }
        } else {
            File.Copy(infile, outfile, true);
        }
        yield return null;
        string[] lines = File.ReadAllLines(outfile);
        // total leaves out one line for the stamp; every other line, including blank ones,
        // advances current.
        wait.total = lines.Length - 1;
        wait.current = 0;
        foreach (var l in lines) {
            var line = l.Trim();
            if (line.StartsWith("!!")) {
                continue;
            }
            wait.current++;
            if (string.IsNullOrEmpty(line)) {
                continue;
            }
            // fileName|md5|size  //filename 含拓展名
            var fileInfoFields = line.Split('|');
            string abName = fileInfoFields[0].Trim();
            // An entry whose path would resolve outside dataPath, such as '../x', is skipped with
            // a message and never copied.
            if (!IsInsideDir(dataPath, abName)) {
                wait.messageImp = "Skip " + abName;
                continue;
            }
            string fileName = abName;
            var ext = Path.GetExtension(abName);
            // Asset-bundle entries are shipped compressed under their name plus gzFilePostfix, so
            // the copy uses that name and ProcessFile later unpacks the file back to abName.
            var isGZ = CibaAssetBundleExt.IsAssetBundleExtension(ext);
            if (isGZ) {
                fileName = fileName + CibaURConfig.gzFilePostfix;
            }
            infile = resPath + "/" + fileName;
            outfile = dataPath + "/" + fileName;
            wait.messageImp = "Extract " + fileName;
            var dir = Path.GetDirectoryName(outfile);
            if (!Directory.Exists(dir)) {
                Directory.CreateDirectory(dir);
            }
            if (Application.platform == RuntimePlatform.Android) {
                WWW www = new WWW(infile);
                yield return www;
                // On Android, one failed read ends the whole extraction: the wait is flagged as an
                // error and its done flag stays false.
                if (!string.IsNullOrEmpty(www.error)) {
                    wait.messageImp = "ExtractResource fail: cannot copy " + infile + ":" + www.error;
                    _initialize = true;
                    _error = true;
                    wait.isDoneImp = false;
                    wait.isErrorImp = true;
                    yield break;
                }
                if (www.isDone) {
                    File.WriteAllBytes(outfile, www.bytes);
                }
            } else {
                try {
                    // The target is deleted before copying; any IO failure ends the extraction the
                    // same way as the Android error branch.
                    if (File.Exists(outfile)) File.Delete(outfile);
                    File.Copy(infile, outfile, true);
                } catch (Exception ex) {
                    wait.messageImp = "ExtractResource fail: cannot copy " + infile + ":" + ex.Message;
                    _initialize = true;
                    _error = true;
                    wait.isDoneImp = false;
                    wait.isErrorImp = true;
                    yield break;
                }
            }
            yield return null;

            // fileInfoFields[1] is the entry's hash; a line with no '|' throws
            // IndexOutOfRangeException here, which stops the coroutine.
            yield return StartCoroutine(ProcessFile(abName, outfile, isGZ, fileInfoFields[1].Trim(), wait));
        }
        wait.messageImp = "Extract Complete";
        // A short pause in real time, unaffected by Time.timeScale, lets the completion message
        // show before the server comparison starts.
        yield return new WaitForSecondsRealtime(0.1f);
        StartCoroutine(UpdateResource(wait));
    }

    /// <summary>
    /// Finishes one file that was copied or downloaded. For a compressed file it strips the last
    /// extension to get the target (with a postfix such as '.gz', 'dir/name.ext.gz' becomes
    /// 'dir/name.ext'), unpacks into it and deletes the archive. It then writes the sidecar at file
    /// path plus assetBundleMD5FilePostfix, holding 'abHash|encrypted MD5', which UpdateResource
    /// reads to judge staleness.
    /// </summary>
    private IEnumerator ProcessFile(string abName, string filePath, bool isGZ, string abHash, CibaURFileUpdateWait wait) {
        if (isGZ) {
            wait.messageImp = "Decompress " + abName;
            var gzFile = filePath;
            filePath = filePath.Remove(filePath.LastIndexOf('.'));
            GZipTool.Decompress(gzFile, filePath, 4096, 6);
            yield return null;
            File.Delete(gzFile);
            wait.messageImp = "Save MD5 " + abName;
            // The MD5 is taken from the unpacked file, which is the file UpdateResource hashes
            // again at abName on later runs.
            string localFileMd5 = CibaSecurity.MD5File(filePath, false);
            var key = CibaSecurity.HexStringToBytes(CibaURConfig.localFileMd5Key);
            // UpdateResource re-encrypts a fresh MD5 with the same key and compares the
            // ciphertexts, so Encrypt has to give the same output for the same input for files to
            // count as current.
            var md5enc = CibaSecurity.Encrypt(key, localFileMd5);
            var md5FilePath = filePath + CibaURConfig.assetBundleMD5FilePostfix;
            if (File.Exists(md5FilePath)) File.Delete(md5FilePath);
            File.WriteAllText(md5FilePath, abHash + "|" + md5enc);
        } else {
            wait.messageImp = "Save MD5 " + abName;
            string localFileMd5 = CibaSecurity.MD5File(filePath, false);
            var key = CibaSecurity.HexStringToBytes(CibaURConfig.localFileMd5Key);
            var md5enc = CibaSecurity.Encrypt(key, localFileMd5);
            var md5FilePath = filePath + CibaURConfig.assetBundleMD5FilePostfix;
            if (File.Exists(md5FilePath)) File.Delete(md5FilePath);
            File.WriteAllText(md5FilePath, abHash + "|" + md5enc);
        }
        // For asset-bundle extensions, the bundle is loaded once so that its asset names can be
        // listed without loading it again later.
        var ext = Path.GetExtension(abName);
        if (CibaAssetBundleExt.IsAssetBundleExtension(ext)) {
            yield return null;
            wait.messageImp = "Load Bundle " + abName;
            // LoadFromFile returns null for a file that is not a valid bundle, and
            // GetAllAssetNames then throws.
            AssetBundle bundle = AssetBundle.LoadFromFile(filePath);
            string[] assetNames = bundle.GetAllAssetNames();
            var assetsFilePath = filePath + CibaURConfig.assetBundleAssetsListFilePostfix;
            yield return null;
            // FileMode.CreateNew throws IOException if the list already exists, so callers remove
            // stale lists first: ExtractResource by wiping the folder, UpdateResource by deleting
            // the list before queuing the download.
            using (var file = new FileStream(assetsFilePath, FileMode.CreateNew)) {
                using (StreamWriter sw = new StreamWriter(file)) {
                    for (int i = 0; i < assetNames.Length; ++i) {
                        sw.WriteLine(assetNames[i]);
                    }
                    sw.Close();
                }
                file.Close();
            }
            // Unload(true) releases the bundle and anything loaded from it; only names were read
            // here, and the bundle can be loaded again later.
            bundle.Unload(true);
        }
    }
    
    /// <summary>
    /// Compares the persistent folder against the server index and brings it up to date in stages
    /// (Compare, Download, Collate, then removal of files no longer listed); when updateMode is
    /// off, it finishes at once as a success.
    /// </summary>
    private IEnumerator UpdateResource(CibaURFileUpdateWait wait) {
        wait.state = CibaURFileUpdateWait.State.Compare;
        wait.current = wait.total = 0;
        if (!CibaURConfig.updateMode) {
            _initialize = true;
            _error = false;
            wait.isDoneImp = true;
            wait.isErrorImp = false;
            yield break;
        }
        string dataPath = CibaURConfig.updatableResourcePath; // 数据目录
        string url = CibaServerINI.instance.Get("URDownload.URL", string.Empty);// 资源服务器地址
        // A timestamp to the second, appended as a query to every request of this run so that
        // caches along the way do not return older copies; all files of one run share it.
        var random = DateTime.Now.ToString("yyyyMMddHHmmss");
        string listUrl = url + CibaURConfig.updatableResourceIndexFileName + "?v=" + random;       
        UnityWebRequest webRequest = UnityWebRequest.Get(listUrl);
        webRequest.certificateHandler = URCertificateHandler.instance;
        yield return webRequest.SendWebRequest();
        // Any HTTP or network failure on the index ends the run with an error and leaves the local
        // files untouched, since nothing has been written yet.
        if (webRequest.isHttpError || webRequest.isNetworkError) {
            wait.messageImp = "Download file index fail : url=" + listUrl + " :: error=" + webRequest.error;
            CibaLog.Error("Download file index fail: url=" + listUrl + " :: error=" + webRequest.error, null);
            wait.isErrorImp = true;
            wait.isDoneImp = true;
            _error = true;
            _initialize = true;
            yield break;
        }
        if (!Directory.Exists(dataPath)) {
            Directory.CreateDirectory(dataPath);
        }
        string textData = webRequest.downloadHandler.text;
        string[] files = textData.Split('\n');
        if (files.Length > 0 && files[0].StartsWith("!!")) {
            _serverDataTime = files[0].Substring(2);
        } else {
            _serverDataTime = "0";
        }
        // A server index without a stamp is treated as a failure, unlike the shipped index in
        // _InitAsync.
        if (_serverDataTime == "0" ) {
            _initialize = true;
            _error = true;
            wait.isErrorImp = true;
            wait.isDoneImp = true;
            wait.messageImp = "update-resource check time, not !!time in server's index file";
            yield break;
        }
        _ReadLocalUrdataTime();
        try {
            // Only a strictly newer local stamp skips the update. Local 1002 against server 1001
            // stops here; local 1001 against server 1001 still compares every file.
            if (long.Parse(_localUrdataTime) > long.Parse(_serverDataTime)) {
                wait.messageImp = "update-resource check time, local > server, no need update.";
                _initialize = true;
                _error = false;
                wait.isDoneImp = true;
                wait.isErrorImp = false;
                yield break;
            }
        } catch (Exception ex) {
            // A stamp that fails to parse does not stop the run; every entry is compared as usual.
            wait.messageImp = "update-resource check time, time compare error and continue:" + ex.Message;
        }
        if (!File.Exists(CibaURConfig.updatableResourceIndexPath)) {
            File.Delete(CibaURConfig.updatableResourceIndexPath);
        }
        // The server index replaces the local one before any file is fetched, so on the next run
        // the local stamp is the server's.
        File.WriteAllBytes(CibaURConfig.updatableResourceIndexPath, webRequest.downloadHandler.data);
        // total counts every line of the server text, including the stamp and blank lines, so
        // current reaches total when the loop ends.
        wait.total = files.Length;
        wait.current = 0;
        wait.totalSize = 0;
        wait.currentSize = 0;
        List<UpdateFileInfo> filesUpdate = new List<UpdateFileInfo>();
        long totalSizeUpdate = 0;
        var key = CibaSecurity.HexStringToBytes(CibaURConfig.localFileMd5Key);
        for (int i = 0; i < files.Length; ++i) {
            // Yields once per line, spreading the MD5 work of a long index over frames.
            yield return null;
            wait.current++;
            if (string.IsNullOrEmpty(files[i])) {
                continue;
            }
            if (files[i].StartsWith("!!")) {
                continue;
            }
            //  fileName|md5|size  //filename 含后缀
            string[] fileInfoFields = files[i].Trim().Split('|');
            string abName = fileInfoFields[0].Trim();
            if (!IsInsideDir(dataPath, abName)) {
                wait.messageImp = "Skip " + abName;
                continue;
            }
            string fileName = abName;
            wait.messageImp = "Compare " + abName;
            var ext = Path.GetExtension(abName);
            bool gz = false;            
            if (CibaAssetBundleExt.IsAssetBundleExtension(ext)) {
                fileName = abName + CibaURConfig.gzFilePostfix;
                gz = true;
            }
            string localFilePath = dataPath + "/" + abName;
            string localMd5FilePath = localFilePath + CibaURConfig.assetBundleMD5FilePostfix;
            // An empty string marks non-bundle files, which have no asset list to check.
            var localAssetListFilePath = CibaAssetBundleExt.IsAssetBundleExtension(ext) ? localFilePath + CibaURConfig.assetBundleAssetsListFilePostfix : string.Empty;
            string path = Path.GetDirectoryName(localFilePath);
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
            bool needUpdate = false;
            // An entry is stale when its file, its sidecar or (for bundles) its asset list is
            // missing, when the sidecar has fewer than two fields, when the server hash differs
            // from the stored one, or when the file's current MD5, encrypted, differs from the
            // stored value, which catches a local file that was changed or cut short.
            if (!File.Exists(localFilePath)) {
                needUpdate = true;
            } else if (!File.Exists(localMd5FilePath)) {
                needUpdate = true;
            } else if (localAssetListFilePath != string.Empty && !File.Exists(localAssetListFilePath)) {
                needUpdate = true;
            } else {
                string localMd5Info = File.ReadAllText(localMd5FilePath);
                string[] localMd5Fields = localMd5Info.Split('|');
                if (localMd5Fields.Length <=1 ) {
                    needUpdate = true;
                } else {
                    string localMd5 = CibaSecurity.MD5File(localFilePath, false);
                    var localMd5Enc = CibaSecurity.Encrypt(key, localMd5);
                    string abMd5InLocal = localMd5Fields[0];
                    string localMd5InLocalMd5 = localMd5Fields[1];
                    string abMd5InRemote = fileInfoFields[1].Trim();
                    if (!abMd5InRemote.Equals(abMd5InLocal)) {
                        needUpdate = true;
                    }else if (!localMd5InLocalMd5.Equals(localMd5Enc)) {
                        needUpdate = true;
                    }
                }
            }
            // Stale files and their sidecars are deleted before downloading, so an interrupted run
            // leaves them missing and the next run queues them again; removing the asset list also
            // lets ProcessFile recreate it with CreateNew.
            if (needUpdate) {                
                if (File.Exists(localFilePath)) {
                    File.Delete(localFilePath);
                }
                if (File.Exists(localMd5FilePath)) {
                    File.Delete(localMd5FilePath);
                }
                if (localAssetListFilePath != string.Empty && File.Exists(localAssetListFilePath)) {
                    File.Delete(localAssetListFilePath);
                }
                filesUpdate.Add(new UpdateFileInfo() {
                    abName = abName,
                    fileName = fileName,
                    isGZ = gz,
                    abHash = fileInfoFields[1]
                });
                // The size field only feeds the progress total; a missing or non-numeric third
                // field throws here.
                totalSizeUpdate += long.Parse(fileInfoFields[2].Trim());
            }
        }
        wait.messageImp = "Compare Complete";
        // When nothing is stale, the run ends here and the cleanup stage does not run.
        if (filesUpdate.Count == 0) {
            _initialize = true;
            _error = false;
            wait.isErrorImp = false;
            wait.isDoneImp = true;
            yield break;
        } else { // 更新            
            yield return null;
            wait.state = CibaURFileUpdateWait.State.Download;
            // 下载
            wait.total = 0;
            wait.current = 0;
            wait.currentSize = 0;
            wait.totalSize = totalSizeUpdate;
            // Concurrency comes from the server config key URDownload.Concurrency, default 1; Init
            // also drops any tasks left from before.
            downloader.Init(CibaServerINI.instance.GetInt("URDownload.Concurrency", 1));
            for(int i = 0;  i < filesUpdate.Count; ++i) {
                // The URL and the local target both use fileName, so a bundle arrives as its
                // compressed file next to the path that abName will be unpacked to.
                string fileUrl = url + filesUpdate[i].fileName + "?v=" + random;
                string localFilePath = dataPath + "/" + filesUpdate[i].fileName;
                downloader.AddTask(fileUrl, localFilePath);
            }
            // Polls once per frame while the downloader advances in its own Update; currentSize is
            // measured against totalSize, the sum of the index's size fields.
            while (!downloader.IsError() && !downloader.IsDone()) {
                wait.currentSize = downloader.DownloadedSize();
                yield return null;
            }
            if (downloader.IsError()) {
                wait.messageImp = "Download Fail: " + downloader.GetError();
                CibaLog.Error("Download Fail: " + downloader.GetError(), null);
                _initialize = true;
                _error = true;
                wait.isErrorImp = true;
                wait.isDoneImp = true;
                downloader.Free();
                yield break;
            } else {
                downloader.Free();
                wait.messageImp = "Download Complete";
                yield return new WaitForSecondsRealtime(0.05f);
            }
            // 解压文件
            wait.state = CibaURFileUpdateWait.State.Collate;
            // The two extra steps are building the in-use table and scanning the folder, so
            // current reaches total after both.
            wait.total = filesUpdate.Count + 2;
            wait.current = 0;
            wait.currentSize = 0;
            wait.totalSize = 0;
            for (int i = 0; i < filesUpdate.Count; ++i) {
                wait.current++;
                string localFilePath = dataPath + "/" + filesUpdate[i].fileName;
                // Unpacks and records each downloaded file in turn; a compressed file is passed
                // under its gz name, and ProcessFile derives the final path.
                yield return StartCoroutine(ProcessFile(filesUpdate[i].abName, localFilePath, filesUpdate[i].isGZ, filesUpdate[i].abHash, wait));
                yield return null;
            }
        }

        // 清理暂存目录      
        wait.messageImp = "Clear unused files";
        yield return null;
        // Holds every path named in the server index plus the index file itself; anything else
        // under dataPath is collected for deletion. The stamp line also lands here but matches no
        // file.
        HashSet<string> fileTableInUse = new HashSet<string>();
        fileTableInUse.Add(CibaURConfig.updatableResourceIndexFileName);
        for (int i = 0; i < files.Length; ++i) {
            if (string.IsNullOrEmpty(files[i])) {
                continue;
            }
            string[] fileInfoFields = files[i].Split('|');
            string abName = fileInfoFields[0].Trim();
            fileTableInUse.Add(abName);
        }
        wait.current++;
        yield return null;
        List<string> fileDelete = new List<string>();
        // RecursiveClear only collects paths; the deletions follow, one file per frame.
        RecursiveClear(dataPath, dataPath, fileTableInUse, ref fileDelete);
        wait.current++;
        yield return null;
        wait.messageImp = "Delete unused files";
        for (int i = 0; i < fileDelete.Count; ++i) {
            File.Delete(fileDelete[i]);
            yield return null;
        }
        _initialize = true;
        _error = false;
        wait.isDoneImp = true;
        wait.isErrorImp = false;
    }

    /// <summary>
    /// Resolves both paths to full form and requires the entry to start with the root plus a
    /// separator. With baseDir '/d/ur', the entry 'a/b' gives '/d/ur/a/b' (true), while '../x'
    /// gives '/d/x' (false). The added separator also stops '/d/ur2/x' from passing as inside
    /// '/d/ur'.
    /// </summary>
    private static bool IsInsideDir(string baseDir, string relativePath) {
        string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(Path.Combine(baseDir, relativePath));
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// Walks every file under path and collects the full path of each whose path relative to
    /// rootPath, with '\\' turned into '/', is not in fileTable. A sidecar or asset list is kept
    /// when its owner is listed, because its last extension is stripped before the lookup; a
    /// leftover compressed file matches no entry and is collected. rootPath must use '/' separators
    /// for the prefix to be removed.
    /// </summary>
    private void RecursiveClear(string rootPath, string path, HashSet<string> fileTable, ref List<string> fileDelete) {
        var files = Directory.GetFiles(path);
        var dirs = Directory.GetDirectories(path);
        foreach(var filePath in files) {
            var file = filePath.Replace("\\", "/").Replace(rootPath + "/", string.Empty);
            if (file.EndsWith(CibaURConfig.assetBundleMD5FilePostfix) || file.EndsWith(CibaURConfig.assetBundleAssetsListFilePostfix)) {
                file = file.Remove(file.LastIndexOf('.'));
            }
            if (!fileTable.Contains(file)) {                
                fileDelete.Add(filePath);
            }
        }
        foreach(var dir in dirs) {
            RecursiveClear(rootPath, dir, fileTable, ref fileDelete);
        }
    }

    private IEnumerator DownloadFiles_Unity(List<string> filesUpdate, List<string[]> fifUpdate, string url, string random, string dataPath,CibaURFileUpdateWait wait) {
        long downloadedSize = 0;
        for (int i = 0; i < filesUpdate.Count; ++i) {
            string fileUrl = url + filesUpdate[i] + "?v=" + random;
            string localFilePath = dataPath + "/" + filesUpdate[i];
            UnityWebRequest webRequest = UnityWebRequestAssetBundle.GetAssetBundle(fileUrl);
            webRequest.SendWebRequest();
            while (!webRequest.isDone) {
                wait.currentSize = downloadedSize + (long)(webRequest.downloadedBytes);
                yield return null;
            }
            if (webRequest.isHttpError || webRequest.isNetworkError) {
                wait.messageImp = "Download Fail " + fileUrl;
                _initialize = true;
                _error = true;
                wait.isErrorImp = true;
                wait.isDoneImp = true;
                yield break;
            } else {
                File.WriteAllBytes(localFilePath, webRequest.downloadHandler.data);
                downloadedSize += long.Parse(fifUpdate[i][2]);
            }
        }
    }
}
