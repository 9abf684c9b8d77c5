// Stand-in for the UnityEngine asset types Sprite, TextAsset and Material (plain: blank placeholders for art).
namespace UnityEngine
{
    /// <summary>A picture (blank: there is no art). Made by Resources.Load or UnityStandIn.Host.Asset.</summary>
    public sealed class Sprite : Object
    {
        internal Sprite() { }
    }

    /// <summary>A text file asset.</summary>
    public class TextAsset : Object
    {
        [SerializeField] string m_Text = "";

        public TextAsset() { }
        public TextAsset(string text) { m_Text = text ?? ""; }

        public string text { get { return m_Text; } }
        public override string ToString() { return m_Text; }
    }

    /// <summary>A rendering material (blank).</summary>
    public class Material : Object
    {
        internal Material() { }
    }
}
