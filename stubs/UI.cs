// Stand-in for the engine's UI (UnityEngine.UI): plain state, nothing drawn. A button's onClick
// is the handler the scene wires to it, for the host to press.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Action onClick;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
