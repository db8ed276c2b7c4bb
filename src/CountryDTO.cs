/// <summary>
/// A country from the Init message; id is sent on registration and selects the language file.
/// </summary>
public class CountryDTO
{
    public int id;
    public Country country;
    public string name;
    public string originalName;

    public override string ToString()
    {
        return "id: " + id + ", country: " + country + ", name: " + name;
    }
}
