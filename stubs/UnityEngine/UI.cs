// Stand-in for Unity's engine: the UI components and events that the scripts use.
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) { calls += call; }

        public void Invoke() { calls?.Invoke(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
        /// <summary>
        /// Reads the Image on the button's own object here, whereas Unity returns the button's
        /// target graphic cast to Image.
        /// </summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class Slider : MonoBehaviour
    {
        float current;
        float max = 1;

        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        public float value { get { return current; } set { current = System.Math.Clamp(value, 0, max); } }
    }
}
