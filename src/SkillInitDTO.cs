using System.Collections;

/// <summary>
/// Telegraph sizes of the skill on button index.
/// </summary>
public class SkillInitDTO
{
    public int index;
    public float angle;
    public float area;
    public float range;
    public float width;

    /// <summary>
    /// Layout: [float angle, float area, float range, float width].
    /// </summary>
    public SkillInitDTO(int index, ArrayList arrayList)
    {
        this.index = index;
        angle = (float)arrayList[0];
        area = (float)arrayList[1];
        range = (float)arrayList[2];
        width = (float)arrayList[3];
    }

    public override string ToString()
    {
        return "skill " + index + ", angle: " + angle + ", area: " + area + ", range: " + range + ", width: " + width;
    }
}
