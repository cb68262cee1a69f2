// Stand-in for Unity's UI package (not rebuilt here): the widgets keep their values; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public void SetNativeSize() { }
    }

    public class Button : Behaviour { }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }
}
