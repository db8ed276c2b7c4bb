/// <summary>
/// A player search result. characterName is a bare model name (no '_'), so the CharacterDTO is
/// filled directly instead of through new CharacterDTO(id), which needs a full id.
/// </summary>
public class SearchCharacterDTO
{
    public CharacterDTO characterDTO;
    public string playerName;

    public SearchCharacterDTO(string characterName, string playerName)
    {
        characterDTO = new CharacterDTO { id = characterName, modelName = characterName };
        this.playerName = playerName;
    }
}
