// Stand-in for the Unity engine: only what the plug-in and the stand-in game use.
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        // Calls the named method, private too, as Unity calls Awake and FixedUpdate.
        public void SendMessage(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
    }

    public static class Time
    {
        // Seconds, set by the stand-in game at each frame.
        public static float time;
    }
}
