// A stand-in for the Unity engine's UI, EventSystems, SceneManagement and TextMeshPro parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke() => listeners.ToList().ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    // As in Unity, a press's target is known from the raycast while the pointer down handlers run.
    public class PointerEventData
    {
        /// <summary>
        /// Built here without arguments, whereas Unity's PointerEventData constructor needs an
        /// EventSystem.
        /// </summary>
        public RaycastResult pointerCurrentRaycast;
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // The build list: each scene's name and the host code that creates its content.
        private static readonly List<(string name, Action create)> build = new List<(string, Action)>();
        private static Scene active;

        public static void AddSceneToBuild(string name, Action create) => build.Add((name, create));

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            int index = build.FindIndex(scene => scene.name == sceneName);
            if (index < 0)
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build list.");
            else
                LoadScene(index);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            // Loading happens at once in this stub; Unity completes LoadScene in the next frame.
            foreach (GameObject go in GameObject.live.Where(g => !g.transform.root.gameObject.kept).ToList())
                Object.Destroy(go);
            active = new Scene { buildIndex = sceneBuildIndex, name = build[sceneBuildIndex].name };
            build[sceneBuildIndex].create();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
        public UnityEngine.Material fontSharedMaterial = new UnityEngine.Material("Font Material");

        public UnityEngine.Material fontMaterial
        {
            // Returns the shared material itself, whereas TextMeshPro's fontMaterial getter gives
            // an instance for this text alone.
            get => fontSharedMaterial;
            set => fontSharedMaterial = value;
        }
    }
}
