// Stand-in for the Unity engine: canvases and the UI components. Nothing is drawn; the host reads
// what would show.
namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasRenderer : Component
    {
        float alpha = 1;
        public void SetAlpha(float value) => alpha = value;
        public float GetAlpha() => alpha;
    }

    public enum TextAnchor { MiddleCenter }

    public enum FontStyle { Bold }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public TextAnchor alignment;
        public int fontSize = 14;
        public FontStyle fontStyle;
    }

    public class Outline : Behaviour { }

    // Takes the clicks on its canvas's buttons while enabled.
    public class GraphicRaycaster : Behaviour { }
}
