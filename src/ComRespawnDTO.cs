/*
 * Reports a respawn as [wid, animationID]. A null payload is ignored and the old values stay.
 */
using System.Collections;
using UnityEngine;


public class ComRespawnDTO : IComDTO
{
    public int wid;
    public short animationID;

    public void Update(ArrayList arrayList)
    {
        if (arrayList != null)
        {
            wid = (int)arrayList[0];
            animationID = (short)arrayList[1];
        }
    }
}
