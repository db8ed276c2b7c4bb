// The hideout's player search: PlayerSearchComponent with its search field and result rows, built in code for the engine stand-in.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class HideoutScene
{
    /// <summary>
    /// PlayerSearch holds the search field (PlayerSearchInput, PlayerSearchButton) and PlayerSearchResults, where
    /// each match is a PlayerSearchEntity row (PlayerSearchAvatar, PlayerSearchName, PlayerSearchAddButton).
    /// The example prints the player an add button raises OnAddPlayer with.
    /// </summary>
    static partial void AddMisc(Transform canvas)
    {
        foreach (string model in Enum.GetNames(typeof(CharacterAssetBundleEnum)))
            Host.RegisterResource("Images/Characters/" + model, new Sprite { name = model });
        var search = StartScene.Add<PlayerSearchComponent>("PlayerSearch", canvas);
        var field = search.gameObject.AddComponent<SearchField>();
        field.input = StartScene.Add<TMP_InputField>("PlayerSearchInput", search);
        field.searchButton = StartScene.Add<Button>("PlayerSearchButton", search);
        StartScene.SetField(search, "m_searchField", field);
        StartScene.SetField(search, "m_serahcResultsContainer", StartScene.Child("PlayerSearchResults", search.gameObject).transform);
        search.OnAddPlayer = player => Debug.Log("OnAddPlayer " + player.playerName + " " + player.characterDTO.modelName);

        // A prefab before its components are added, so the row's Awake runs on each copy with its fields set.
        var row = Host.Prefab(new GameObject("PlayerSearchEntity", typeof(RectTransform))).AddComponent<PlayerSearchEntity>();
        StartScene.SetField(row, "m_avatarImage", StartScene.Add<Image>("PlayerSearchAvatar", row));
        StartScene.SetField(row, "m_textMesh", StartScene.Add<TextMeshProUGUI>("PlayerSearchName", row));
        StartScene.SetField(row, "m_addButton", StartScene.Add<Button>("PlayerSearchAddButton", row));
        StartScene.SetField(search, "m_searchEntityPrefab", row);
    }
}
