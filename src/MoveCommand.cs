/*
 * Keeps an x, y, z position in a three-slot float ArrayList reported as a Move command; both
 * UpdateData overloads overwrite the slots in place.
 */
using System.Collections;
using Talteno.Development.SDK.Connectors.Implementations;

public class MoveCommand : INetworkCommand
{
	private ArrayList m_moveArrayList;
	
	public MoveCommand()
	{
		m_moveArrayList = new ArrayList()
		{
			0.0f, //x
			0.0f, //y
			0.0f, //z
		};
	}

	public void UpdateData(UnityEngine.Vector3 value)
	{
		m_moveArrayList[0] = value.x;
		m_moveArrayList[1] = value.y;
		m_moveArrayList[2] = value.z;
	}

	public void UpdateData(float x, float y, float z)
	{
		m_moveArrayList[0] = x;
		m_moveArrayList[1] = y;
		m_moveArrayList[2] = z;
	}

	#region IPacket Implementations
	public NetworkCommandType commandType
	{
		get
		{
			return NetworkCommandType.Move;
		}
	}
	#endregion

	#region INetworkCommand Implementations

	public ArrayList ToArrayList()
	{
		// Returns the live field, so a later UpdateData changes the list a caller already holds.
		return m_moveArrayList;
	}
	#endregion
}
