/*
 * Unpacks one attack notice from a server ArrayList into typed fields and renders them for logs.
 * The constructor reads six positional elements, so both the order and the boxed types in the
 * payload must match exactly.
 */
using System.Collections;
using UnityEngine;

public class AttackedDataDTO
{
    public enum AttackType
    {
        Undefined,
        NinjaGhost
    }

    public int wid;
    public int attackerWid;
    public short animationID;
    public short strength;
    public short health;
    public AttackType attackType;

    /// <summary>
    /// Layout is [wid, attackerWid, animationID, strength, health, attackType]. Unboxing needs the
    /// exact boxed type, so an element boxed as a different numeric type throws
    /// InvalidCastException.
    /// </summary>
    public AttackedDataDTO(ArrayList arayList)
    {
        wid = (int)arayList[0];
        attackerWid = (int)arayList[1];
        animationID = (short)arayList[2];
        strength = (short)arayList[3];
        health = (short)arayList[4];
        // The type arrives as a short and is cast onto the enum: 0 is Undefined and 1 is
        // NinjaGhost.
        attackType = (AttackType)(short)arayList[5];
    }

    public override string ToString()
    {
        return
            "[AttackedDataDTO] " +
            "wid: " + wid +
            ", animationID:" + animationID +
            ", strength:" + strength +
            ", health" + health +
            ", attackType" + attackType;
    }
}
