// Stand-in for Unity's UI widgets (UnityEngine.UI): the values and events the game uses; no rendering, no layout.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier;
    }

    public class Text : MonoBehaviour
    {
        string content = "";

        public string text { get => content; set => content = value ?? ""; }
        public Color color { get; set; } = new Color(0, 0, 0, 1);

        // One line's height per '\n'-separated line of text.
        public float preferredHeight => (content.Length == 0 ? 0 : content.Split('\n').Length) * 17f;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; }
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn { get; set; }
    }

    public class InputField : MonoBehaviour
    {
        string content = "";

        public string text { get => content; set => content = value ?? ""; }
        public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();
    }

    public class Slider : MonoBehaviour
    {
        float min, max = 1, current;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }

        public float value
        {
            get => current;
            set
            {
                float v = value < min ? min : value > max ? max : value;
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text { get; set; }
        }

        int current;
        Text caption;

        public List<OptionData> options { get; } = new List<OptionData>();
        public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();
        public Text captionText => caption ??= transform.Find("Label").GetComponent<Text>();

        public int value
        {
            get => current;
            set
            {
                // An index outside the options is stored and sent as it is, leaving the caption
                // alone; Unity clamps it into the option range first.
                if (value == current) return;
                current = value;
                if (current >= 0 && current < options.Count) captionText.text = options[current].text;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        RectTransform contentTransform;
        Vector2 position;

        public RectTransform content => contentTransform ??= (RectTransform)transform.Find("Content");
        public UnityEvent<Vector2> onValueChanged { get; } = new UnityEvent<Vector2>();

        // Vertical 0 shows the content's bottom, 1 its top: the content moves up by the part of its height that is out of view.
        public Vector2 normalizedPosition
        {
            get => position;
            set
            {
                position = value;
                float hidden = Mathf.Max(0, content.rect.height - ((RectTransform)transform).rect.height);
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, hidden * (1 - value.y));
                onValueChanged.Invoke(value);
            }
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Does nothing here, so sizes stay as they were set; Unity recalculates the layout of the
        /// given root and its children at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
