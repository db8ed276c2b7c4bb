/*
 * Declares the option enums, two progress callback delegates and two interfaces for combining
 * meshes and baking texture atlases. The enums select logging verbosity, validation depth, output
 * target, which objects to combine, renderer kind, texture tiling treatment, lightmap UV handling
 * and atlas packing algorithm. TextureBlender works per material and per shader texture property,
 * adjusting pixel colors and non-texture material values. MBVersionInterface puts version queries
 * and GameObject, mesh, renderer, bone and blend-shape operations behind one interface.
 */
using System;
using UnityEngine;

namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Values rise with verbosity, from none at 0 to trace at 5.
    /// </summary>
    public enum MB2_LogLevel
    {
        none,
        error,
        warn,
        info,
        debug,
        trace
    }

    public enum MB2_ValidationLevel
    {
        none,
        quick,
        robust
    }

    public delegate void ProgressUpdateDelegate(string msg, float progress);
    /// <summary>
    /// Takes the same arguments as ProgressUpdateDelegate but returns a bool to whoever invokes it.
    /// </summary>
    public delegate bool ProgressUpdateCancelableDelegate(string msg, float progress);


    public enum MB_OutputOptions
    {
        bakeIntoPrefab,
        bakeMeshsInPlace,
        bakeTextureAtlasesOnly,
		bakeIntoSceneObject
    }

    public enum MB_ObjsToCombineTypes
    {
        prefabOnly,
        sceneObjOnly,
        dontCare
    }

    public enum MB_RenderType
    {
        meshRenderer,
        skinnedMeshRenderer
    }

    public enum MB_TextureTilingTreatment
    {
        none,
        considerUVs,
        edgeToEdgeX,
        edgeToEdgeY,
        edgeToEdgeXY,
        /// <summary>
        /// unknown sits last at 5, after none and the four tiling modes.
        /// </summary>
        unknown
    }

    public enum MB2_LightmapOptions
    {
        preserve_current_lightmapping,
        ignore_UV2,
        copy_UV2_unchanged,
        generate_new_UV2_layout,
        copy_UV2_unchanged_to_separate_rects
    }

    /// <summary>
    /// Resembles MB_OutputOptions but orders its members differently, so converting between the two
    /// by number mixes them up: bakeIntoPrefab is 0 there and 2 here, and bakeIntoSceneObject is 3
    /// there and 0 here.
    /// </summary>
    public enum MB2_OutputOptions
    {
        bakeIntoSceneObject,
        bakeMeshAssetsInPlace,
        bakeIntoPrefab
    }

    public enum MB2_PackingAlgorithmEnum
    {
        UnitysPackTextures,
        MeshBakerTexturePacker,
        MeshBakerTexturePacker_Fast,
        MeshBakerTexturePacker_Horizontal,
        MeshBakerTexturePacker_Vertical
    }

    /// <summary>
    /// DoesShaderNameMatch tells which shaders an implementation covers; the other methods alter
    /// single pixel colors per texture property, compare or copy non-texture material values, and
    /// give a color for a property without a texture.
    /// </summary>
    public interface TextureBlender
    {
        bool DoesShaderNameMatch(String shaderName);
        void OnBeforeTintTexture(Material sourceMat, string shaderTexturePropertyName);
        Color OnBlendTexturePixel(string shaderPropertyName, Color pixelColor);
        bool NonTexturePropertiesAreEqual(Material a, Material b);
        void SetNonTexturePropertyValuesOnResultMaterial(Material resultMaterial);
        Color GetColorIfNoTexture(Material m, ShaderTextureProperty texPropertyName);
    }

    /// <summary>
    /// Pairs version queries with mesh, GameObject, renderer and blend-shape operations, so each
    /// operation can be implemented to suit the engine version in use.
    /// </summary>
    public interface MBVersionInterface
    {
        string version();
        int GetMajorVersion();
        int GetMinorVersion();
        bool GetActive(GameObject go);
        void SetActive(GameObject go, bool isActive);
        void SetActiveRecursively(GameObject go, bool isActive);
        UnityEngine.Object[] FindSceneObjectsOfType(System.Type t);
        bool IsRunningAndMeshNotReadWriteable(Mesh m);
        Vector2[] GetMeshUV3orUV4(Mesh m, bool get3, MB2_LogLevel LOG_LEVEL);
        void MeshClear(Mesh m, bool t);
        void MeshAssignUV3(Mesh m, Vector2[] uv3s);
        void MeshAssignUV4(Mesh m, Vector2[] uv4s);
        Vector4 GetLightmapTilingOffset(Renderer r);
        Transform[] GetBones(Renderer r);
        void OptimizeMesh(Mesh m);
        int GetBlendShapeFrameCount(Mesh m, int shapeIndex);
        float GetBlendShapeFrameWeight(Mesh m, int shapeIndex, int frameIndex);
        void GetBlendShapeFrameVertices(Mesh m, int shapeIndex, int frameIndex, Vector3[] vs, Vector3[] ns, Vector3[] ts);
        void ClearBlendShapes(Mesh m);
        void AddBlendShapeFrame(Mesh m, String nm, float wt, Vector3[] vs, Vector3[] ns, Vector3[] ts);
        int MaxMeshVertexCount();
        void SetMeshIndexFormatAndClearMesh(Mesh m, int numVerts, bool vertices, bool justClearTriangles);
    }
}
