/*
 * Loads assets, text and XML in the updatable-resource mode, and each call chooses its source
 * through inAsset. With inAsset true, requests go to the shared asset-bundle manager. With inAsset
 * false, they read loose files under CibaURConfig.updatableResourcePath, built from path, file and
 * an extension. Awake installs an asset-bundle loader before the shared setup runs, and
 * ClearMemory also clears the manager's cached bundles. A missing single file gives null or
 * default rather than an error, as in the Resources-only manager.
 */
using System.IO;
using System.Xml;
using System;
using UnityEngine;
using System.Collections.Generic;

public class CibaResourceManager_Updatable : CibaResourceManager {
    public CibaResourceManager_Updatable() : base () {
    }

    protected override void Awake() {
        // Created before base.Awake, so the loader already exists while the shared setup runs.
        abLoader = new CibaAssetBundleLoader();
        base.Awake();
    }

    public override T LoadAsset<T>(string path, string file) {
        return CibaAssetBundleManager.instance.LoadAssetSync<T>(path, file);
    }

    public override T[] LoadSubAssets<T>(string path, string file) {
        return CibaAssetBundleManager.instance.LoadSubAssetsSync<T>(path, file);
    }

    public override string LoadText(string path, string file, string postfix, bool inAsset = true) {
        if (inAsset) {
            var textAsset = CibaAssetBundleManager.instance.LoadAssetSync<TextAsset>(path, file);
            if (textAsset == null) {
                return null;
            }
            var result = textAsset.text;
            return result;
        } else {
            // With path "Data", file "cfg" and postfix "txt", this reads
            // <updatableResourcePath>/Data/cfg.txt.
            string localFilePath = CibaURConfig.updatableResourcePath + "/" + path + "/" + file + "." + postfix;
            if (!File.Exists(localFilePath)) {
                return null;
            }
            return File.ReadAllText(localFilePath);
        }
    }

    public override T LoadXmlData<T>(string path, string file, bool inAsset = true) {
        if (inAsset) {
            var textAsset = CibaAssetBundleManager.instance.LoadAssetSync<TextAsset>(path, file);
            if (textAsset == null) {
                return default(T);
            }
            var result = CibaXmlSerialize.Deserialize<T>(path + "/" + file, textAsset.bytes, false, false);
            return result;
        } else {
            // Loose XML files are expected to carry the .xml extension, so the caller passes only
            // path and file.
            string localFilePath = CibaURConfig.updatableResourcePath + "/" + path + "/" + file + ".xml";
            if (!File.Exists(localFilePath)) {
                return default(T);
            }
            return CibaXmlSerialize.Deserialize<T>(localFilePath, false, false);
        }
    }

    public override XmlDocument LoadXmlDoc(string path, string file, bool inAsset = true) {
        if (inAsset) {
            var textAsset = CibaAssetBundleManager.instance.LoadAssetSync<TextAsset>(path, file);
            if (textAsset == null) {
                return null;
            }
            var bytes = textAsset.bytes;
            return CibaXmlRead.ReadBytes(bytes, string.Empty, false);
        } else {
            string localFilePath = CibaURConfig.updatableResourcePath + "/" + path + "/" + file + ".xml";
            if (!File.Exists(localFilePath)) {
                return null;
            }
            return CibaXmlRead.ReadFile(localFilePath, string.Empty, false);
        }
    }

    public override void LoadAllXmlData<T>(string dirPath, Action<string, T> action, bool inAsset = true) {
        if (inAsset) {
            // The lambda is handed to the manager, which calls it with the text assets it loads
            // from dirPath; each result is deserialized under the name dirPath/assetName and
            // reported by asset name.
            CibaAssetBundleManager.instance.LoadAllAssetSync<TextAsset>(dirPath, (ta) => {
                var bytes = ta.bytes;
                var obj = CibaXmlSerialize.Deserialize<T>(dirPath + "/" + ta.name, bytes, false, false);
                action.Invoke(ta.name, obj);
            }, true);
        } else {
            var localDir = new DirectoryInfo(CibaURConfig.updatableResourcePath + "/" + dirPath);
            // Only the top level of the folder is scanned, not its subfolders, and GetFiles throws
            // if the folder does not exist.
            foreach (var fi in localDir.GetFiles()) {
                if (fi.Name.EndsWith(".xml")) {
                    // The callback key drops the extension, so "shop.xml" is reported as "shop";
                    // this branch passes CibaFile.encryption as the third deserializer option.
                    action.Invoke(Path.GetFileNameWithoutExtension(fi.Name), CibaXmlSerialize.Deserialize<T>(fi.FullName, false, CibaFile.encryption));
                }
            }
        }
    }

    public override Dictionary<string, XmlDocument> LoadAllXmlDoc(string dirPath, bool inAsset = true) {
        if (inAsset) {
            var dict = new Dictionary<string, XmlDocument>();
            // Documents that fail to parse are skipped, and a repeated asset name makes
            // Dictionary.Add throw.
            CibaAssetBundleManager.instance.LoadAllAssetSync<TextAsset>(dirPath, (ta) => {
                var xmlDocument = CibaXmlRead.ReadBytes(ta.bytes, string.Empty, false);
                if (xmlDocument != null) {
                    dict.Add(ta.name, xmlDocument);
                }
            }, true);
            return dict;
        } else {
            var localDirPath = CibaURConfig.updatableResourcePath + "/" + dirPath;
            var dict = new Dictionary<string, XmlDocument>();
            var localDir = new DirectoryInfo(localDirPath);
            foreach (var fi in localDir.GetFiles()) {
                if (!fi.Name.EndsWith(".xml")) {
                    continue;
                }
                var xmlDocument = CibaXmlRead.ReadFile(fi.FullName, string.Empty, false);
                if (xmlDocument != null) {
                    // Keys are file names with ".xml" removed, for example "shop.xml" becomes
                    // "shop".
                    dict.Add(fi.Name.Replace(".xml", string.Empty), xmlDocument);
                }
            }
            return dict;
        }
    }

    public override void ClearMemory() {
        GC.Collect();
        // Bundles are released from the manager before UnloadUnusedAssets runs, so assets held
        // only by those bundles can be unloaded in the same call.
        CibaAssetBundleManager.instance.Clear();
        Resources.UnloadUnusedAssets();
    }

    public override CibaAssetBundleInfo LoadAssetBundleManual(string assetBundleName) {
        // Manual bundle loading and unloading are passed straight to the shared manager.
        return CibaAssetBundleManager.instance.LoadAssetBundleManualSync(assetBundleName);
    }

    public override void UnloadAssetBundleManual(CibaAssetBundleInfo info) {
        CibaAssetBundleManager.instance.UnloadAssetBundleManual(info);
    }
}
