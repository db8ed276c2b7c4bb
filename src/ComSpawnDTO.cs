using System.Collections;
using UnityEngine;

public class ComSpawnDTO : IComDTO
{
    private ArrayList m_positionData;

    /// <summary>
    /// Unique object id
    /// </summary>
    public int worldID;
    /// <summary>
    /// Asset name
    /// </summary>
    public string assetName;
    /// <summary>
    /// Position of spawned object
    /// </summary>
    public Vector3 position = Vector3.zero;
    /// <summary>
    /// Rotation of spawned object
    /// </summary>
    public float rotation;
    /// <summary>
    /// Spawn animation data
    /// If spawnTween is null, object will spawn immediately
    /// </summary>
    public SpawnTweenDTO spawnTween;

    /// <summary>
    /// Layout: [worldID, assetName, [x, y, z, rotation], tween data, duration]. The last two are
    /// present only when the list has exactly five elements.
    /// </summary>
    public void Update(ArrayList arrayList)
    {
        worldID = (int)arrayList[0];
        assetName = (string)arrayList[1];
        m_positionData = (ArrayList)arrayList[2];

        position.x = (float)m_positionData[0];
        position.y = (float)m_positionData[1];
        position.z = (float)m_positionData[2];
        // Rotation arrives as a short and is stored as a float.
        rotation = (short)m_positionData[3];

        if (arrayList.Count == 5)
        {
            // Note the order: element 4 is passed first, as a float, and element 3 second, as an
            // ArrayList.
            spawnTween = new SpawnTweenDTO((float)arrayList[4], (ArrayList)arrayList[3]);
        }
        else
        {
            spawnTween = null;
        }

    }

    public override string ToString()
    {
        return "worldID: " + worldID +
            ", assetName: " + assetName +
            ", position: " + position +
            ", rotation: " + rotation +
            ", spawnTween: " + (spawnTween == null ? "null" : spawnTween.ToString());
    }
}
