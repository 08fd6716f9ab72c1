/*
 * Pairs each audio clip with a playback volume and groups the pairs under the values of an enum,
 * so callers can ask for a clip by enum value, integer index or enum name. When a category holds
 * several clips, CibaRandom.OneInArray chooses one. LoadFromRes must run before any GetClip;
 * CreateManager does this for you. It makes one empty list per enum value, then loads every
 * AudioClip under a Resources path and files it by its name. The lists sit in static fields, so
 * every manager instance shares whichever set was loaded last.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// A clip with the volume it should play at; isNone is true whenever clip is null, which is how the
/// getters signal "nothing found".
/// </summary>
public struct CibaAudioClip
{
    public AudioClip clip;
    public float volume;
    public CibaAudioClip(AudioClip clip, float volume)
    {
        this.clip = clip;
        this.volume = volume;
    }
    public bool isNone
    {
        get { return clip == null; }
    }
    public static CibaAudioClip None = new CibaAudioClip(null, 0);
}
//把clip加载进CibaAudioClipDict中
public class CibaAudioClipManager
{
    static Dictionary<string, List<CibaAudioClip>> clipDict;
    static List<List<CibaAudioClip>> clipList;
    public CibaAudioClipManager()
    {
    }

    /// <summary>
    /// Indexes clipList by the enum value's GetHashCode, the same key LoadFromRes used to place the
    /// list. An empty category gives a value whose isNone is true, a single clip comes back
    /// directly, and several go to OneInArray.
    /// </summary>
    public CibaAudioClip GetClip(System.Enum type)
    {
        int i = type.GetHashCode();
        if (clipList[i].Count == 0)
        {
            return new CibaAudioClip(null, 0f);
        }
        else if (clipList[i].Count == 1)
        {
            return clipList[i][0];
        }
        else
        {
            return CibaRandom.OneInArray(clipList[i]);
        }
    }
    /// <summary>
    /// Same as the enum overload, but the caller supplies the list index directly, so it must be a
    /// slot LoadFromRes filled.
    /// </summary>
    public CibaAudioClip GetClip(int index)
    {
        if (clipList[index].Count == 0)
        {
            return new CibaAudioClip(null, 0f);
        }
        else if (clipList[index].Count == 1)
        {
            return clipList[index][0];
        }
        else
        {
            return CibaRandom.OneInArray(clipList[index]);
        }
    }
    /// <summary>
    /// The name must equal the enum value's ToString exactly, because the dictionary uses the
    /// default string comparison. An unknown name gives an isNone value rather than throwing.
    /// </summary>
    public CibaAudioClip GetClip(string name)
    {
        List<CibaAudioClip> list;
        if (clipDict.TryGetValue(name, out list))
        {
            if (list.Count == 0)
            {
                return new CibaAudioClip(null, 0f);
            }
            else if (list.Count == 1)
            {
                return list[0];
            }
            else
            {
                return CibaRandom.OneInArray(list);
            }
        }
        return new CibaAudioClip(null, 0f);
    }

    //从resripts中加载clips
    public void LoadFromRes(string resPath, Type enumType)
    {
        if (!enumType.IsEnum)
        {
            Debug.LogError("CibaAudioClipManager_Dict.LoadFromRes enumType is not Enum");
        }

        // Both tables are rebuilt here, so clips from an earlier load are dropped.
        clipList = new List<List<CibaAudioClip>>();
        clipDict = new Dictionary<string, List<CibaAudioClip>>();
        foreach (object e in Enum.GetValues(enumType))
        {
            List<CibaAudioClip> list = new List<CibaAudioClip>();
            clipDict.Add(e.ToString(), list);
            // Pads clipList with null until the slot at index i exists. For example, enum values 0
            // and 3 give a list of length 4 in which slots 1 and 2 stay null.
            int i = e.GetHashCode();
            while (clipList.Count <= i)
            {
                clipList.Add(null);
            }
            // The same list object is stored in clipDict and clipList, so a clip added through one
            // lookup appears in both.
            clipList[i] = list;
        }
        AudioClip[] clips = Resources.LoadAll<AudioClip>(resPath);
        for (int i = 0; i < clips.Length; i++)
        {
            try
            {
                // A clip named "Hit_80" goes to the category Hit with volume 0.8; the category is
                // matched ignoring case. A name with no underscore, or a bad number, throws; the
                // catch below logs it and loading moves on to the next clip.
                string[] infos = clips[i].name.Split('_');
                object e = Enum.Parse(enumType, infos[0], true);
                CibaAudioClip clip = new CibaAudioClip(clips[i], float.Parse(infos[1]) / 100f);

                clipList[e.GetHashCode()].Add(clip);
            }
            catch (Exception e)
            {
                Debug.LogError("CibaAudioClipManager.LoadFromRes parse clip fail:" + e.Message);
            }
        }
    }

    /// <summary>
    /// Builds a manager and loads it in one call, so the required order is kept.
    /// </summary>
    public static CibaAudioClipManager CreateManager(string resPath, System.Type enumType)
    {
        CibaAudioClipManager audioManager = new CibaAudioClipManager();
        audioManager.LoadFromRes(resPath, enumType);
        return audioManager;
    }
}
