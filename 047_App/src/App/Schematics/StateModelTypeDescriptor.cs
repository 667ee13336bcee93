/*
 * Replaces the property list that the component model reports for SchematicMultiItemStateModel
 * with one StateModelPropertyDescriptor per registered state keyword. Every other query is passed
 * on to the type's earlier descriptor. The constructor captures that descriptor and starts out
 * reporting its properties. RegisterStates then rebuilds the list from the registered keywords
 * alone, so after the first call the original properties are no longer reported. GetTypeDescriptor
 * returns this same object whatever type or instance is asked for, so all instances share one
 * property list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace App.Schematics
{
    public class StateModelTypeDescriptor : TypeDescriptionProvider, ICustomTypeDescriptor
    {
        private readonly ICustomTypeDescriptor _baseTypeDescriptor;
        private PropertyDescriptorCollection _propCollection;
        private readonly Dictionary<string, StateModelPropertyDescriptor> _props = new Dictionary<string, StateModelPropertyDescriptor>();

        public StateModelTypeDescriptor()
        {
            // This is taken before the registry adds this provider, so it comes from the type's
            // earlier provider rather than from this object.
            _baseTypeDescriptor = TypeDescriptor.GetProvider(typeof(IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement.SchematicMultiItemStateModel))
                                                .GetTypeDescriptor(typeof(IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement.SchematicMultiItemStateModel));
            _propCollection = _baseTypeDescriptor.GetProperties();
        }
        /// <summary>
        /// A fresh collection is built rather than the old one being changed, so a collection
        /// already handed out keeps its earlier contents.
        /// </summary>
        void InvalidatePropertyCollection()
        {
            _propCollection = new PropertyDescriptorCollection(_props.Values.ToArray());
        }
        /// <summary>
        /// Names already present are skipped, so the first descriptor for a name is kept. For
        /// example, registering A and B and then B and C leaves A, B and C.
        /// </summary>
        public void RegisterStates(IEnumerable<string> propnames)
        {
            foreach ( var propname in propnames)
            {
                // The lock guards the dictionary only for each check-and-add.
                lock (_props)
                {
                    if (_props.ContainsKey(propname))
                        continue;
                    _props.Add(propname, new StateModelPropertyDescriptor(propname, new System.Attribute[0]));
                }
            }
            InvalidatePropertyCollection();
        }
        public override ICustomTypeDescriptor GetTypeDescriptor(System.Type objectType, object instance)
        {
            return this;
        }
        /// <summary>
        /// These members forward to the earlier descriptor, so the class name, converter, events
        /// and editors stay as they are for the plain type.
        /// </summary>
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return _baseTypeDescriptor.GetAttributes();
        }
        string ICustomTypeDescriptor.GetClassName()
        {
            return _baseTypeDescriptor.GetClassName();
        }
        string ICustomTypeDescriptor.GetComponentName()
        {
            return _baseTypeDescriptor.GetComponentName();
        }
        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return _baseTypeDescriptor.GetConverter();
        }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return _baseTypeDescriptor.GetDefaultEvent();
        }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return _baseTypeDescriptor.GetDefaultProperty();
        }
        object ICustomTypeDescriptor.GetEditor(System.Type editorBaseType)
        {
            return _baseTypeDescriptor.GetEditor(editorBaseType);
        }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(System.Attribute[] attributes)
        {
            return _baseTypeDescriptor.GetEvents(attributes);
        }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return _baseTypeDescriptor.GetEvents();
        }
        /// <summary>
        /// The attribute filter is ignored, so both overloads return the same collection.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(System.Attribute[] attributes)
        {

            return _propCollection;
        }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return _propCollection;
        }
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return _baseTypeDescriptor.GetPropertyOwner(pd);
        }
    }
}
