/*
 * Names the world object to remove; Update reads its id from the first element.
 */
using System.Collections;
using UnityEngine;

public class ComRemoveWorldObjectDTO : IComDTO
{
    public int wid;

    public void Update(ArrayList arrayList)
    {
        wid = (int)arrayList[0];
    }
}
