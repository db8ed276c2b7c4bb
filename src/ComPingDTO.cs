using System.Collections;
using UnityEngine;

/// <summary>
/// Update reads nothing; the fields are set elsewhere.
/// </summary>
public class ComPingDTO : IComDTO
{
    public ServerType serverType;
    public long fileTime;

    public void Update(ArrayList arrayList)
    {
    }

    public override string ToString()
    {
        return "serverType: " + serverType.ToString() + " , ticks: " + fileTime;
    }
}
