namespace App.Schematics
{
    using System;
    using System.Reflection;
    using IXLAVO.ORM;
    using IXLAVO.ORM.XML;

    /// <summary>
    /// Rolls an entity back to an XML snapshot from its audit trail.
    /// </summary>
    public static class RevertHelper
    {
        /// <summary>
        /// Reads the snapshot and sets on the current object each property the snapshot holds
        /// whose value differs; where the entity no longer exists (or is of another type) the
        /// snapshot itself is returned.
        /// </summary>
        public static object UpdateDifferences(Type type, object current, string xml, DBObjectXMLSerializer serializer)
        {
            DBObject snapshot = serializer.Deserialize(xml);
            if (!type.IsInstanceOfType(current))
                return snapshot;

            foreach (PropertyInfo property in serializer.LastSucccessfullyDeserializedProperties)
            {
                if (!property.CanWrite)
                    continue;
                object value = property.GetValue(snapshot, null);
                if (!Equals(property.GetValue(current, null), value))
                    property.SetValue(current, value, null);
            }
            return current;
        }
    }
}
