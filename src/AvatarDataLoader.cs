/*
 * Requests one avatar's characters from the master server and hands them to a callback once the
 * reply for that avatar arrives.
 */
using System;
using System.Collections.Generic;

public class AvatarDataLoader
{
    private string m_avatarName;
    private AvatarShowCommand avatarshowCommand;
    Action<List<CharacterDTO>> m_requestCallback;

    public AvatarDataLoader(string avatarName)
    {
        m_avatarName = avatarName;

        avatarshowCommand = new AvatarShowCommand(avatarName);
    }
    

    public void Reload(Action<List<CharacterDTO>> callback)
    {
        m_requestCallback = callback;
        // Subscribing before sending means the reply is handled even if it comes back quickly.
        ComEventSystem.OnAvatarShow += OnAvatarReload;
        NetworkClientManager.Instance.SendCommandServer(ServerType.Master, avatarshowCommand);
    }

    private void OnAvatarReload(ComAvatarShowDTO avatarShowDTO)
    {
        // Replies for other avatars are ignored, and the handler stays subscribed until its own
        // avatar's reply arrives.
        if (avatarShowDTO.avatarName != m_avatarName)
        {
            return;
        }
        ComEventSystem.OnAvatarShow -= OnAvatarReload;
        if (m_requestCallback != null)
        {
            m_requestCallback?.Invoke(avatarShowDTO.characters);
        }
        m_requestCallback = null;
    }

    
}
