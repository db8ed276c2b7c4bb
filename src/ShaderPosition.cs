/*
 * Publishes this object's world position as the global shader vector _Position every frame, in
 * edit mode as well as in play mode.
 */
using UnityEngine;

[ExecuteInEditMode] 
public class ShaderPosition : MonoBehaviour
{
    void Update()
    {
        Shader.SetGlobalVector("_Position", transform.position);
    }
}
