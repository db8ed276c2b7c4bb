using System.Collections;

/// <summary>
/// A server message payload; Update parses one raw payload into the fields of a reused instance.
/// </summary>
public interface IComDTO
{
    void Update(ArrayList arrayList);
}
