/*
 * Exposes one keyword of a SchematicMultiItemStateModel as a read-only property of type
 * SchematicStateModel. GetValue looks the descriptor's Name up in the model. Setting and resetting
 * do nothing, and the value is never serialized.
 */
using System;
using System.ComponentModel;

namespace App.Schematics
{
    public class StateModelPropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        string propname;
        public StateModelPropertyDescriptor(string propname, Attribute[] attrs) : base(propname, attrs)
        {
            this.propname = propname;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override System.Type ComponentType
        {
            // Reporting object as the component type keeps the descriptor from being tied to one
            // owning class.
            get { return typeof(object); }
        }

        public override object GetValue(object component)
        {
            // Any other component yields null. An unknown keyword also yields null, because
            // GetStateModel returns null when the lookup misses.
            if (component is IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement.SchematicMultiItemStateModel model)
            {
                return model.GetStateModel(Name);
            }
            return default;
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        public override System.Type PropertyType
        {
            get { return typeof(IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement.SchematicStateModel); }
        }

        public override void ResetValue(object component)
        {
            return;
        }

        /// <summary>
        /// Writes are ignored, which agrees with IsReadOnly being true.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            return;
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
