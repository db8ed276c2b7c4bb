/// <summary>
/// Character model names (the model part of a character id, and the Images/Characters sprite name).
/// </summary>
public enum CharacterAssetBundleEnum
{
    Acab,
    Chudy,
    Gangsta,
    Ninja,
    Randy,
    Rodrigo,
    Wrestler
}
