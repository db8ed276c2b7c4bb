/*
 * Receives an animation change for one world object. Update copies the world id, animation index
 * and speed, which must be boxed as int, short and float in that order.
 */
using System.Collections;
using UnityEngine;

public class ComAnimationDTO : IComDTO
{
    public int worldID;
    public short animationIndex;
    public float animationSpeed;

    public void Update(ArrayList arrayList)
    {
        this.worldID = (int)arrayList[0];
        this.animationIndex = (short)arrayList[1];
        this.animationSpeed = (float)arrayList[2];
    }
}
