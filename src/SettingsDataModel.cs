/*
 * Keeps graphics and audio settings, announces every change through an event, and saves part of
 * them in PlayerPrefs. Each property setter stores the value, invokes its event if anything
 * subscribed, then calls Save. Initialize restores the saved values at startup and reapplies them
 * through the setters, so listeners receive the loaded state.
 */
using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SettingsDataModel : IInitializable
{
    private const string SAVE_NAME = "settingsFile";

    /// <summary>
    /// Handlers run after the field is updated, so reading the property inside a handler returns
    /// the new value.
    /// </summary>
    public Action<TextureQuality> OnTextureQualityChange;
    public Action<ColorCorrection> OnColorCorrectionChange;
    public Action<Bloom> OnBloomChange;
    public Action<AntiAliasing> OnAntiAliasingChange;
    public Action<QualitySettings> OnQualityChanged;
    public Action<NetworkReachability> OnInternetConnectionTypeChange;
    public Action<float> OnSFXVolumeChange;
    public Action<float> OnMusicVolumeChange;

    public enum TextureQuality
    {
        Low,
        Medium,
        High
    }
    public enum ColorCorrection
    {
        ToneMapping,
        ToneMappingMFColorCorrection,
        AmplifyColor
    }

    public enum Bloom
    {
        Off,
        Glow,
        BloomOptimized
    }

    public enum AntiAliasing
    {
        Off,
        x2,
        x4
    }
    public enum QualitySettings
    {
        Low,
        Medium,
        High
    }

    /// <summary>
    /// Texture quality, color correction, bloom and anti-aliasing start from these serialized
    /// defaults. Save does not write these four to PlayerPrefs.
    /// </summary>
    [SerializeField] TextureQuality _textureQuality = TextureQuality.Medium;
    public TextureQuality textureQuality
    {
        get
        {
            return _textureQuality;
        }
        set
        {
            _textureQuality = value;
            OnTextureQualityChange?.Invoke(value);

            Save();
        }
    }

    [SerializeField] ColorCorrection _colorCorrection = ColorCorrection.ToneMappingMFColorCorrection;
    public ColorCorrection colorCorrection
    {
        get
        {
            return _colorCorrection;
        }
        set
        {
            _colorCorrection = value;
            OnColorCorrectionChange?.Invoke(value);

            Save();
        }
    }

    [SerializeField] Bloom _bloom = Bloom.Glow;
    public Bloom bloom
    {
        get
        {
            return _bloom;
        }
        set
        {
            _bloom = value;
            OnBloomChange?.Invoke(value);

            Save();
        }
    }

    [SerializeField] AntiAliasing _antiAliasing = AntiAliasing.Off;
    public AntiAliasing antiAliasing
    {
        set
        {
            _antiAliasing = value;
            OnAntiAliasingChange?.Invoke(value);

            Save();
        }
        get
        {
            return _antiAliasing;
        }
    }
    
    /// <summary>
    /// Quality is one of the three settings that Save writes and Initialize reads back.
    /// </summary>
    [SerializeField] QualitySettings _qualitySettings = QualitySettings.Medium;
    public QualitySettings qualitySettings
    {
        set
        {
            _qualitySettings = value;

            OnQualityChanged?.Invoke(value);

            Save();
        }
        get
        {
            return _qualitySettings;
        }
    }

    /// <summary>
    /// Not serialized, so before anything is loaded both volumes start at 0.
    /// </summary>
    float _musicVolume;
    public float musicVolume
    {
        get
        {
            return _musicVolume;
        }

        set
        {
            _musicVolume = value;

            OnMusicVolumeChange?.Invoke(value);

            Save();
        }
    }

    float _sfxVolume;
    public float sfxVolume
    {
        get
        {
            return _sfxVolume;
        }
        set
        {
            _sfxVolume = value;

            OnSFXVolumeChange?.Invoke(value);

            Save();
        }
    }

    public IEnumerator Initialize(ComInitDTO initData)
    {
        // All three values are read before any setter runs. Each setter calls Save, which writes
        // all three, and would otherwise overwrite a stored volume with the 0 still in memory. The
        // current value serves as the default, so a first launch keeps Medium quality and zero
        // volumes.
        _qualitySettings = (QualitySettings)PlayerPrefs.GetInt("qualitySettings", (int)_qualitySettings);
        _musicVolume = PlayerPrefs.GetFloat("musicVolume", _musicVolume);
        _sfxVolume = PlayerPrefs.GetFloat("sfxVolume", _sfxVolume);
        
        // Assigning through the setters fires each change event and saves three times.
        qualitySettings = _qualitySettings;
        musicVolume = _musicVolume;
        sfxVolume = _sfxVolume;
        Logger.Log("Load musicVolume:" + musicVolume);

        // Yields once, which lets GameData's loop run this like every other model's coroutine.
        yield return true;
    }

    /// <summary>
    /// Writes the same three keys that Initialize reads, taking the current property values.
    /// </summary>
    void Save()
    {
        PlayerPrefs.SetInt("qualitySettings", (int)qualitySettings);
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
        PlayerPrefs.SetFloat("sfxVolume", sfxVolume);

        Logger.Log("Save musicVolume:" + musicVolume);
    }
}
