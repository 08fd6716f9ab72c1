using System.IO;
using System.Xml;
using System;
using UnityEngine;
using System.Collections.Generic;

public class AlralioResourceManager_Updatable : AlralioResourceManager {
    public AlralioResourceManager_Updatable() : base () {
    }

    protected override void Awake() {
        abLoader = new AlralioAssetBundleLoader();
        base.Awake();
    }

    public override T LoadAsset<T>(string path, string file) {
        return AlralioAssetBundleManager.instance.LoadAssetSync<T>(path, file);
    }

    public override T[] LoadSubAssets<T>(string path, string file) {
        return AlralioAssetBundleManager.instance.LoadSubAssetsSync<T>(path, file);
    }

    public override string LoadText(string path, string file, string postfix, bool inAsset = true) {
        if (inAsset) {
            var textAsset = AlralioAssetBundleManager.instance.LoadAssetSync<TextAsset>(path, file);
            if (textAsset == null) {
                return null;
            }
            var result = textAsset.text;
            return result;
        } else {
            string localFilePath = AlralioURConfig.updatableResourcePath + "/" + path + "/" + file + "." + postfix;
            if (!File.Exists(localFilePath)) {
                return null;
            }
            return File.ReadAllText(localFilePath);
        }
    }

    public override T LoadXmlData<T>(string path, string file, bool inAsset = true) {
        if (inAsset) {
            var textAsset = AlralioAssetBundleManager.instance.LoadAssetSync<TextAsset>(path, file);
            if (textAsset == null) {
                return default(T);
            }
            var result = AlralioXmlSerialize.Deserialize<T>(path + "/" + file, textAsset.bytes, false, false);
            return result;
        } else {
            string localFilePath = AlralioURConfig.updatableResourcePath + "/" + path + "/" + file + ".xml";
            if (!File.Exists(localFilePath)) {
                return default(T);
            }
            return AlralioXmlSerialize.Deserialize<T>(localFilePath, false, false);
        }
    }

    public override XmlDocument LoadXmlDoc(string path, string file, bool inAsset = true) {
        if (inAsset) {
            var textAsset = AlralioAssetBundleManager.instance.LoadAssetSync<TextAsset>(path, file);
            if (textAsset == null) {
                return null;
            }
            var bytes = textAsset.bytes;
            return AlralioXmlRead.ReadBytes(bytes, string.Empty, false);
        } else {
            string localFilePath = AlralioURConfig.updatableResourcePath + "/" + path + "/" + file + ".xml";
            if (!File.Exists(localFilePath)) {
                return null;
            }
            return AlralioXmlRead.ReadFile(localFilePath, string.Empty, false);
        }
    }

    public override void LoadAllXmlData<T>(string dirPath, Action<string, T> action, bool inAsset = true) {
        if (inAsset) {
            AlralioAssetBundleManager.instance.LoadAllAssetSync<TextAsset>(dirPath, (ta) => {
                var bytes = ta.bytes;
                var obj = AlralioXmlSerialize.Deserialize<T>(dirPath + "/" + ta.name, bytes, false, false);
                action.Invoke(ta.name, obj);
            }, true);
        } else {
            var localDir = new DirectoryInfo(AlralioURConfig.updatableResourcePath + "/" + dirPath);
            foreach (var fi in localDir.GetFiles()) {
                if (fi.Name.EndsWith(".xml")) {
                    action.Invoke(Path.GetFileNameWithoutExtension(fi.Name), AlralioXmlSerialize.Deserialize<T>(fi.FullName, false, AlralioFile.encryption));
                }
            }
        }
    }

    public override Dictionary<string, XmlDocument> LoadAllXmlDoc(string dirPath, bool inAsset = true) {
        if (inAsset) {
            var dict = new Dictionary<string, XmlDocument>();
            AlralioAssetBundleManager.instance.LoadAllAssetSync<TextAsset>(dirPath, (ta) => {
                var xmlDocument = AlralioXmlRead.ReadBytes(ta.bytes, string.Empty, false);
                if (xmlDocument != null) {
                    dict.Add(ta.name, xmlDocument);
                }
            }, true);
            return dict;
        } else {
            var localDirPath = AlralioURConfig.updatableResourcePath + "/" + dirPath;
            var dict = new Dictionary<string, XmlDocument>();
            var localDir = new DirectoryInfo(localDirPath);
            foreach (var fi in localDir.GetFiles()) {
                if (!fi.Name.EndsWith(".xml")) {
                    continue;
                }
                var xmlDocument = AlralioXmlRead.ReadFile(fi.FullName, string.Empty, false);
                if (xmlDocument != null) {
                    dict.Add(fi.Name.Replace(".xml", string.Empty), xmlDocument);
                }
            }
            return dict;
        }
    }

    public override void ClearMemory() {
        GC.Collect();
        AlralioAssetBundleManager.instance.Clear();
        Resources.UnloadUnusedAssets();
    }

    public override AlralioAssetBundleInfo LoadAssetBundleManual(string assetBundleName) {
        return AlralioAssetBundleManager.instance.LoadAssetBundleManualSync(assetBundleName);
    }

    public override void UnloadAssetBundleManual(AlralioAssetBundleInfo info) {
        AlralioAssetBundleManager.instance.UnloadAssetBundleManual(info);
    }
}
