// Stand-in for UnityEngine.UI: Graphic, Image, Text, Selectable and Button (state only; clicks come from the host).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        /// <summary>The Image on this object.</summary>
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        /// <summary>The host's click invokes it.</summary>
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
