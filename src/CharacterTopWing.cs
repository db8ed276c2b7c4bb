/*
 * Records the team identifier given to Init and exposes a map from short keys to GameObjects for
 * other code to read or fill.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Talteno.UI;
using Talteno.Utils;

public class CharacterTopWing : MonoBehaviour {
    public short teamID { get; private set; }
    [SerializeField]
    private Image m_image;
    public Dictionary<short, GameObject> character = new Dictionary<short, GameObject>();

    public void Init(short teamID) {
        this.teamID = teamID;
    }

    public void Add(short characterID) {

    }

    public void Remove(INetworkObject networkObject) { }
}
