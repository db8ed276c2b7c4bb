// Stand-in for UnityEngine.UI.Graphic and Image (Unity UI package), for running without Unity.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        /// <summary>The alpha CrossFadeAlpha last asked for; it is applied at once.</summary>
        public float crossFadeAlpha { get; private set; } = 1f;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            crossFadeAlpha = alpha;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}
