// Stand-in for the Unity engine's UI, events, scene loading and event system, which no registry
// serves: plain holders of what the scripts set and read, for the host to show.
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame, with the scene the host registered under that name.
        public static void LoadScene(string name)
        {
            Engine.pendingScene = name;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        // Answers what the host said of the touch.
        public bool IsPointerOverGameObject(int pointerId)
        {
            return Input.overUI;
        }
    }
}
