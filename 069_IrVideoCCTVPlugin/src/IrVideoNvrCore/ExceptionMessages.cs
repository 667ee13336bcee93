using System.Resources;

namespace IrVideoCCTVPlugin.IrVideoNvrCore
{
    /// <summary>
    /// The plug-in's exception texts, looked up by name in its ExceptionMessages resource (not in
    /// the source, so a lookup stops with MissingManifestResourceException).
    /// </summary>
    internal static class ExceptionMessages
    {
        private static readonly ResourceManager resourceManager = new ResourceManager(typeof(ExceptionMessages));

        internal static string GetString(string name) => resourceManager.GetString(name);
    }
}
