/*
 * Holds one card's catalogue data as a serializable value object, built in a single call with
 * every field supplied. ToString joins all seven fields into one comma-separated line for logs.
 */
using System;


[Serializable]
public class CardDTO 
{
    public string id;
    public string name;
    public string description;
    public int stars;
    public int availableFrom;
    public CardQuality quality;
    public SlotCategory slotCategory;

    /// <summary>
    /// Values are stored as given, with no checks. A null string stays null, and string
    /// concatenation in ToString prints it as empty.
    /// </summary>
    public CardDTO ( string id, string name, string description, int stars, int availableFrom, CardQuality quality, SlotCategory slotCategory)
    {
        this.id = id;
        this.name = name;
        this.description = description;
        this.stars = stars;
        this.availableFrom = availableFrom;
        this.quality = quality;
        this.slotCategory = slotCategory;
    }

    public override string ToString()
    {
        return "id: " + id
            + ", name: " + name
            + ", description: " + description
            + ", stars: " + stars
            + ", availableFrom: " + availableFrom
            + ", quality: " + quality.ToString()
            + ", slotCategory: " + slotCategory.ToString();
    }
}
