/*
 * Drives game audio by pushing the saved music and effects volumes into the master mixer on Start.
 * It keeps them in sync through the settings change events and plays one-shot clips on a GUI
 * source and an announcer source. Announcer clips are looked up by name in a table built from the
 * inspector clip list.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Audio;
using Logger = Talteno.Development.SDK.Logger;

public class AudioManager : Singleton<AudioManager>
{

    public float playClipOffsetTime = .1f;
    public float lastPlayTime = .1f;
    private const string SFX_VOLUME_MIXER_KEY = "sfxVolume";
    private const string MUSIC_VOLUME_MIXER_KEY = "musicVolume";

    #region Properties

    public AudioMixerGroup MapMusic;
    public AudioMixerGroup SFX;
    [SerializeField] [Tooltip("AudioMixer used for sound and effects volume")] private AudioMixer _masterMixer;

    public AudioMixer masterMixer
    {
        get { return _masterMixer; }
    }

    private AudioListener _audioListener;
    [SerializeField] private AudioSource m_sfxGUI;
    [SerializeField] private AudioSource m_sfxAnnounce;

    public AudioListener audioListener
    {
        get
        {
            if (_audioListener == null)
            {
                // Cached from the main camera on first use, and looked up again whenever the cache
                // is null.
                _audioListener = Camera.main.GetComponent<AudioListener>();
            }

            return _audioListener;
        }
    }

    public Vector3 audioListenerPosition
    {
        get
        {
            return audioListener.transform.position;
        }
    }

    [SerializeField] private AudioClip[] m_SfxLibrary;

    private void Start()
    {
        masterMixer.SetFloat(MUSIC_VOLUME_MIXER_KEY, GameData.settings.musicVolume);
        masterMixer.SetFloat(SFX_VOLUME_MIXER_KEY, GameData.settings.sfxVolume);

        GameData.settings.OnMusicVolumeChange += (value) => { masterMixer.SetFloat(MUSIC_VOLUME_MIXER_KEY, value); };
        GameData.settings.OnSFXVolumeChange += (value) => { masterMixer.SetFloat(SFX_VOLUME_MIXER_KEY, value); };

        // Dictionary.Add throws on a duplicate clip name, which stops the remaining clips from
        // being added.
        foreach (var clip in m_SfxLibrary)
        {
            m_SfxLibraryByName.Add(clip.name, clip);
        }
    }

    private Dictionary<string, AudioClip> m_SfxLibraryByName = new Dictionary<string, AudioClip>();


    /// <summary>
    /// The enum member's name must match a clip name. None plays nothing.
    /// </summary>
    public static void PlaySFX_Announce(AudioID aID)
    {
        if (aID != AudioID.None)
        {
            PlaySFX_Announce(aID.ToString());
        }
    }

    public static void PlaySFX_Announce(string sfxName)
    {
        // An unknown name is ignored silently.
        if (!Instance.m_SfxLibraryByName.TryGetValue(sfxName, out var clip))
        {
            return;
        }

        Instance.m_sfxAnnounce?.PlayOneShot(clip);
    }

    public void PlaySFXGUI(AudioClip clip)
    {
        if (clip != null)
        {
            // Only updated when a clip is actually given.
            lastPlayTime = Time.time;
            m_sfxGUI?.PlayOneShot(clip);
        }
    }

    #endregion
}
