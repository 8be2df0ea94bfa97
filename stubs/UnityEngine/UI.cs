// Stand-in for Unity's UI package (UnityEngine.UI): the Image and Text that the game's scripts use.
// A Text's new text and an Image's new fillAmount are printed through Host.Out at the end of the
// frame, as a player would see them.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        float _fillAmount = 1;
        public float fillAmount
        {
            get { return _fillAmount; }
            set { if (value != _fillAmount) Host.texts[this] = System.FormattableString.Invariant($"fill {value:0.###}"); _fillAmount = value; }
        }
        public Color color = Color.white;
        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        string _text = "";
        public string text { get { return _text; } set { _text = value; Host.texts[this] = value; } }
    }
}
