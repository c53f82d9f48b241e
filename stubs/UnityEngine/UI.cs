// Stand-in for Unity's UI package (UnityEngine.UI: Graphic, Text, Image, Button), written for this
// project; not Unity's code. Nothing is drawn: the host reads the texts and runs the buttons' listeners.
using System;
using System.Collections.Generic;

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
        /// <summary>Part of the image shown, 0 to 1 (bars).</summary>
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
        }
    }
}
