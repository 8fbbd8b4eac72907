// Stand-in for Unity's engine (not Unity's code): the UI, event system, events and scene management modules,
// with the members that the scripts call and the hook through which the host builds each scene.
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1f;
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector3 position;
    }
}

namespace UnityEngine.Events
{
    // NormalDesicionCard imports this namespace and uses nothing of it.
    public class UnityEvent
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The host builds the scene of the given build index here.
        public static System.Action<int> sceneBuilder;
        static int active;
        static int? pending;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // Called within a frame, the load waits for that frame's end, as in Unity.
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            if (!Engine.inFrame)
            {
                Flush();
            }
        }

        internal static void Flush()
        {
            if (pending == null)
            {
                return;
            }
            active = pending.Value;
            pending = null;
            foreach (GameObject gameObject in GameObject.all.ToList())
            {
                // Every object goes; unlike Unity, nothing can be kept across a load with
                // DontDestroyOnLoad.
                Object.Destroy(gameObject);
            }
            sceneBuilder?.Invoke(active);
        }
    }
}
