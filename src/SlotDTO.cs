/// <summary>
/// Ties a card, by its id, to a slot category.
/// </summary>
public class SlotDTO
{
    public string cardID;
    public SlotCategory slotCategory;
}
