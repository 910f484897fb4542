// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): buttons with their click event, and images.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                try
                {
                    call();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        internal override Component CloneFor(GameObject owner)
        {
            Button copy = (Button)base.CloneFor(owner);
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }
}
