// Stand-in for UnityEngine.EventSystems (Unity engine: EventSystem, PointerEventData, IPointerClickHandler), for running without Unity.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// current is the last enabled EventSystem; when there is none, one is made on a
    /// DontDestroyOnLoad object. The host sets PointerOverGameObject when the pointer is over UI.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        static EventSystem s_Current;

        /// <summary>Host hook: what IsPointerOverGameObject answers (default false).</summary>
        public static bool PointerOverGameObject;

        public static EventSystem current
        {
            get
            {
                if (s_Current == null)
                {
                    var go = new GameObject("EventSystem");
                    DontDestroyOnLoad(go);
                    s_Current = go.AddComponent<EventSystem>();
                }
                return s_Current;
            }
            set { s_Current = value; }
        }

        void OnEnable() { s_Current = this; }

        public bool IsPointerOverGameObject() { return PointerOverGameObject; }
    }

    public class PointerEventData
    {
        public Vector2 delta;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
