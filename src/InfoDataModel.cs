/*
 * Holds the player's world-object info and notifies listeners whenever it is assigned; Initialize
 * does nothing but finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class InfoDataModel : IInitializable
{
    public Action<WorldCharacterObjectInfoDTO> OnPlayerWorldInfoChange;

    private WorldCharacterObjectInfoDTO _playerWoInfo;
    public WorldCharacterObjectInfoDTO playerWoInfo
    {
        get
        {
            return _playerWoInfo;
        }
        set
        {
            // A null assignment keeps the previous value, yet the event still fires with that
            // previous value; a non-null value is stored as a clone.
            if (value != null)
            {
                _playerWoInfo = value.Clone();
                Logger.Log("Init player info",_playerWoInfo, _playerWoInfo.teamID);
            }
            OnPlayerWorldInfoChange?.Invoke(_playerWoInfo);
        }
    }

    public IEnumerator Initialize(ComInitDTO initData)
    {

        yield return true;
    }
}
