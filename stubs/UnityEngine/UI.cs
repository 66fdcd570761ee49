// Stand-in for Unity, which cannot run here: the UI controls and events that the game's scripts use.
// Nothing is drawn; a Slider's change calls its listeners.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Slider : Behaviour
    {
        private float current;

        public Events.UnityEvent<float> onValueChanged { get; } = new Events.UnityEvent<float>();

        public float value
        {
            get => current;
            // No clamping here, unlike Unity, which keeps the value between minValue and maxValue.
            set
            {
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke() => listeners.ToList().ForEach(listener => listener());
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0) => listeners.ToList().ForEach(listener => listener(arg0));
    }
}
