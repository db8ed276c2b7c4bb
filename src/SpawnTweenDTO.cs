using System.Collections;

/// <summary>
/// Spawn animation data of a spawned asset: its duration and the raw tween data.
/// </summary>
public class SpawnTweenDTO
{
    public float duration;
    public ArrayList tweenData;

    public SpawnTweenDTO(float duration, ArrayList tweenData)
    {
        this.duration = duration;
        this.tweenData = tweenData;
    }

    public override string ToString()
    {
        return "duration: " + duration + ", tweenData: " + tweenData.Count;
    }
}
