// Stands in for the Unity engine: only the members that the scripts in src/ call, plus what the
// host in player/ needs to drive a frame (the key held down, game time and its due Invoke calls,
// the scene LoadLevel asked for and whether Quit was called).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            active = value;
        }
    }

    public class Component
    {
        public GameObject gameObject;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        // A call waiting for its game time; a repeating one comes back after its rate.
        public class Call
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
        }

        // The host drops these on a scene load.
        public static readonly List<Call> pending = new List<Call>();

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            pending.Add(new Call { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        // Runs every call that is due by now, earliest first.
        public static void RunDue()
        {
            while (true)
            {
                Call next = null;
                foreach (Call call in pending)
                    if (call.due <= Time.time + 1e-6 && (next == null || call.due < next.due))
                        next = call;
                if (next == null)
                    return;
                if (next.rate > 0)
                    next.due += next.rate;
                else
                    pending.Remove(next);
                next.target.GetType().GetMethod(next.method).Invoke(next.target, null);
            }
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        // The key that went down in the current frame.
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        // Game time in seconds: real time times timeScale.
        public static double time;

        public static void Advance(double realSeconds)
        {
            time += realSeconds * timeScale;
            MonoBehaviour.RunDue();
        }
    }

    public static class PlayerPrefs
    {
        // Kept for the whole run.
        public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

        public static int GetInt(string key)
        {
            object value;
            return saved.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
        }

        public static void SetString(string key, string value)
        {
            saved[key] = value;
        }
    }

    public static class Application
    {
        public static int loadedLevel;

        // The scene LoadLevel asked for, until the host loads it.
        public static int? levelToLoad;
        public static bool quitCalled;

        public static void LoadLevel(int index)
        {
            levelToLoad = index;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }

        public static void Quit()
        {
            quitCalled = true;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public bool enabled = true;
        public float fillAmount = 1;
    }

    public class Text : Component
    {
        public string text = "";
    }
}
