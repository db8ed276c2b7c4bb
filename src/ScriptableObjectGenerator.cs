/*
 * Declares a static generic CreateAsset method, limited to ScriptableObject types, that takes a
 * path.
 */
using UnityEditor;
using UnityEngine;

public class ScriptableObjectGenerator
{
    public static void CreateAsset<T>(string path) where T : ScriptableObject
    {
    }
}
