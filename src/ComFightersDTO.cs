/*
 * Keeps each fighter's info as a raw ArrayList, leaving interpretation to the code that reads it.
 */
using System.Collections;
using System.Text;

[System.Serializable]
public class ComFightersDTO : IComDTO
{
    private StringBuilder stringBuilder = new StringBuilder();
    public ArrayList[] avatarsInfos;

    public void Update(ArrayList arrayList)
    {
        // Each call replaces the array with a new one sized to the payload. Any element that is
        // not an ArrayList becomes null through the as cast.
        avatarsInfos = new ArrayList[arrayList.Count];
        for (int i = 0; i < arrayList.Count; ++i)
        {
            avatarsInfos[i] = arrayList[i] as ArrayList;
        }
    }

    public override string ToString()
    {
        stringBuilder.Clear();
        // Needs an earlier Update, because avatarsInfos is null until then. Null entries print as
        // empty lines.
        foreach (ArrayList arrayList in avatarsInfos)
        {
            stringBuilder.AppendLine(arrayList?.ToString());
        }
        return stringBuilder.ToString();
    }
}
