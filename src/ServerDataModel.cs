/*
 * Provides the master server settings, read lazily from ServerConfig, and world server settings
 * that raise OnWorldServerDataReceived whenever they are assigned.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ServerDataModel: IInitializable
{
    public Action<ServerSettings> OnWorldServerDataReceived;

	private ServerSettings _masterServerSettings;

    private ServerSettings _worldServerSettings;


    public ServerSettings masterServerSettings
    {
        get
        {
			if (_masterServerSettings == null)
            {
				_masterServerSettings = ServerConfig.get();
			}

			return _masterServerSettings;
		}
	}

    public ServerSettings worldServerSettings
    {
        get
        {
			return _worldServerSettings;
        }
        set
        {
            _worldServerSettings = value;
            // Fires on every assignment, including null or unchanged values.
            OnWorldServerDataReceived?.Invoke(_worldServerSettings);
        }
    }


    public IEnumerator Initialize(ComInitDTO initData)
    {
        // Yielding the property forces the lazy master settings load during initialization.
        yield return masterServerSettings;
    }
}
