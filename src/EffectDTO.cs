using System.Collections;

/// <summary>
/// One effect on a world object, filled in place by UpdateData.
/// </summary>
public class EffectDTO
{
    public enum EffectType
    {
        Buff,
        Debuff
    }

    public int worldID;
    public string key;
    public int count;
    public int max_count;
    public EffectType effectType;

    /// <summary>
    /// Layout: [int worldID, string key, int count, int max_count, int effectType (0 Buff, 1 Debuff)].
    /// Count 0 removes the effect.
    /// </summary>
    public void UpdateData(ArrayList arrayList)
    {
        worldID = (int)arrayList[0];
        key = (string)arrayList[1];
        count = (int)arrayList[2];
        max_count = (int)arrayList[3];
        effectType = (EffectType)(int)arrayList[4];
    }

    public override string ToString()
    {
        return "worldID: " + worldID + ", key: " + key + ", count: " + count + "/" + max_count + ", type: " + effectType;
    }
}
