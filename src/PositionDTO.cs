using UnityEngine;

/// <summary>
/// Position of a world object; rotation holds the yaw as (0, rot, 0).
/// </summary>
public class PositionDTO
{
    public int worldID;
    public Vector3 position;
    public Vector3 rotation;
    public short state;

    public void SetData(int wid, float x, float y, float z, short rot, short state)
    {
        worldID = wid;
        position = new Vector3(x, y, z);
        rotation = new Vector3(0, rot, 0);
        this.state = state;
    }
}
