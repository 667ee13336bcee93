using IXLAVO.Util.Translation;

namespace App.Holders
{
    /// <summary>
    /// The display name the plug-in's settings show: 010's translated display name.
    /// </summary>
    internal sealed class DisplayNameAttribute : IRDisplayNameAttribute
    {
        public DisplayNameAttribute(string displayName) : base(displayName)
        {
        }
    }
}
