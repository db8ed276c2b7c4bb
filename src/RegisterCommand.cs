/*
 * Builds a four-slot ArrayList for a Register command: nick, email and password, then the country
 * id, which stays 0 when countryDTO is null.
 */
using System.Collections;
using Talteno.Development.SDK.Connectors.Implementations;

public class RegisterCommand : INetworkCommand
{
	private ArrayList _registerArrayList;

	public RegisterCommand(CredentialsDTO credentials, CountryDTO countryDTO)
	{
		_registerArrayList = new ArrayList(4);
		// Placeholders come first because the constructor's 4 is only capacity and the ArrayList
		// indexer cannot assign past Count.
		_registerArrayList.Add("");
		_registerArrayList.Add("");
		_registerArrayList.Add("");
		_registerArrayList.Add(0);
		_registerArrayList[0] = credentials.nick;
		_registerArrayList[1] = credentials.email;
		_registerArrayList[2] = credentials.pass;

		if (countryDTO != null)
		{
			_registerArrayList[3] = countryDTO.id;
		}
	}

	#region IPacket Implementations
	public NetworkCommandType commandType
	{
		get
		{
			return NetworkCommandType.Register;
		}
	}
	#endregion

	#region INetworkCommand Implementations
	public ArrayList ToArrayList()
	{
		return _registerArrayList;
	}
	#endregion

}
