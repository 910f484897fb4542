// Stand-in for TextMesh Pro's UI text: its text and colour.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }
}
