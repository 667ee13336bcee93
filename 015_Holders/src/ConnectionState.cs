/*
 * Lists three connection stages, numbered from zero, each with a description attribute for display
 * text.
 */
namespace Holders
{
    /// <summary>
    /// Explicit values keep each stage's integer fixed if members are reordered.
    /// </summary>
    public enum ConnectionState
    {
        [global::IXLAVO.Util.Translation.IRDescriptionAttribute(@"Beginning")]
        Beginning = 0,
        [global::IXLAVO.Util.Translation.IRDescriptionAttribute(@"Switching SkyTunnels")]
        SwitchingSkyTunnels = 1,
        [global::IXLAVO.Util.Translation.IRDescriptionAttribute(@"Connected")]
        Connected = 2,
    }
}
