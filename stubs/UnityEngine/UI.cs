// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): what a text, image or button
// shows is kept in its fields; the host presses a button by invoking its onClick.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        // as in Unity, a listener whose object has been destroyed is skipped
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
                if (!(call.Target is Object o) || o) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement { }
