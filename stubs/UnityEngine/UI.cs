// Stand-in for the Unity engine: the UnityEngine.UI components (state only, nothing is drawn).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        /// <summary>
        /// Empty, so nothing is resized, whereas Unity's Image sets its rect to the sprite's pixel
        /// size.
        /// </summary>
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        public float fillAmount { get; set; } = 1f;
    }

    // Lays out nothing: the generator is empty.
    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";

        public int fontSize { get; set; } = 14;

        public TextAnchor alignment { get; set; }

        public TextGenerator cachedTextGenerator { get; } = new TextGenerator();
    }

    public class Selectable : UIBehaviour
    {
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : UIBehaviour
    {
        public bool vertical { get; set; } = true;
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }

        public ScaleMode uiScaleMode { get; set; }

        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);

        public float matchWidthOrHeight { get; set; }
    }
}

namespace UnityEngine
{
    public struct UICharInfo
    {
        public Vector2 cursorPos;
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
    }

    public sealed class TextGenerator
    {
        public IList<UICharInfo> characters { get; } = new List<UICharInfo>();

        public IList<UILineInfo> lines { get; } = new List<UILineInfo>();

        public int characterCount { get { return characters.Count; } }

        public int lineCount { get { return lines.Count; } }
    }
}
