/*
 * Identifier, name and version passed to the BepInPlugin attribute at registration.
 */
namespace LLBMidiMaker
{
    internal static class PluginInfos
    {
        public const string PLUGIN_NAME = "LLBMidiMaker";
        public const string PLUGIN_ID = "fr.dramelia.plugins.llb.llbmidimaker";
        public const string PLUGIN_VERSION = "0.0.3";
    }
}
