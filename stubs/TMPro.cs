// Plain stand-in for TextMesh Pro: text components that hold the text a player sees.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { Center }

    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public void SetText(string value) => text = value;
        public override string ToString() => text;
    }

    public class TextMeshPro : Component
    {
        public TextAlignmentOptions alignment;
        public float fontSize;
        public string text = "";
        public Color32 color;
        public override string ToString() => text;
    }
}
