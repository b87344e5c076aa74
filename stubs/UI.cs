// Stand-in for the Unity engine, not the engine itself: the UI types of UnityEngine.UI and TMPro
// that src/ calls.
using UnityEngine;

namespace UnityEngine
{
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        private float _value;
        public float minValue, maxValue = 1;

        /// <summary>Kept within minValue..maxValue.</summary>
        public float value
        {
            get => _value;
            set => _value = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace TMPro
{
    /// <summary>Text whose preferred size grows with the text: 10 units a character, 30 a line.</summary>
    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public float preferredWidth => 10 * (text ?? "").Length;
        public float preferredHeight => 30 * (text ?? "").Split('\n').Length;
    }
}
