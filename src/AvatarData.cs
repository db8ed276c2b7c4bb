/*
 * Holds one avatar model's stats and its character variations grouped by skin name, and answers
 * lookups by skin index, skin key or variation id. Variations start empty; Reload asks
 * AvatarDataLoader for the model's characters, and AddCharacters rebuilds the groups and then
 * fires OnReloaded once. Index lookups follow the dictionary's key enumeration order, so SkinIndex
 * and GetAllSkinVariations(int) agree only while the dictionary is unchanged between calls.
 */
using Bogus;
using Stores;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Describes how to create the avatar object from prefab in the resources
/// </summary>
[Serializable]
public class AvatarData {

    public readonly string modelName;
    public readonly short HP;
    public readonly short DEF;
    public readonly short AP;
    public readonly short CRT;
    public readonly float ASPD;
    public readonly float MSPD;
    
    
    /// <summary>
    /// Skin name to its variations, in the order they arrived in the last reload; cleared and
    /// refilled on each reload.
    /// </summary>
    public readonly Dictionary<string, List<CharacterDTO>> variations;

    /// <summary>
    /// One-shot listener: AddCharacters invokes it and then sets it to null, so subscribers must
    /// add themselves again before each Reload.
    /// </summary>
    public Action<AvatarData> OnReloaded;

    private AvatarDataLoader m_avatarLoader;
    
    /// <summary>
    /// True only after at least one character has been added; an empty reply leaves the avatar
    /// unloaded.
    /// </summary>
    public bool isLoaded => variations != null && variations.Count != 0;
     

    public AvatarData(string modelName)
    {
        this.modelName = modelName;
        this.variations = new Dictionary<string, List<CharacterDTO>>();
        m_avatarLoader = new AvatarDataLoader(modelName);

        OnReloaded = null;
    }

    /// <summary>
    /// Unboxing casts need the exact boxed types: entries 1 to 4 must be boxed shorts and entries 5
    /// and 6 boxed floats, or an InvalidCastException is thrown.
    /// </summary>
    public AvatarData(ArrayList arrayList)
    {
        modelName = (string)arrayList[0];
        HP =  (short)arrayList[1];
        DEF =  (short)arrayList[2];
        AP =  (short)arrayList[3];
        CRT =  (short)arrayList[4];
        ASPD = (float)arrayList[5];
        MSPD =  (float)arrayList[6];
        variations = new Dictionary<string, List<CharacterDTO>>();
        m_avatarLoader = new AvatarDataLoader(modelName);
        OnReloaded = null;
    }

    /// <summary>
    /// Reloads the avatar fighters variations 
    /// </summary>
    public void Reload()
    {
        m_avatarLoader.Reload(AddCharacters);
    }

    /// <summary>
    /// Gets list of avatar skin string keys
    /// </summary>
    public List<string> GetSkinsKeys()
    {
        return variations.Keys.ToList();
    }

    /// <summary>
    /// Gets all skin variations for given index
    /// </summary>
    public CharacterDTO[] GetAllSkinVariations(int index)
    {
        // The index follows the Keys enumeration order, the same order SkinIndex searches; an
        // index past the key count throws.
        var skinName = variations.Keys.ToArray()[index];
        return GetAllSkinVariations(skinName);
    }

    /// <summary>
    /// Gets all skin variations for given key
    /// </summary>
    public CharacterDTO[] GetAllSkinVariations(string skinKey)
    {
        var characters = GetAllDTOsBySkinKey(skinKey);
        return characters.ToArray();
    }

    /// <summary>
    /// Gets all variants of the characters
    /// </summary>
    public List<CharacterDTO> GetAllVariations()
    {
        List<CharacterDTO> allVariations = new List<CharacterDTO>();
        foreach (KeyValuePair<string, List<CharacterDTO>> v in variations)
        {
            allVariations.AddRange(v.Value);
        }
        return allVariations;
    }

