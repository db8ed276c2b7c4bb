// Stand-in for UnityEngine.Camera (Unity engine), for running without Unity: a plain top-down projection.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Looks straight down: screen x grows with world x, screen y with world z, PixelsPerUnit pixels per
    /// world unit, the camera's x/z at the screen center; screen z is the depth below the camera.
    /// </summary>
    public class Camera : Behaviour
    {
        public const float PixelsPerUnit = 10f;
        static readonly List<Camera> registered = new List<Camera>();

        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main
        {
            get
            {
                registered.RemoveAll(c => c == null);
                return registered.Find(c => c.gameObject != null && c.isActiveAndEnabled);
            }
        }

        // Every instance is listed when made; queries skip destroyed, disabled and inactive ones.
        public Camera() { registered.Add(this); }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3((position.x - cam.x) * PixelsPerUnit + Screen.width / 2f,
                (position.z - cam.z) * PixelsPerUnit + Screen.height / 2f, cam.y - position.y);
        }

        /// <summary>A ray from the camera's height above the screen point, pointing straight down.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Ray(new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit + cam.x, cam.y,
                (position.y - Screen.height / 2f) / PixelsPerUnit + cam.z), Vector3.down);
        }
    }
}
