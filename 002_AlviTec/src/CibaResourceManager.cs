/*
 * Abstract entry point for loading assets, text and XML, with one subclass that reads built-in
 * Resources and one that reads updatable content. The static instance falls back to the Resources
 * subclass when nothing has registered yet. Create_Updatable attaches the other subclass, and its
 * Awake registers it, so it must be created before the instance is first read. Subclasses that
 * override Awake must call the base version or they are never registered.
 */
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using System.Xml;

public abstract class CibaResourceManager : MonoBehaviour
{
    private static CibaResourceManager _instance = null;

    public static CibaResourceManager instance
    {
        get
        {
            if (_instance == null) _instance = Create_Resources();
            return _instance;
        }
    }

    /// <summary>
    /// Registers this component as the shared instance, replacing any earlier one.
    /// </summary>
    protected virtual void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Adds the Resources-backed subclass to a new GameObject, or to attachTo when one is given.
    /// </summary>
    public static CibaResourceManager Create_Resources(GameObject attachTo = null)
    {
        if (attachTo == null)
        {
            var obj = new GameObject("CibaResourceManager");
            return obj.AddComponent<CibaResourceManager_Resources>();
        }

        return attachTo.AddComponent<CibaResourceManager_Resources>();
    }

    public static CibaResourceManager Create_Updatable(GameObject attachTo = null)
    {
        if (attachTo == null)
        {
            var obj = new GameObject("CibaResourceManager");
            return obj.AddComponent<CibaResourceManager_Updatable>();
        }

        return attachTo.AddComponent<CibaResourceManager_Updatable>();
    }

    /// <summary>
    /// Public and set from outside; this class never assigns it.
    /// </summary>
    public ICibaAssetBundleLoader abLoader;

    /// <summary>
    /// Every loader takes a folder-like path and a file name, and the subclass decides how to
    /// combine them.
    /// </summary>
    public abstract T LoadAsset<T>(string path, string file) where T : UnityEngine.Object;


    public abstract T[] LoadSubAssets<T>(string path, string file) where T : UnityEngine.Object;


    public abstract string LoadText(string path, string file, string postfix = "", bool inAsset = true);

    public abstract T LoadXmlData<T>(string path, string file, bool inAsset = true) where T : new();

    public abstract XmlDocument LoadXmlDoc(string path, string file, bool inAsset = true);

    public abstract void LoadAllXmlData<T>(string dirPath, System.Action<string, T> action, bool inAsset = true)
        where T : new();

    public abstract Dictionary<string, XmlDocument> LoadAllXmlDoc(string dirPath, bool inAsset = true);

    public abstract CibaAssetBundleInfo LoadAssetBundleManual(string assetBundleName);
    public abstract void UnloadAssetBundleManual(CibaAssetBundleInfo info);

    public abstract void ClearMemory();
}
