// Stand-in for Unity's UI (Image, Slider) and TextMesh Pro (TMP_Text, TMP_InputField); written from
// the project's calls, not from their source. Nothing is drawn.
namespace UnityEngine.UI {
    public class Image : MonoBehaviour {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    /// <summary>
    /// Keeps its value within minValue..maxValue.
    /// </summary>
    public class Slider : MonoBehaviour {
        public float minValue;
        public float maxValue = 1;
        float stored;
        public float value {
            get => Mathf.Clamp(stored, minValue, maxValue);
            set => stored = Mathf.Clamp(value, minValue, maxValue);
        }
    }
}

namespace TMPro {
    public class TMP_Text : UnityEngine.MonoBehaviour {
        public string text;
    }

    public class TMP_InputField : UnityEngine.MonoBehaviour {
        public string text;
    }
}
