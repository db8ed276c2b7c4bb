/*
 * Builds the Login payload from a server version plus either email and password or a token. The
 * loginType field picks which shape ToArrayList returns, and it is set by the constructors or by
 * the loginData setter.
 */
using System.Collections;
using UnityEngine;

public class LoginCommand : INetworkCommand
{
    public string serverVersion;
    public LoginType loginType;

    public CredentialsDTO loginData
    {
        get => _loginData;
        set
        {
            _loginData = value;
            // Any token other than the empty string selects Token; otherwise EmailPass is used.
            loginType = _loginData.token != string.Empty ? LoginType.Token : LoginType.EmailPass;
        }
    }

    public LoginCommand(string serverVersion, string email, string pass)
    {
        this.serverVersion = serverVersion;
        loginType = LoginType.EmailPass;
        // The _loginData initializer runs before constructor bodies, so this writes into a fresh
        // CredentialsDTO.
        loginData.email = email;
		loginData.pass = pass;
    }

    public LoginCommand(string serverVersion, string token)
	{
        this.serverVersion = serverVersion;
        loginType = LoginType.Token;
        loginData.token = token;
    }

    public LoginCommand(string serverVersion, CredentialsDTO loginData)
    {
        this.serverVersion = serverVersion;
        // Goes through the setter, so loginType follows the token.
        this.loginData = loginData;
    }

    private CredentialsDTO _loginData = new CredentialsDTO();

    public NetworkCommandType commandType => NetworkCommandType.Login;

    public ArrayList ToArrayList()
    {
        Logger.Log(ToString());
        // EmailPass gives [version, "EmailPass", email, pass]; any other type gives [version, type
        // name, token].
        if (loginType == LoginType.EmailPass)
        {
            var list = new ArrayList();
            list.Add(serverVersion);
            list.Add(loginType.ToString());
            list.Add(loginData.email);
            list.Add(loginData.pass);
            return list;
        }
        else
        {
            var list = new ArrayList();
            list.Add(serverVersion);
            list.Add(loginType.ToString());
            list.Add(loginData.token);
            return list;
        }
    }

    public override string ToString()
    {
        return $"serverVersion: {serverVersion}| " +
            $"loginType: {loginType.ToString()}| " +
            $"loginData: {loginData.ToString()}";
    }

}
