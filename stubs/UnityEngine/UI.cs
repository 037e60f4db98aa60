// Unity stand-in, not Unity: the UI components that the drill's scripts call.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }

    public class Image : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Slider : Component
    {
        public float value { get; set; }
    }

    public class ToggleGroup : Component
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Component
    {
        bool on;
        ToggleGroup toggleGroup;

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set { toggleGroup = value; value.toggles.Add(this); }
        }

        // Toggles of one group are radio buttons: turning one on turns the others of its group off.
        public bool isOn
        {
            get { return on; }
            // Fires no onValueChanged, unlike Unity's Toggle.
            set
            {
                on = value;
                if (!value || toggleGroup == null) return;
                foreach (Toggle other in toggleGroup.toggles)
                {
                    if (other != this) other.on = false;
                }
            }
        }
    }
}