    /// <summary>
    /// Gets the variation by id.
    /// </summary>
    /// <returns>The variation with given id.</returns>
    /// <param name="variationID">Variation identifier.</param>
    public CharacterDTO GetVariationByID(string variationID)
    {
        // The skin key is the first two underscore-separated parts, so "knight_red_2" is looked up
        // under "knight_red"; an id with fewer than two parts makes ids[1] out of range.
        string[] ids = variationID.Split('_');
        string skinKey = ids[0]+"_"+ids[1];
        if(variations.ContainsKey(skinKey))
        {
            var allCharactersWithCurrentSkinName = variations[skinKey];
            for (int i = 0; i < allCharactersWithCurrentSkinName.Count; i++)
            {
                if(allCharactersWithCurrentSkinName[i].id == variationID)
                {
                    return allCharactersWithCurrentSkinName[i];
                }
            }
        }
        // An unknown skin or id ends in an error log and an empty CharacterDTO rather than null.
        Logger.LogError("Could not find CharacterDTO for: " + variationID);
        return new CharacterDTO();
    }

    /// <summary>
    /// Gets the index of avatar selected variation
    /// </summary>
    public int SkinIndex(CharacterDTO character)
    {
        // A character of another model, or with a skin that is not loaded, yields 0, the same as
        // the first skin.
        if (character.modelName == modelName)
        {
            var keys = GetSkinsKeys();
            for (int i = 0; i < keys.Count; i++)
            {
                if(keys[i] == character.skinName)
                {
                    return i;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Gets the index of avatar selected variation
    /// </summary>
    public int VariationIndex(CharacterDTO character)
    {
        if (character.modelName == modelName)
        {
            var allVariations = GetAllSkinVariations(character.skinName);
            for (int i = 0; i < allVariations.Length; i++)
            {
                if (allVariations[i].id == character.id)
                {
                    return i;
                }
            }
        }
        return 0;
    }

    public CharacterDTO GetDefaultCharacter()
    {
        // Takes the first variation of the first skin key; with no variations loaded, the [0]
        // index throws.
        return GetAllSkinVariations(GetSkinsKeys()[0])[0];
    }

    /// <summary>
    /// Adds loader avatar characters to the avatar data variations list
    /// </summary>
    private void AddCharacters(List<CharacterDTO> characters)
    {
        // Clearing first makes each reload replace the previous set rather than append to it.
        variations.Clear();
        for (int i = 0; i < characters.Count; i++)
        {
            AddVariations(characters[i]);
        }
        OnReloaded?.Invoke(this);
        // Cleared after the call so a later reload does not notify the same listeners again.
        OnReloaded = null;
    }
    
    private List<CharacterDTO> GetAllDTOsBySkinKey(string skinKey)
    {
        // An unknown key gives a new empty list, so GetAllSkinVariations returns an empty array
        // instead of throwing.
        if (variations.ContainsKey(skinKey))
        {
            return variations[skinKey];
        }
        return new List<CharacterDTO>();
    }

    private void AddVariations(CharacterDTO variation)
    {
        // Creates the group on the first character of a skin; later ones are appended in arrival
        // order.
        if (variations.ContainsKey(variation.skinName) == false)
        {
            variations.Add(variation.skinName, new List<CharacterDTO>());
        }
        variations[variation.skinName].Add(variation);
    }

    public override string ToString()
    {
        var varStr = new StringBuilder();
        varStr.Append(", ID's: ");
        var skinsKeys = GetSkinsKeys();
        Logger.Log(skinsKeys.Count);
        foreach(var k in skinsKeys)
        {
            var characters = GetAllSkinVariations(k);
            foreach(var ch in characters)
            {
                varStr.Append(ch.id);
            }
        }
        return "ModelName: " + modelName + ", HealthPoints: "+HP + ", Deffence: " + DEF + ", AttackPower: " + AP + ", Critic: " + CRT + ", AttackSpeed: " + ASPD + ", MoveSpeed: " + MSPD + varStr;
    }
}
