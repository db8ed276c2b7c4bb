using System.Collections;

/// <summary>
/// A client message: commandType.ToString() is the message name, ToArrayList() the payload.
/// </summary>
public interface INetworkCommand
{
    NetworkCommandType commandType { get; }
    ArrayList ToArrayList();
}
