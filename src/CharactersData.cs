using Bogus;
using Stores;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class CharactersData : IInitializable
{
    public Action<CharacterDTO> OnSelectedCharacterChange;
    public Action OnSelectedCharacterFail;

    /// <summary>
    /// List of warrior characters in the game with their reduced visual representations.
    /// </summary>
    private Dictionary<string, AvatarData> avatarsData = new Dictionary<string, AvatarData>();

    public CharacterDTO selectedCharacter;

    private MultipleAvatarsDataLoader multipleAvatarsLoader = new MultipleAvatarsDataLoader();

    /// <summary>
    /// Frames are yielded until the avatars reply has brought at least one avatar.
    /// </summary>
    public IEnumerator Initialize(ComInitDTO initData) 
    {
        SetComListeners();
        //Get Avatars
        NetworkClientManager.Instance.SendCommandServer(ServerType.Master, new AvatarsCommand());
       

        //Wait for response
        while(avatarsData.Count == 0)
        { 
            yield return null;
        }

        yield return true;
    }

    /// <summary>
    /// Cleans the avatar data - must be called when character is upgraded 
    /// </summary>
    public void CleanAvatarData(string modelName)
    {
        if (avatarsData.ContainsKey(modelName))
        {
            // Emptying the variations makes isLoaded false, so the next RequestAvatar fetches the
            // data again.
            avatarsData[modelName].variations.Clear();
        }
    }

    /// <summary>
    /// Cleans the avatar data - must be called when character is upgraded 
    /// </summary>
    public void CleanAllAvatarData()
    {
        foreach (var key in avatarsData.Keys.ToArray())
        {
            CleanAvatarData(key);
        }
    }

    /// <summary>
    /// Gets the avatar - invoked when all avatar data requests are finished
    /// </summary>
    public void RequestAvatar(Action<AvatarData, CharacterDTO> callback, string modelName, CharacterDTO character = new CharacterDTO())
    {
        // Returns null for an unknown name, and then the callback is not called.
        var avatar = GetCharacterData(modelName);
        // A default DTO has no id, which means the caller gave no character and the avatar's
        // default is used.
        bool characterIsSet = string.IsNullOrEmpty(character.id)==false;
        if (callback != null && avatar != null)
        {
            if (avatar.isLoaded)
            {
                callback.Invoke(avatar, characterIsSet ? character : avatar.GetDefaultCharacter());
                return;
            }
            // This handler runs once, since AvatarData clears OnReloaded after calling it.
            avatar.OnReloaded += (AvatarData avatarData) =>
            {
                callback.Invoke(avatarData, characterIsSet ? character : avatar.GetDefaultCharacter());
            };
            avatar.Reload();
        }
    }

    /// <summary>
    /// Reloads the avatars - invoked when all avatar data requests are finished
    /// </summary>
    public void RequestAllAvatars(Action<List<AvatarData>> callback)
    {
        multipleAvatarsLoader.ReloadAllAvatars(avatarsData.Values.ToList(), callback);
    }
    
    /// <summary>
    /// Sets the listeners for responses for the code messages from with tcp client.
    /// </summary>
    private void SetComListeners()
    {
        ComEventSystem.OnAvatarsReceived += OnAvatarsReceived;
        ComEventSystem.OnAvatarSwitch += OnAvatarsSwitch;
        ComEventSystem.OnLoginSuccess += OnLoginSuccess;
    }

    /// <summary>
    /// Invoked on login response from the master server
    /// </summary>
    private void OnLoginSuccess(ComLoginDTO comLogin)
    {
        // The login reply fills the selected character with the server's chosen model.
        GameData.characterData.SetSelectedCharacter(comLogin.selectdModel);
    }

    /// <summary>
    /// Invoked on avatar switch response from the server
    /// </summary>
    private void OnAvatarsSwitch(ComAvatarSwitchDTO avatarSwitchDTO)
    {
        Logger.Log(avatarSwitchDTO);
        if (avatarSwitchDTO.status)
        {
            SetSelectedCharacter(avatarSwitchDTO.modelName);
        }
        else
        {
            OnSelectedCharacterFail?.Invoke();
        }
    }

    /// <summary>
    /// Invoked on All avatar response from the server
    /// </summary>
    private void OnAvatarsReceived(ComFightersDTO avatarsDTO)
    {
        for (int i = 0; i < avatarsDTO.avatarsInfos.Length; i++)
        {
            var avatarData = new AvatarData(avatarsDTO.avatarsInfos[i]);
            Logger.Log(avatarData.modelName,avatarData.variations.Count);
            // A model name already present keeps its first entry; later duplicates are ignored.
            if (avatarsData.ContainsKey(avatarData.modelName) == false)
            {
                avatarsData.Add(avatarData.modelName, avatarData);
            }
        }
    }

    /// <summary>
    /// Sets the selected character with given ID.
    /// </summary>
    /// <param name="characterID">Character ID.</param>
    public void SetSelectedCharacter(string characterID)
    {
        Logger.Log("SetSelectedCharacter", characterID);
        selectedCharacter = new CharacterDTO(characterID);
        OnSelectedCharacterChange?.Invoke(selectedCharacter);
    }

    /// <summary>
    /// Gets the index of all avatars
    /// </summary>
    public int ModelIndex(string modelName)
    {
        // The index follows the dictionary's key order; an unknown name returns 0.
        var keys = avatarsData.Keys.ToList();
        for (int i = 0; i < keys.Count; i++)
        {
            if (keys[i] == modelName)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Gets all the names of all avatars
    /// </summary>
    public List<string> GetCharacterNames()
    {
        return avatarsData.Keys.ToList();
    }

    /// <summary>
    /// Returns avatar data with given name
    /// </summary>
    public AvatarData GetCharacterData(string modelName)
    {
        if (string.IsNullOrEmpty(modelName) == false && avatarsData.ContainsKey(modelName))
            return avatarsData[modelName];
        return null;
    }
    

    /// <summary>
    /// Returns character index from its avatar data
    /// </summary>
    public int IndexByID(string characterID)
    {
        CharacterDTO dto = new CharacterDTO(characterID);
        // Throws if the model is not loaded; a missing skin gives an empty array, and then the
        // method returns 0.
        var dtos = avatarsData[dto.modelName].GetAllSkinVariations(dto.skinName);
        for (int i = 0; i < dtos.Length; i++)
        {
            if (dtos[i].id == dto.id)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns characterWarrior with given ID.
    /// </summary>
    public CharacterDTO GetDTO(string characterID)
    {
        // Only the first underscore part is used to find the model, and GetVariationByID then uses
        // the full id.
        string modelName = characterID.Split('_')[0];
        if (avatarsData.ContainsKey(modelName))
        {
            return avatarsData[modelName].GetVariationByID(characterID);
        }
        else
        {
            Logger.LogError("Could not find data for: " + characterID);
            return new CharacterDTO();
        }
    }

    /// <summary>
    /// Gets the price.
    /// </summary>
    /// <returns>The price.</returns>
    /// <param name="characterID">Character I.</param>
    public List<PriceDTO> GetPrice(string characterID)
    {
        return GetDTO(characterID).prices;
    }
}
