// Stand-in for BepInEx, the plug-in loader: only what the plug-in uses.
using System;
using System.Reflection;
using BepInEx.Logging;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        /// <summary>
        /// Keeps only the name and drops the id and version, unlike BepInEx, whose attribute also
        /// exposes them as GUID and Version.
        /// </summary>
        public BepInPlugin(string id, string name, string version) => Name = name;
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public enum DependencyFlags { HardDependency, SoftDependency }
        public BepInDependency(string id, DependencyFlags flags) { }
    }

    public class BepInProcess : Attribute
    {
        public BepInProcess(string name) { }
    }

    public class PluginInfo
    {
        public BepInPlugin Metadata;
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            Info = new PluginInfo { Metadata = GetType().GetCustomAttribute<BepInPlugin>() };
            Logger = new ManualLogSource(Info.Metadata.Name);
        }
        public PluginInfo Info { get; }
        protected ManualLogSource Logger { get; }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string name;
        public ManualLogSource(string name) => this.name = name;
        public void LogInfo(object data) => Console.WriteLine($"[Info:{name}] {data}");
        public void LogDebug(object data) => Console.WriteLine($"[Debug:{name}] {data}");
    }
}

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        // As at the game's start: create the plug-in, then Unity calls its Awake.
        public static BaseUnityPlugin LoadPlugin(Type type)
        {
            var plugin = (BaseUnityPlugin)Activator.CreateInstance(type);
            plugin.SendMessage("Awake");
            return plugin;
        }
    }
}
