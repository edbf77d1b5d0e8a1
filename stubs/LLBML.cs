// Stand-in for LLBML, the game's modding library: only what the plug-in calls.
using System.IO;
using System.Linq;
using BepInEx;

namespace LLBML
{
    public static class PluginInfos
    {
        public const string PLUGIN_ID = "llbml";
        public const string PLUGIN_MODMENU_ID = "modmenu";
    }
}

namespace LLBML.Math
{
    public struct Vector2f
    {
        public float x, y;
    }
}

namespace LLBML.States
{
    public static class GameStates
    {
        public static bool IsInMatch() => World.instance != null;
    }
}

namespace LLBML.Utils
{
    public static class ModdingFolder
    {
        public static DirectoryInfo GetModSubFolder(PluginInfo info) =>
            Directory.CreateDirectory(Path.Combine("ModdingFolder", info.Metadata.Name));
    }
}

namespace LLBML.Players
{
    public static class BallApi
    {
        public static bool BallsActivelyInMatch() => World.instance.balls.Count > 0;
        public static BallEntity GetBall(int index) => World.instance.balls.ElementAtOrDefault(index);
    }
}
