// Stand-in for the engine's UI (UnityEngine.UI and UnityEngine.Events): graphics, text, buttons
// with their click events, input fields, canvas groups and shadow effects, as plain values.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) { call(); } }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) { call(arg0); } }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        /// <summary>
        /// A plain field, so assigning it redraws nothing here, whereas in Unity Graphic.color is a
        /// property whose setter marks the graphic dirty for rebuilding.
        /// </summary>
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>A clone starts with no listeners of its own.</summary>
        internal override Component CloneComponent()
        {
            var copy = (Button)base.CloneComponent();
            copy.onClick = new UnityEvent();
            return copy;
        }
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
        public Graphic placeholder;
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Shadow : Behaviour
    {
        public Vector2 effectDistance = new Vector2(1, -1);
    }

    public class Outline : Shadow { }
}
