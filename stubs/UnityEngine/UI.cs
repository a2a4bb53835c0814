// Stand-in for Unity's UI components (UnityEngine.UI): only the state that src reads and writes.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        float current;

        // Stand-in for the slider's On Value Changed list that the scene wires.
        public event Action<float> onValueChanged;

        // Set by the player's drag or by code; a change is announced, as Unity's slider does.
        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged?.Invoke(value);
            }
        }
    }

    public class InputField : Behaviour
    {
        string current = "";

        public Text textComponent;

        // What is typed or set shows in the field's Text, as Unity's does.
        public string text
        {
            get => current;
            set
            {
                current = value;
                if (textComponent != null) textComponent.text = value;
            }
        }
    }
}
