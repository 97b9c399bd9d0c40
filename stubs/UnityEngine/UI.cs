// Stand-in of UnityEngine.UI (Image, Button, Slider) and of TextMesh Pro's TextMeshProUGUI: they keep
// what the scripts set, and nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    /// <summary>The value is kept within minValue..maxValue.</summary>
    public class Slider : Behaviour
    {
        private float min;
        private float max = 1f;
        private float current;

        public float minValue
        {
            get => min;
            set { min = value; this.value = current; }
        }

        public float maxValue
        {
            get => max;
            set { max = value; this.value = current; }
        }

        public float value
        {
            get => current;
            set => current = value < min ? min : value > max ? max : value;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
        public UnityEngine.Color color = new UnityEngine.Color(1, 1, 1);
    }
}
