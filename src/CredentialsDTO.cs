using System;

/// <summary>
/// Saved with JsonUtility. token stays "" unless a login gave one, since LoginCommand sends a
/// token login whenever token is not "".
/// </summary>
[Serializable]
public class CredentialsDTO
{
    public string email = "";
    public string nick = "";
    public string pass = "";
    public string token = "";
    public int uid;

    /// <summary>
    /// Copies every field into target.
    /// </summary>
    public void Copy(CredentialsDTO target)
    {
        target.email = email;
        target.nick = nick;
        target.pass = pass;
        target.token = token;
        target.uid = uid;
    }

    public override string ToString()
    {
        return "uid: " + uid + ", nick: " + nick + ", email: " + email;
    }
}
