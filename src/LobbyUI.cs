using UnityEngine;

/// <summary>
/// The lobby's UI root; Active(false) hides it (on logout).
/// </summary>
public class LobbyUI : MonoBehaviour
{
    private static LobbyUI _this;

    void Awake()
    {
        _this = this;
    }

    public static void Active(bool active)
    {
        if (_this != null)
        {
            _this.gameObject.SetActive(active);
        }
    }
}
