using UnityEngine;

/// <summary>
/// A named shader property value, a float or a Color.
/// </summary>
public class ShaderPropValue
{
    public string name;
    public object value;

    public ShaderPropValue(string name, Color value)
    {
        this.name = name;
        this.value = value;
    }

    public ShaderPropValue(string name, double value)
    {
        this.name = name;
        this.value = (float)value;
    }
}
