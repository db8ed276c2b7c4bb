/*
 * Shows up to six player-search results under a SearchField, reusing pooled PlayerSearchEntity
 * rows. Edit-end, value-change and search-button events all feed one handler. That handler ignores
 * repeated input and clears the list for input below the minimum length. Otherwise it builds
 * results locally, substring-matching a fixed name list and pairing each name with a random
 * character model. OnServerResponse replaces the current rows and forwards each row's add click to
 * OnAddPlayer.
 */
using System.Collections.Generic;
using Talteno.Extensions;
using Talteno.Pooling;
using UnityEngine;

public class PlayerSearchComponent : MonoBehaviour
{
    public enum PlayersSerachType { Friends = 0, Recent = 1 };

    /// <summary>
    /// Shorter input clears the list instead of searching; with the default 3, "nd" clears and
    /// "ndr" searches.
    /// </summary>
    [SerializeField] int m_minimumCharactersToSendRequest = 3;

    [SerializeField] PlayerSearchEntity m_searchEntityPrefab;
    [SerializeField] Transform m_serahcResultsContainer;
    [SerializeField] SearchField m_searchField;


    Pool m_searchEntityPool;
    List<PlayerSearchEntity> m_currentPlayerSeachEnities = new List<PlayerSearchEntity>();
    /// <summary>
    /// All three field events funnel here, so the same text arriving from both value change and
    /// edit end is processed once.
    /// </summary>
    string m_lastPlayerSearchInput = string.Empty;

    /// <summary>
    /// Each row combines the delegate value current when it is spawned. Handlers should therefore
    /// be assigned before results appear.
    /// </summary>
    public System.Action<SearchCharacterDTO> OnAddPlayer;

    // Use this for initialization
    void Start()
    {
        if (m_searchEntityPrefab != null)
        {
            // Rows are parented under the results container, or under this transform when no
            // container is set.
            m_searchEntityPool = new Pool(m_searchEntityPrefab.gameObject, m_serahcResultsContainer != null ? m_serahcResultsContainer : transform);
        }


        if (m_searchField != null)
        {
            m_searchField.OnEditEnd += OnEditEnd;
            m_searchField.OnSearchButtonHit += OnSearchButtonHit;
            m_searchField.OnValueChanged += OnValueChanged;
        }
    }

    private void OnEditEnd(string value)
    {
        DebugProsessRequest(value);
    }

    private void OnValueChanged(string value)
    {
        DebugProsessRequest(value);
    }

    private void OnSearchButtonHit(string value)
    {
        DebugProsessRequest(value);
    }

    void OnServerResponse(SearchCharacterDTO[] result)
    {
        // Old rows go back to the pool first, so a null or empty result leaves the list empty.
        CleanResults();


        if (m_searchEntityPool == null || result == null || result.Length == 0)
        {
            return;
        }

        // Caps the rows at six; a nine-item result shows its first six.
        int maxResults = System.Math.Min(6, result.Length);

        for (int i = 0; i < maxResults; i++)
        {
            PlayerSearchEntity entity = m_searchEntityPool.Spawn<PlayerSearchEntity>(Vector3.zero, Quaternion.identity, true);
            entity.UpdateData(result[i]);
            entity.OnAddButtonClick += OnAddPlayer;
            m_currentPlayerSeachEnities.Add(entity);
        }
    }

    /// <summary>
    /// Each row is unsubscribed before returning to the pool, so a reused row does not also raise
    /// OnAddPlayer with the old delegate. Rows are only added when the pool exists, so this loop
    /// never reaches a null pool.
    /// </summary>
    private void CleanResults()
    {
        for (int i = 0; i < m_currentPlayerSeachEnities.Count; i++)
        {
            m_currentPlayerSeachEnities[i].OnAddButtonClick -= OnAddPlayer;
            m_searchEntityPool.Remove(m_currentPlayerSeachEnities[i].gameObject);
        }

        m_currentPlayerSeachEnities.Clear();
    }

    #region Debug

    static string[] debugCharacterNames = new string[]{
        "Andra","Andras", "Andrxa", "Andrra",
        "Andrta","Andrxaas", "Andrras", "Andrtaf",
        "Badra","Badras", "Badrxa", "Badrra",
        "Cadra"
    };

    private void DebugProsessRequest(string value)
    {
        if (m_lastPlayerSearchInput == value) { return; }
        m_lastPlayerSearchInput = value;

        // Input that is too short also clears any rows shown.
        if (value.Length < m_minimumCharactersToSendRequest)
        {
            CleanResults();
            return;
        }

        SearchCharacterDTO[] characters = DebugFakeSearch(DebugSearchPlayers(value));
        OnServerResponse(characters);
    }

    private string[] DebugSearchPlayers(string value)
    {
        List<string> charactersNameList = new List<string>();

        for (int i = 0; i < debugCharacterNames.Length; i++)
        {
            // Contains is a case-sensitive ordinal match. "ndr" matches the first eight names, and
            // the loop stops after six.
            if (debugCharacterNames[i].Contains(value))
            {
                charactersNameList.Add(debugCharacterNames[i]);
            }

            // Stops at six, matching the display cap in OnServerResponse.
            if (charactersNameList.Count == 6)
            {
                break;
            }
        }
        return charactersNameList.ToArray();
    }

    private SearchCharacterDTO[] DebugFakeSearch(string[] names)
    {
        CharacterAssetBundleEnum[] characters = EnumExtensions.AllValues<CharacterAssetBundleEnum>();

        List<SearchCharacterDTO> serachResult = new List<SearchCharacterDTO>();

        for (int i = 0; i < names.Length; i++)
        {
            // The integer Random.Range excludes its maximum, so the index stays in range. Each
            // call picks independently, so the same name can get a different character on every
            // search.
            int currentRandom = Random.Range(0, characters.Length);
            serachResult.Add(new SearchCharacterDTO(characters[currentRandom].ToString(), names[i]));
        }

        return serachResult.ToArray();
    }
    #endregion

}
