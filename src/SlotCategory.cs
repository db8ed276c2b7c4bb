/// <summary>
/// Names four skill slots followed by an inventory slot, valued 0 to 4.
/// </summary>
public enum SlotCategory {
	Skill1,
	Skill2,
	Skill3,
	Skill4,
	Inventory
}
