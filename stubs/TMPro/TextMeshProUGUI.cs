/*
 * Stand-in for TextMesh Pro (TMPro): the UI text component. Nothing is drawn; the text is kept
 * for the host to read.
 */
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
    }
}
