/*
 * Reports the cooldown for one button, received in milliseconds and also offered in seconds.
 */
using System.Collections;
using UnityEngine;

public class ComCoolDownDTO : IComDTO
{
    public short buttonID;
    public int milis;

    /// <summary>
    /// Uses float division, so 1500 milliseconds gives 1.5 seconds rather than 1.
    /// </summary>
    public float seconds
    {
        get { return milis / 1000f; }
    }

    public void Update(ArrayList arrayList)
    {
        this.buttonID = (short)arrayList[0];
        this.milis = (int)arrayList[1];
    }

    public override string ToString()
    {
        return "ButtonID: " + buttonID +
            ", Milis: " + milis +
            ", Seconds" + seconds;
    }
}
