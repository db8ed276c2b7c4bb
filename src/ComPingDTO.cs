using System.Collections;
using UnityEngine;

/// <summary>
/// Update reads the server's echo of [serverType, fileTime].
/// </summary>
public class ComPingDTO : IComDTO
{
    public ServerType serverType;
    public long fileTime;

    public void Update(ArrayList arrayList)
    {
        serverType = (ServerType)(int)arrayList[0];
        fileTime = (long)arrayList[1];
    }

    public override string ToString()
    {
        return "serverType: " + serverType.ToString() + " , ticks: " + fileTime;
    }
}
