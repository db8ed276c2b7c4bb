/*
 * Exposes the inherited active flag under the name owned, with reads and writes passing straight
 * through.
 */
using UnityEngine;

public class UIStar : ImageActiveInactive
{
    public bool owned
    {
        get{
            return active;
        }
        set{
            active = value;
        }
    }
}
