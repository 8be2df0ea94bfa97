// Stand-in for Unity's UI package (UnityEngine.UI): the Image and Text that the game's scripts use.
// A Text's new text is printed through Host.Out at the end of the frame, as a player would see it.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public Color color = Color.white;
        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        string _text = "";
        public string text { get { return _text; } set { _text = value; Host.texts[this] = value; } }
    }
}
