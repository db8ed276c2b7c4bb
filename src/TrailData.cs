/*
 * Side and duration for one trail activation, parsed from JSON by TrailEffectHandler.
 */
using System;

[Serializable]
public class TrailData
{
    public TrailEffect.TrailSideType side;
    public float seconds;

    public override string ToString()
    {
        return "side:  " + side.ToString() + ", seconds:  " + seconds.ToString();
    }
}
