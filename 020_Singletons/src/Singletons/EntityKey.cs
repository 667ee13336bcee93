using System.Globalization;

namespace Singletons
{
    /// <summary>
    /// The text key of a warning's affected entity (SystemWarning.AffectedKey): the entity's ID,
    /// preceded by its controller's ID for hardware warnings.
    /// </summary>
    internal static class EntityKey
    {
        internal static string Create(long entityId)
        {
            return entityId.ToString(CultureInfo.InvariantCulture);
        }

        internal static string Create(long entityId, int controllerId)
        {
            return controllerId.ToString(CultureInfo.InvariantCulture) + "/" + entityId.ToString(CultureInfo.InvariantCulture);
        }
    }
}
