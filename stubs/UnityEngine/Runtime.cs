// Stand-in for the rest of the Unity engine that the game calls: Input, Time, Debug, Application,
// Resources, sound, Animator, Renderer, Camera, WaitForSeconds, [SerializeField] and SceneManager.
// What a player would see or hear is printed as one line through Debug.Log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<string> down = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        /// <summary>The host presses a button for one frame.</summary>
        public static void Press(string buttonName) => down.Add(buttonName);

        /// <summary>The host holds an axis; leaving 0 also presses it for the frame.</summary>
        public static void SetAxis(string axisName, float value)
        {
            if (GetAxisRaw(axisName) == 0 && value != 0) down.Add(axisName);
            axes[axisName] = value;
        }

        internal static void Release() => down.Clear();

        internal static void Reset()
        {
            down.Clear();
            axes.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends when it is.</summary>
        public static bool quitRequested;

        public static void Quit()
        {
            Debug.Log("quit");
            quitRequested = true;
        }
    }

    public static class Resources
    {
        /// <summary>An asset of that name when Resources/name.* ships beside the program, else null.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Any() ? new T { name = path } : null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) Debug.Log("sound " + clip.name);
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Debug.Log("trigger " + name);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Camera : Behaviour { }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scenes in build order, each with the builder that lays it out; the host fills it.</summary>
        public static List<(string name, Action build)> scenes = new List<(string, Action)>();

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

        public static void LoadScene(string sceneName)
        {
            int index = scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.Log("no scene named " + sceneName);
            else LoadScene(index);
        }
    }
}
