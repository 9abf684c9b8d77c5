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
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(m_Text); } }
        public override string ToString() { return m_Text; }
    }

    /// <summary>A rendering material (blank).</summary>
    public class Material : Object
    {
        [SerializeField] Color m_Color = Color.white;

        internal Material() { }
        public Material(Material source) { if (!IsNullish(source)) { m_Color = source.m_Color; m_Name = source.m_Name; } }

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }
}
