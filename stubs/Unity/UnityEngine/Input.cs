// Stand-in for UnityEngine.Input (Unity engine), for running without Unity: the host sets the mouse.
namespace UnityEngine
{
    public static class Input
    {
        static bool leftButton;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) => button == 0 && leftButton;

        /// <summary>Host: the mouse position in screen pixels and whether the left button is held.</summary>
        public static void SetMouse(Vector3 position, bool leftDown)
        {
            mousePosition = position;
            leftButton = leftDown;
        }
    }
}
