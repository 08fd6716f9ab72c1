/*
 * Describes asset bundles: the file extensions that mark one, a per-bundle record of kind, load
 * state, reference count and unload timer, and an index entry tying an asset's full name to its
 * bundle. A wait object reports start-up progress as bundles are counted through.
 */
using System;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public class CibaAssetBundleExt
{
    public const string basic = ".abb";
    public const string extend = ".abe";
    public const string manual = ".abm";

    public static bool IsAssetBundleExtension(string ext)
    {
        // Comparison is exact and case-sensitive and needs the leading dot, so "abb" or ".ABB"
        // return false.
        if (ext == basic || ext == extend || ext == manual)
        {
            return true;
        }

        return false;
    }
}

public class CibaAssetBundleInfo
{
    public enum Type
    {
        Basic,
        Extend,
        Manual,
    }

    public enum State
    {
        NoLoad,
        Loading,
        Loaded,
    }

    public Type type;
    public State state;
    public AssetBundle assetBundle;
    public string name;
    public int refCount;
    public float unloadTimer;
}

public class CibaAssetIndex
{
    public CibaAssetBundleInfo abInfo;
    public int refCount;
    public string fullName;

    public CibaAssetIndex(CibaAssetBundleInfo abInfo, string fullName)
    {
        this.abInfo = abInfo;
        this.refCount = 0;
        this.fullName = fullName;
    }
}

public class CibaAssetBundleInitWait : CibaAsyncResourceWait
{
    public bool isDoneImp = false;

    public bool isErrorImp = false;

    public int bundleCount = 0;

    public int curCount = 0;

    public string messageImp = null;

    public override bool isError
    {
        get { return isErrorImp; }
    }

    public override bool isDone
    {
        get { return isDoneImp; }
    }

    public override bool keepWaiting
    {
        // Stays true until isDoneImp or isErrorImp is set.
        get { return !(isDoneImp) && !(isErrorImp); }
    }

    /// <summary>
    /// curCount is offset by one, so with curCount 2 and bundleCount 5 progress is 0.6 and
    /// textProgress reads "3/5".
    /// </summary>
    public override float progress
    {
        get { return (float)(curCount + 1) / bundleCount; }
    }

    public override string textProgress
    {
        get { return (curCount + 1) + "/" + bundleCount; }
    }

    public override string messsage
    {
        get { return messageImp; }
    }

}
