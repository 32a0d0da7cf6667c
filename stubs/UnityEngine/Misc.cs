// Stand-in for Unity's engine (UnityEngine): Animation, Camera, Handheld, Debug, and the Java side
// (the ad, analytics, share and ranking plugin), whose calls are printed and not answered.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public WrapMode wrapMode;
        public bool enabled;
    }

    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> _states = new List<AnimationState>();

        // Host side: a state named as the scene names it.
        public void AddClip(string name)
        {
            _states.Add(new AnimationState { name = name });
        }

        public AnimationState this[string name]
        {
            get { return _states.Find(s => s.name == name); }
        }

        /// <summary>
        /// mode is ignored, and every state is stopped as PlayMode.StopAll does in Unity, even for
        /// StopSameLayer.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogError("The animation state " + animation + " could not be played: no clip of that name");
                return false;
            }
            Stop();
            state.enabled = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState state in _states) { state.enabled = false; }
        }

        public IEnumerator GetEnumerator()
        {
            return _states.GetEnumerator();
        }

        internal override Component CloneComponent()
        {
            Animation copy = (Animation)base.CloneComponent();
            copy._states = _states.ConvertAll(s => new AnimationState { name = s.name, speed = s.speed, wrapMode = s.wrapMode, enabled = s.enabled });
            return copy;
        }
    }

    public class Camera : Behaviour
    {
        // The first live camera.
        public static Camera main
        {
            // Takes any live camera; Unity's Camera.main returns the first enabled camera tagged
            // MainCamera.
            get { return (Camera)Object.FindObjectOfType(typeof(Camera)); }
        }
    }

    public enum AndroidActivityIndicatorStyle
    {
        DontShow = -1,
        Large = 0,
        InversedLarge = 1,
        Small = 2,
        InversedSmall = 3
    }

    public static class Handheld
    {
        /// <summary>
        /// Ignores the style, where Unity sets the indicator style for the device.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
        }

        public static void StartActivityIndicator()
        {
            Engine.Print("handheld: activity indicator on");
        }

        public static void StopActivityIndicator()
        {
            Engine.Print("handheld: activity indicator off");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print("log: " + message);
        }

        public static void LogWarning(object message)
        {
            Engine.Print("warning: " + message);
        }

        public static void LogError(object message)
        {
            Engine.Print("error: " + message);
        }
    }

    public class AndroidJavaObject
    {
        protected readonly string _name;

        public AndroidJavaObject(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Engine.Print("java: " + _name + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        // An object naming the field; nothing is answered beyond that.
        public T GetStatic<T>(string fieldName)
        {
            // Returns an AndroidJavaObject whatever T is, so any other T fails the cast; Unity
            // reads the Java static field.
            return (T)(object)new AndroidJavaObject(fieldName);
        }
    }
}
