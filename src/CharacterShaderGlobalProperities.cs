/*
 * Copies the inspector values for the power-up rim and the Frac and Sin line effects into global
 * shader floats every frame, so all shaders reading those global names see the same values.
 */
using  UnityEngine;
/// <summary>
/// ExecuteInEditMode makes Update run in the editor as well, so edited values are pushed without
/// entering play mode.
/// </summary>
[ExecuteInEditMode]
public class CharacterShaderGlobalProperities : MonoBehaviour {

    [Header("Power Up Effect")]
    public float RimPower = 3f;
    public float FracLines = 0.1f;
    public float FracLinesAmplitude = 0f;
    public float FracLinesIntensity = 0.5f;
    public float FracLinesSpeed =0;

    public float SinLines = 3f;
    public float SinLinesAmplitude = -0.63f;
    public float SinLinesIntensity = 0.5f;
    public float SinLinesSpeed = 6.5f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Each string must match the property name the shaders read, or the value is set but never
        // used.
        Shader.SetGlobalFloat("_PowerUPRimPower",RimPower);

        Shader.SetGlobalFloat("_FracLines", FracLines);
        Shader.SetGlobalFloat("_FracAmplitude", FracLinesAmplitude);
        Shader.SetGlobalFloat("_FracLinesIntensity", FracLinesIntensity);
        Shader.SetGlobalFloat("_FracSpeed", FracLinesSpeed);

        Shader.SetGlobalFloat("_SinLines", SinLines);
        Shader.SetGlobalFloat("_SinAmplitude", SinLinesAmplitude);
        Shader.SetGlobalFloat("_SinSpeed", SinLinesSpeed);
        Shader.SetGlobalFloat("_SinLinesIntensity", SinLinesIntensity);

    }
}
