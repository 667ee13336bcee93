using System;

namespace CellGuardPlugin
{
    /// <summary>
    /// Marks an enum field with its wire string, one per field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class MessageStringAttribute : Attribute
    {
        public MessageStringAttribute(String messageString)
        {
            MessageString = messageString;
        }

        public String MessageString { get; set; }
    }
}
