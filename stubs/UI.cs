// Stand-in for the Unity engine's UI, TextMeshPro and Input System parts that the quiz scripts
// use: components that hold their values; nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; }
    }

    public class ScrollRect : MonoBehaviour
    {
        public float scrollSensitivity { get; set; }
    }

    public class Slider : MonoBehaviour
    {
        public float value { get; set; }
    }
}

namespace UnityEngine.InputSystem
{
    public class Keyboard
    {
        /// <summary>
        /// No keyboard device is attached to the stand-in.
        /// </summary>
        public static Keyboard current => null;
    }
}

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text { get; set; } = "";

        // Focus has no meaning without a device.
        public void ActivateInputField()
        {
        }

        public void Select()
        {
        }
    }
}
