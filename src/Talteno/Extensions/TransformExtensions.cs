using UnityEngine;

namespace Talteno.Extensions
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Children go at the end of the frame, as Destroy does.
        /// </summary>
        public static void DestroyChildren(this Transform transform)
        {
            foreach (Transform child in transform)
            {
                Object.Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Turns an input axis into a ground direction relative to the given transform (the camera):
        /// y goes along its forward and x along its right, both flattened on the ground, so the
        /// length of the input is kept.
        /// </summary>
        public static Vector3 RelativeDirectionV3(this Transform transform, Vector2 input)
        {
            Vector3 forward = transform.forward;
            forward.y = 0;
            Vector3 right = transform.right;
            right.y = 0;
            return forward.normalized * input.y + right.normalized * input.x;
        }
    }
}
