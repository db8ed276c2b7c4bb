/// <summary>
/// Three equipment groups, Characters, Skills and Items, numbered 0 to 2.
/// </summary>
public enum EquipmentCategory
{
    Characters,
    Skills,
    Items
}
