using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The label a property is shown under: a translated display name.
    /// </summary>
    public class LabelAttribute : IRDisplayNameAttribute
    {
        public LabelAttribute(string label) : base(label)
        {
        }
    }
}
