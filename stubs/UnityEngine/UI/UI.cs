// Stand-in for Unity's UI graphics (not Unity's code): a text, an image and a button hold their
// state; a button's OnClick is what the host's send command does.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
    }
}
