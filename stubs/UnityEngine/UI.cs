// Stand-in for Unity's UI (not Unity itself): a Text whose text changes and an Image whose sprite
// changes say so on standard output; the host clicks a Button with onClick.Invoke.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        private string shown;
        public Color color;

        public string text
        {
            get { return shown; }
            set
            {
                if (value != shown && !Engine.Loading)
                {
                    System.Console.WriteLine("[text] " + gameObject.name + " = " + value);
                }
                shown = value;
            }
        }
    }

    public class Image : Component
    {
        private Sprite shown;

        public Sprite sprite
        {
            get { return shown; }
            set
            {
                if (value != shown)
                {
                    System.Console.WriteLine("[image] " + gameObject.name + " = " + value?.name);
                }
                shown = value;
            }
        }
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<System.Action> listeners = new List<System.Action>();

            public void AddListener(System.Action call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                listeners.ForEach(call => call());
            }
        }
    }
}
