using IXLAVO.Integriti.DbObjects;

namespace SinePlugin
{
    /// <summary>
    /// The user's name fields that the visitor cache keeps beside its own custom field.
    /// </summary>
    public enum FieldNames
    {
        Forenames,
        Surname
    }

    public static class StandardCustomFields
    {
        /// <summary>
        /// The user property that holds the named field.
        /// </summary>
        public static string GetStandardCustomFieldProperty(FieldNames field)
        {
            return field == FieldNames.Forenames ? nameof(User.FirstName) : nameof(User.SecondName);
        }
    }
}
