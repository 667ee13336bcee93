/*
 * Property-level flags for a customisation form: Show starts true and ShowNested starts false
 * unless they are set as named arguments.
 */
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ShowInCustomisationFormAttribute : Attribute
    {
        public bool Show { get; set; } = true;
        public ShowInCustomisationFormAttribute() { }

        public bool ShowNested { get; set; }
    }
}
