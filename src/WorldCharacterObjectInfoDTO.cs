using System.Collections;

/// <summary>
/// One character of the world, from a woInfo row. avatarID is a character id "model_skin_var".
/// </summary>
public class WorldCharacterObjectInfoDTO
{
    public int worldID;
    public int userID;
    public string userName;
    public int teamID;
    public string avatarID;
    public PositionDTO position = new PositionDTO();

    /// <summary>
    /// Layout: [int wid, int uid, string userName, int teamID (1 red, 2 blue), string avatarID,
    /// float x, float y, float z, short rotation, short state].
    /// </summary>
    public void SetData(ArrayList arrayList)
    {
        worldID = (int)arrayList[0];
        userID = (int)arrayList[1];
        userName = (string)arrayList[2];
        teamID = (int)arrayList[3];
        avatarID = (string)arrayList[4];
        position.SetData(worldID, (float)arrayList[5], (float)arrayList[6], (float)arrayList[7], (short)arrayList[8], (short)arrayList[9]);
    }

    public WorldCharacterObjectInfoDTO Clone()
    {
        var clone = (WorldCharacterObjectInfoDTO)MemberwiseClone();
        clone.position = new PositionDTO { worldID = position.worldID, position = position.position, rotation = position.rotation, state = position.state };
        return clone;
    }

    public override string ToString()
    {
        return "wid: " + worldID + ", uid: " + userID + ", name: " + userName + ", team: " + teamID + ", avatar: " + avatarID;
    }
}
