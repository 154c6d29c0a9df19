// Stand-in for the Unity engine: camera, mouse, saved prefs, application, scenes, sound, sprites and
// the other pieces the scripts name. It draws nothing and plays no sound. Not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // The screen is 800 x 600 pixels and shows 2 x orthographicSize units from bottom to top.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));
        float Unit => orthographicSize * 2 / 600;

        public Vector3 ScreenToWorldPoint(Vector3 p)
            => new Vector3(transform.position.x + (p.x - 400) * Unit, transform.position.y + (p.y - 300) * Unit, 0);

        public Vector3 WorldToScreenPoint(Vector3 p)
            => new Vector3((p.x - transform.position.x) / Unit + 400, (p.y - transform.position.y) / Unit + 300, 0);
    }

    // The host moves the mouse and presses its left button; the move shows in the next frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool leftButton;
        static Vector3 last, move;

        internal static void NextFrame()
        {
            move = mousePosition - last;
            last = mousePosition;
        }

        public static bool GetMouseButton(int button) => button == 0 && leftButton;
        public static float GetAxisRaw(string axis) => (axis == "Mouse X" ? move.x : move.y) * 0.1f;
    }

    // Kept in a text file, key=value a line: the path in PLAYERPREFS, else PlayerPrefs.txt here.
    public static class PlayerPrefs
    {
        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(Path)
            ? File.ReadAllLines(Path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        static void Write(Dictionary<string, int> prefs) => File.WriteAllLines(Path, prefs.Select(p => p.Key + "=" + p.Value));

        public static int GetInt(string key) => Read().TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            Write(prefs);
        }

        public static void DeleteKey(string key)
        {
            var prefs = Read();
            prefs.Remove(key);
            Write(prefs);
        }

        public static void Save() { }
    }

    public static class Application
    {
        public static int loadedLevel => Engine.loaded;
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static void OpenURL(string url) => Console.WriteLine("Opened " + url);

        public static void Quit()
        {
            if (!Engine.quit)
                Console.WriteLine("The game quits");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component { }

    public class TrailRenderer : Component { }

    public class AudioSource : Behaviour
    {
        public void Play() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Request(sceneBuildIndex, sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.Request(Engine.IndexOf(sceneName), sceneName);
    }
}
