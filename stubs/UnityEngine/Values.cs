// A plain stand-in for the Unity engine API, written so that the game's scripts run here; it is
// not the engine. These are its values, inspector attributes, UI text and scene manager.
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    /// <summary>
    /// Holds the rotation as its Euler angles.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public class SpaceAttribute : Attribute { }

    public class HideInInspectorAttribute : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// The build list that the host hands in, in order: each scene's name and the code that
        /// creates its objects.
        /// </summary>
        public static readonly List<(string name, Action create)> scenes = new List<(string, Action)>();

        static Scene activeScene;
        static int? sceneToLoad;

        public static Scene GetActiveScene() => activeScene;

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => sceneToLoad = sceneBuildIndex;

        public static void LoadScene(string sceneName) => sceneToLoad = scenes.FindIndex(s => s.name == sceneName);

        internal static void LoadPendingScene()
        {
            if (sceneToLoad is not int index)
                return;
            sceneToLoad = null;
            foreach (var gameObject in Engine.objects.Where(g => !g.kept).ToList())
                Engine.Remove(gameObject);
            activeScene = new Scene { name = scenes[index].name, buildIndex = index };
            Engine.levelLoadTime = Time.time;
            scenes[index].create();
        }
    }
}
