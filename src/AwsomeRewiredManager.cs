using UnityEngine;

/// <summary>
/// The input wrapper: the host's move axes go into moveAxis, which reads zero while input is not
/// active. UnbindAll (at the end of a match) turns input off.
/// </summary>
public class AwsomeRewiredManager : Singleton<AwsomeRewiredManager>
{
    public bool active;

    private Vector2 _moveAxis;

    public Vector2 moveAxis
    {
        get { return active ? _moveAxis : Vector2.zero; }
        set { _moveAxis = value; }
    }

    public void UnbindAll()
    {
        active = false;
        _moveAxis = Vector2.zero;
    }
}
