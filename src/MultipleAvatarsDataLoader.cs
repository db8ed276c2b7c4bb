/*
 * Reloads a list of avatars and calls one callback once every avatar has reported its reload,
 * counting completions in m_modelsLoaded.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Multiple avatars data loader
/// </summary>
public class MultipleAvatarsDataLoader
{
    private Action<List<AvatarData>> m_callback;

    private int m_modelsLoaded ;

    private List<AvatarData> m_avatarsList;

    public void ReloadAllAvatars(List<AvatarData> avatarDatas, Action<List<AvatarData>> onCompleteCallback)
    {
        m_avatarsList = avatarDatas;
        m_modelsLoaded = 0;
        m_callback = onCompleteCallback;

        for (int i = 0; i < m_avatarsList.Count; i++)
        {
            m_avatarsList[i].OnReloaded += OnAvatarReloaded;
            m_avatarsList[i].Reload();
        }
    }

    private void OnAvatarReloaded(AvatarData avatarData)
    {
        avatarData.OnReloaded -= OnAvatarReloaded;
        m_modelsLoaded++;
        // The check runs only inside a reload callback, so an empty list never triggers the
        // completion callback.
        if (m_modelsLoaded == m_avatarsList.Count)
        {
            m_callback?.Invoke(m_avatarsList);
            m_callback = null;
        }
    }
}
