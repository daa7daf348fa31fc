// Stand-in for Unity's UI package (UnityEngine.UI): Graphic with its cross-fade, Text, Image,
// InputField and Slider.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        float from = 1, to = 1, start, duration;
        /// <summary>The alpha the graphic is drawn with now.</summary>
        public float alpha
        {
            get { return duration <= 0 || Time.time >= start + duration ? to : from + (to - from) * (Time.time - start) / duration; }
        }
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            from = this.alpha; to = alpha; start = Time.time; this.duration = duration;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class InputField : Behaviour
    {
        public string text = "";
        public bool interactable = true;
        /// <summary>Whether typing goes into this field.</summary>
        public bool isFocused;
        public Image image { get { return GetComponent<Image>(); } }
        public void ActivateInputField() { isFocused = true; }
        public void Select() { isFocused = true; }
    }

    public class Slider : Behaviour
    {
        public float minValue = 0;
        public float maxValue = 100;
        float _value;
        public float value { get { return _value; } set { _value = Mathf.Clamp(value, minValue, maxValue); } }
    }
}

namespace UnityEngine.UI.Extensions { }
