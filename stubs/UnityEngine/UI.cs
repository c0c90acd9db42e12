/*
 * Stand-in for Unity's UI components (namespace UnityEngine.UI): Text, Image and Button keep what is
 * set on them; a Button's onClick is the handler the scene wires to it.
 */
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public Action onClick;
    }
}
