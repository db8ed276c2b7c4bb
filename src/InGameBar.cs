/*
 * Keeps one avatar indicator per world id for characters in the match, placed under the red area
 * for team 1 and under the blue area for any other team. Characters arrive through the network
 * objects manager's added event and leave through the remove-object event. Both handlers are bound
 * in Awake and released in OnDestroy, which also empties both team areas.
 */
using System;
using System.Text;
using Talteno.Extensions;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InGameBar : MonoBehaviour
{
    public InGameAvatarIndicator avatarIndicatorPrefab;

    public Transform blueTeamArea;
    public Transform redTeamArea;

    public Counter counter;
    public TextMeshProUGUI redPoints;
    public TextMeshProUGUI bluePoints;

    private Dictionary<int, InGameAvatarIndicator> m_avatars = new Dictionary<int, InGameAvatarIndicator>();
    public RoundIndicator roundsIndicator;

    private StringBuilder m_stringBuilder = new StringBuilder();

    private int m_tmpWID;
    private Action<ComRemoveWorldObjectDTO> m_onRemoveObject;

    void Awake()
    {
        NetworkObjectsManager.OnCharatcerAdded += AddCharacter;
        // The lambda is stored in m_onRemoveObject so that the same delegate instance can be
        // unsubscribed in OnDestroy.
        ComEventSystem.OnRemoveObject += m_onRemoveObject = comRemoveObject => Remove(comRemoveObject.wid);
    }

    public void AddCharacter(INetworkCharacterObject characterObject)
    {
        m_tmpWID = characterObject.worldObjectInfo.worldID;

        m_stringBuilder.Remove(0, m_stringBuilder.Length);
        // The indicator's name becomes user name, world id and team id joined by "|", for example
        // "name|42|1".
        m_stringBuilder.Append(characterObject.worldObjectInfo.userName).Append("|").Append(m_tmpWID).Append("|").Append(characterObject.worldObjectInfo.teamID);

        // Dictionary.Add throws if the same world id is added twice without a Remove in between.
        m_avatars.Add(m_tmpWID, Instantiate(avatarIndicatorPrefab, characterObject.worldObjectInfo.teamID == 1 ? redTeamArea : blueTeamArea));
        m_avatars[m_tmpWID].Create(m_tmpWID, GetPlayerSprite(characterObject.worldObjectInfo.avatarID), m_stringBuilder.ToString());
    }

    public void Remove(int wid)
    {
        if (!m_avatars.ContainsKey(wid))
        {
            return;
        }

        Destroy(m_avatars[wid].gameObject);
        m_avatars.Remove(wid);
    }

    protected Sprite GetPlayerSprite(string id) {
        // Uses the part of the avatar id before the first underscore, so "knight_02" loads
        // Images/Characters/knight. An id with no underscore makes IndexOf return -1, and
        // Substring then throws.
        return Resources.Load<Sprite>("Images/Characters/" + id.Substring(0, id.IndexOf('_')));
    }

    void OnDestroy()
    {
        NetworkObjectsManager.OnCharatcerAdded -= AddCharacter;
        ComEventSystem.OnRemoveObject -= m_onRemoveObject;
        blueTeamArea.DestroyChildren();
        redTeamArea.DestroyChildren();
        m_avatars.Clear();
    }

    private void SetPoints(int teamID, string points)
    {
        if (teamID == 1)
        {
            redPoints.text = points;
        }
        else
        {
            bluePoints.text = points;
        }
    }
}
