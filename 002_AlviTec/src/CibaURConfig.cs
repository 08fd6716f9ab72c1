/*
 * Holds static names and path settings for updatable resources. Each path property is rebuilt on
 * every read from the mutable fields below, so changing updatableResourceDirName changes all the
 * derived paths. For example, the index path is persistentDataPath + "/URData/index.list".
 */
using UnityEngine;

public class CibaURConfig {

    public static string updatableResourcePath {
        get {
            return Application.persistentDataPath + "/" + updatableResourceDirName;
        }
    }

    public static string updatableResourceIndexPath {
        get {
            return updatableResourcePath + "/" + updatableResourceIndexFileName;
        }
    }

    /// <summary>
    /// In the editor, Application.dataPath is the project's Assets folder, so this gives
    /// Assets/StreamingAssets/URData.
    /// </summary>
    public static string urBuildPath {
        get {
            return Application.dataPath + "/" + streamingAssetSourceDirName + "/" + updatableResourceDirName;
        }
    }

    public static string urStreamingAssetRuntimePath {
        get {
            return Application.streamingAssetsPath + "/" + updatableResourceDirName;
        }
    }

    public static string updatableResourceDirName = "URData";
    public static string updatableResourceIndexFileName = "index.list";
    public static string assetBundleAssetsListFilePostfix = ".assets";
    public static string assetBundleMD5FilePostfix = ".md5";
    public static string gzFilePostfix = ".za";
    public static string localFileMd5Key = "86D3FA36075E383F16C397B09794F1FD";

    public static string streamingAssetSourceDirName = "StreamingAssets";
    public static string bundleSourcePath = "Assets/Bundle";

    public static bool updateMode = true;

}
