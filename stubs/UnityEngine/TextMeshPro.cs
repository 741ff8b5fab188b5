// A stand-in for TextMeshPro, not TextMeshPro: it keeps the text, markup and all, and draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = string.Empty;
    }

    public class TextMeshPro : Component
    {
        public string text = string.Empty;
        public Color color = new Color(1, 1, 1, 1);
    }
}
