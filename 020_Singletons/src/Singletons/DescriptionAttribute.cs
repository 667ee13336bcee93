/*
 * Attribute holding one description string, set by its constructor.
 */
using System;

namespace Singletons
{
    public class DescriptionAttribute : Attribute
    {
        public string Description;

        public DescriptionAttribute(string description)
        {
            Description = description;
        }
    }
}
