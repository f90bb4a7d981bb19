// Stand-in for the Unity engine (UnityEngine), not Unity itself: only the members that the app's
// scripts, the example and the tests call, plain enough to let the scripts run outside Unity. What a
// player would see or hear is printed to the console.
using System;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable 660, 661 // == compares as Unity does; Equals stays by reference.

namespace UnityEngine
{
    /// <summary>
    /// Base of the engine's objects; a destroyed object equals null and is false, as in Unity.
    /// </summary>
    public class Object
    {
        private static readonly List<Object> liveObjects = new List<Object>();

        private bool isDestroyed;

        public Object()
        {
            liveObjects.Add(this);
        }

        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            if (obj)
                obj.MarkDestroyed();
        }

        /// <summary>
        /// Does nothing here: there is only one scene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// First live object of the type; a component counts only on an active object.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object obj in liveObjects)
                if (obj is T found && (!(obj is Component component) || component.gameObject.activeInHierarchy))
                    return found;
            return null;
        }

        internal virtual void MarkDestroyed()
        {
            liveObjects.Remove(this);
            isDestroyed = true;
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.isDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a && b ? ReferenceEquals(a, b) : !a && !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return $"{name} ({GetType().FullName})";
        }
    }

    /// <summary>
    /// Scene object holding components; destroying it destroys its components and children.
    /// </summary>
    public sealed class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        private bool isActive = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
        }

        public Transform transform { get; private set; }

        public bool activeSelf => isActive;

        public bool activeInHierarchy => isActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating wakes the components that waited for it, here and in the children.
        /// </summary>
        public void SetActive(bool value)
        {
            isActive = value;
            Wake();
        }

        /// <summary>
        /// Adds the component; Awake runs at once on an active object, else when it becomes active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            Wake();
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
                if (component && component is T found)
                    return found;
            return null;
        }

        /// <summary>
        /// Calls the named method, whatever its access, on every component of an active object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
                if (this && activeInHierarchy)
                    component.Call(methodName);
        }

        private void Wake()
        {
            if (!activeInHierarchy)
                return;
            foreach (Component component in components.ToArray())
                if (this && !component.isAwake)
                {
                    component.isAwake = true;
                    component.Call("Awake");
                }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Wake();
        }

        internal override void MarkDestroyed()
        {
            base.MarkDestroyed();
            foreach (Component component in components)
                component.MarkDestroyed();
            foreach (Transform child in transform.children)
                Destroy(child.gameObject);
        }
    }

    public class Component : Object
    {
        internal bool isAwake;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal void Call(string methodName)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }

        /// <summary>
        /// Live child with the name, or null.
        /// </summary>
        public Transform Find(string childName)
        {
            foreach (Transform child in children)
                if (child && child.name == childName)
                    return child;
            return null;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log($"Sound: {(clip ? clip.name : "nothing")} plays.");
        }

        public void Stop()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void Log(object message, Object context)
        {
            Console.WriteLine(message);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Console.WriteLine("Warning: " + string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// The host is a phone; a test may set the editor instead.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static void OpenURL(string url)
        {
            Debug.Log("Browser opens " + url);
        }

        public static void Quit()
        {
            Debug.Log("The app quits.");
            quitting?.Invoke();
        }
    }

    /// <summary>
    /// Saved settings, kept in memory for this run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Seconds since the last frame; the host sets it before each frame.
        /// </summary>
        public static float unscaledDeltaTime { get; set; }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    /// <summary>
    /// The phone's Java side: the activity hands out the phone service, whose getDeviceId answers this
    /// machine's name. As on Android, a system service has no public constructor, and outside Android
    /// no Java class can be reached.
    /// </summary>
    public class AndroidJavaObject
    {
        private string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            if (Application.platform != RuntimePlatform.Android)
                throw new AndroidJavaException("JNI is only found on Android.");
            if (className == "android.telephony.TelephonyManager")
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no public constructor in " + className);
            this.className = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            object result = null;
            if (className == "android.app.Activity" && methodName == "getSystemService" && (string)args[0] == "phone")
                result = new AndroidJavaObject("android.app.Activity") { className = "android.telephony.TelephonyManager" };
            else if (className == "android.telephony.TelephonyManager" && methodName == "getDeviceId")
                result = Environment.MachineName;
            return (T)result;
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)(className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? new AndroidJavaObject("android.app.Activity") : null);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
