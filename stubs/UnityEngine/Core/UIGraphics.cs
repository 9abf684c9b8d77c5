// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, Text and Image, and UnityEngine.CanvasRenderer (plain: state only, nothing drawn).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>The alpha a Graphic is drawn with (CrossFadeAlpha sets it).</summary>
    public class CanvasRenderer : Component
    {
        [NonSerialized] float m_Alpha = 1f;
        public void SetAlpha(float alpha) { m_Alpha = alpha; }
    }
}

namespace UnityEngine.UI
{
    /// <summary>A UI element with a color. CrossFadeAlpha sets its CanvasRenderer's alpha at once (color is left as it is, as in Unity).</summary>
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                CanvasRenderer r = GetComponent<CanvasRenderer>();
                return r != null ? r : gameObject.AddComponent<CanvasRenderer>();
            }
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }

        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    /// <summary>A UI text. text is never null.</summary>
    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    /// <summary>A UI image: sprite and color.</summary>
    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }
}
