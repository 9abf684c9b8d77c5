// Stand-in for TextMeshPro's TextMeshPro component (3D text): keeps its text, draws nothing.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>A text component that keeps the string it was given (as the real one, a MaskableGraphic).</summary>
    public class TextMeshPro : MaskableGraphic
    {
        [SerializeField] string m_text = "";

        /// <summary>The text shown.</summary>
        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        /// <summary>Sets the text shown.</summary>
        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
