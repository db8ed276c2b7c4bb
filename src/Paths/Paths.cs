/*
 * Groups the project's fixed path strings into static classes of constants, in regions for
 * generated content, animator assets and resource paths. Entries starting with "Assets/" are
 * project-relative folders or files. The others are relative paths with no extension. Folder
 * constants end in a slash, so a file name can be appended directly.
 */
using UnityEngine;

namespace Paths
{
    #region Generated

    public static class Generated
    {
        //folders
        public const string Root = "Assets/Generated/";
        public const string Maps = "Assets/Generated/Maps/";
        public const string Characters = "Assets/Generated/Characters/";
        public const string Animations = "Assets/Generated/Animations/";
        
        //characters
        public const string PrefixCharacters = "av_";
        public const string PrefixServer = "serv_";
        public const string CharacterListFileName = "CharactersList.txt";
    }

    #endregion

    #region Role Play

    public static class Animator
    {
        /// <summary>
        /// A full file path with its extension, unlike the folder constants below, which end in a
        /// slash.
        /// </summary>
        public const string DefaultBase = "Assets/Animator/Characters/BaseNetworkAnimator.controller";

        //folders
        public const string OverridesPath = "Assets/Animator/Characters/";
        public const string EventsDataPath = "Assets/Animator/EventsData/";
    }

    #endregion

    #region Resources

    public static class Settings
    {
        public const string Server = "Settings/ServerSettings";
        public const string DissolveSettings = "Settings/DissolveSettings";
    }

    public static class ScriptableObjects
    {
        public const string FXLibrary = "SOLibs/FXAsset";
        public const string SoundLibrary = "SOLibs/SoundLibrary";
    }

    public static class Data
    {
        public const string Root = "Assets/Scripts/Data/";
        public const string Characters = "Assets/Scripts/Data/Characters/";
        public const string Language = "Assets/Scripts/Data/Language/";
    }

    public static class Resources
    {
        public const string Cards = "Cards/";
        public const string SpawnAssets = "SpawnAssets/";
        /// <summary>
        /// Holds the same value as ScriptableObjects.SoundLibrary; the two are separate constants,
        /// so changing one leaves the other as it was.
        /// </summary>
        public const string SoundLibrary = "SOLibs/SoundLibrary";
    }

    public static class Prefabs
    {
        public const string Characters = "Characters/";
    }

    public static class Images
    {
        public const string Avatars = "Images/Avatars/";
        public const string Flags = "Images/Flags/";
        public const string Characters = "Images/Characters/";
        public const string Specials = "Images/Specials/";
        public const string Effects = "Images/Effects/";
        public const string InputIcons = "Images/InputIcons/";
    }

    #endregion
}
