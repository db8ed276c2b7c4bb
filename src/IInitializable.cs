using System.Collections;

/// <summary>
/// A coroutine run to its end before the next one starts; initData may be null.
/// </summary>
public interface IInitializable
{
    IEnumerator Initialize(ComInitDTO initData);
}
