/*
 * Maps SoundLibraryKey values to audio clips from a ScriptableObject loaded on first static access
 * from Resources at SOLibs/SoundLibrary. GetClip fills a dictionary cache lazily: the first
 * request for a key scans the serialized array and caches the first match, and later requests read
 * the cache.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SoundLibrary", menuName = "GenerateSOAsset/SoundLibrary/SoundLibrary")]
public class SoundLibrary : ScriptableObject
{
    [SerializeField]
    public SoundClipData[] soundDatas = new SoundClipData[0];
    /// <summary>
    /// Not serialized and filled only by GetClip, so later edits to soundDatas are not seen for
    /// keys already cached.
    /// </summary>
    private Dictionary<SoundLibraryKey, SoundClipData> m_soundDataDict = new Dictionary<SoundLibraryKey, SoundClipData>();

    private static SoundLibrary _soundLibabry;
    private static SoundLibrary library
    {
        get
        {
            if (_soundLibabry == null)
            {
                _soundLibabry = Resources.Load<SoundLibrary>("SOLibs/SoundLibrary");
            }
            return _soundLibabry;
        }
    }
    /// <summary>
    /// Scans the serialized array directly and ignores the cache.
    /// </summary>
    public bool Contains(SoundLibraryKey key)
    {
        for (int i = 0; i < soundDatas.Length; i++)
        {
            if (soundDatas[i].key == key)
            {
                return true;
            }
        }
        return false;
    }

    public static AudioClip GetClip(SoundLibraryKey key)
    {
        if (!library.m_soundDataDict.ContainsKey(key))
        {
            // When a key appears more than once, the first entry wins.
            for (int i = 0; i < library.soundDatas.Length; i++)
            {
                if (library.soundDatas[i].key == key)
                {
                    library.m_soundDataDict.Add(key, library.soundDatas[i]);
                    return library.soundDatas[i].audio;
                }
            }
        }
        return library.m_soundDataDict[key].audio;
    }
}

[System.Serializable]
public class SoundClipData
{
    [SerializeField]
    public SoundLibraryKey key;
    [SerializeField]
    public AudioClip audio;

    /// <summary>
    /// Sets only the key; audio stays null until it is assigned.
    /// </summary>
    public SoundClipData(SoundLibraryKey key)
    {
        this.key = key;
    }
}
