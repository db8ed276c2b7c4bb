/*
 * Holds the player's login credentials and login state, and saves or restores them between
 * sessions as Base64-encoded JSON in PlayerPrefs. Initialize subscribes to login success, which
 * fills nick, token and uid and marks the player logged in, and to login error, which clears the
 * flag. The keep-logged-in choice is also stored in PlayerPrefs and decides whether the password
 * is saved.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class CredentialsDataModel : IInitializable
{
    public const string KEEP_ME_LOGGED_IN = "KeepMeLoggedIn";
    public const string CREDENTIALS = "Credentials";

    private bool _isLoggedIn = false;
    public bool isLoggedIn { get { return _isLoggedIn; } private set { _isLoggedIn = value; } }

    private CredentialsDTO _credentials;
    public CredentialsDTO credentials
    {
        get
        {
            // Created on first read, so this getter never returns null, even after null was
            // assigned.
            if (_credentials == null)
            {
                _credentials = new CredentialsDTO();
            }
            return _credentials;
        }
        set
        {
            _credentials = value;
        }
    }

    public bool keepLoggedIn
    {
        get
        {
            // Defaults to 1 when the key was never written, so keep-logged-in starts switched on.
            return PlayerPrefs.GetInt(KEEP_ME_LOGGED_IN, 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(KEEP_ME_LOGGED_IN, value ? 1 : 0);
        }
    }


    public CredentialsDTO RestoreCredentials()
    {
        if (PlayerPrefs.HasKey(CREDENTIALS) == false)
        {
            return null;
        }

        // Base64 decoding sits outside the try, so a malformed stored string throws here, while
        // bad JSON only logs and returns null.
        byte[] bytes = Convert.FromBase64String(PlayerPrefs.GetString(CREDENTIALS));
        CredentialsDTO dto = null;
        try
        {
            dto = JsonUtility.FromJson<CredentialsDTO>(System.Text.Encoding.UTF8.GetString(bytes));
        }
        catch (Exception e)
        {
            Logger.Log("Restoring Credentials failed: " + e.Message);
        }

        Logger.Log(dto);
        return dto;
    }

    public void RemoveStoredCredentials()
    {
        Logger.Log("RemoveStoredCredentials");
        _credentials = new CredentialsDTO();
        PlayerPrefs.DeleteKey(CREDENTIALS);
        // Clears both the in-memory credentials and the stored key.
        CredentialsController.Restore();
    }

    public void SaveCredentials()
    {
        CredentialsDTO storage = new CredentialsDTO();
        credentials.Copy(storage);
        // The token is blanked so only the other fields are saved between sessions, and the
        // password is kept only while keep-logged-in is on.
        storage.token = "";
        if (keepLoggedIn == false)
            storage.pass = "";
        Logger.Log(storage);
        string json = JsonUtility.ToJson(storage);
        string base64Json = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        PlayerPrefs.SetString(CREDENTIALS, base64Json);
    }

    public IEnumerator Initialize(ComInitDTO initData)
    {
        ComEventSystem.OnLoginSuccess += (ComLoginDTO data) =>
        {
            credentials.nick = data.nick;
            credentials.token = data.token;
            credentials.uid = data.uid;
            isLoggedIn = true;
        };

        ComEventSystem.OnLoginError += (string data) =>
        {
            isLoggedIn = false;
        };

        yield return true;
    }
}
