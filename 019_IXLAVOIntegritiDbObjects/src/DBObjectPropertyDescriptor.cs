using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.Util;
using IXLAVO.Util.FastAccessors;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A PropertyDescriptor class for Integriti DB object properties.
    /// </summary>
    public class DBObjectPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Accessor to fetch or set the property value.
        /// </summary>
        private IPropertyAccessor mPropertyAccessor = null;

        /// <summary>
        /// The component type.
        /// </summary>
        private Type mComponentType;

        /// <summary>
        /// The property type.
        /// </summary>
        private Type mPropertyType;

        /// <summary>
        /// Is this a read-only property.
        /// </summary>
        private bool mReadOnly;

        /// <summary>
        /// The property's UI visibility settings.
        /// </summary>
        private VisLevel mVisibility;

        /// <summary>Additional description text that may be added by the property descriptor.</summary>
        private string mExtraDescription = "";


        /// <summary>
        /// Initialises a new instance of the <see cref="DBObjectPropertyDescriptor"/> class.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="attrs">The property attributes.</param>
        /// <param name="componentType">The component type.</param>
        /// <param name="propertyType">The property type.</param>
        public DBObjectPropertyDescriptor(string name, Attribute[] attrs, Type componentType, Type propertyType) : base(name, attrs)
        {
            // This constructor sets no property accessor. Without one, SetValue does nothing, so
            // real values must come from a subclass that overrides GetValue and SetValue.
            mComponentType = componentType;
            mPropertyType = propertyType;
            mReadOnly = false;

            // Visibility is set only when a DisplayNameAttribute is present, and then always to
            // Default. Any VisibilityAttribute in attrs is not read here. Without a display name,
            // Visibility stays at default(VisLevel).
            if (attrs.OfType<DisplayNameAttribute>().Any())
                Visibility = VisLevel.Default;


            // FirstOrDefault yields null when the attribute is absent, and AddAttrs then leaves
            // the description unchanged.
            AddAttrs(attrs.OfType<RequiredFirmwareVersionAttribute>().FirstOrDefault());
        }



        /// <summary>
        /// Initialises a new instance of the <see cref="DBObjectPropertyDescriptor"/> class.
        /// </summary>
        /// <param name="ormTypeInfo">The ORM type information, if any.</param>
        /// <param name="propertyInfo">The property information, from which the descriptor is built.</param>
        public DBObjectPropertyDescriptor(ORMTypeInfo ormTypeInfo, PropertyInfo propertyInfo) :
            base(propertyInfo.Name, Attribute.GetCustomAttributes(propertyInfo, true))
        {
            mComponentType = propertyInfo.DeclaringType;
            mPropertyType = propertyInfo.PropertyType;
            // CanWrite is true for any set accessor, including a private one, so such properties
            // are not treated as read-only.
            mReadOnly = !propertyInfo.CanWrite;

            // With no ORM type info, ORMPropertyInfo stays null and TargetType falls back to
            // PropertyType.
            if (ormTypeInfo != null)
                ORMPropertyInfo = ormTypeInfo.GetPropertyInfo(propertyInfo.Name);

            mPropertyAccessor = PropertyAccessorFactory.Instance.Create(propertyInfo);

            // The VisibilityAttribute level is applied only when the property also has a
            // DisplayNameAttribute. If it has a display name but no VisibilityAttribute, it gets
            // Default.
            VisibilityAttribute visAttrib = AttributeHelper.GetFirstCustomAttribute<VisibilityAttribute>(propertyInfo, true);
            if (AttributeHelper.HasCustomAttribute<DisplayNameAttribute>(propertyInfo, true))
                Visibility = visAttrib == null ? VisLevel.Default : visAttrib.Level;


            AddAttrs(AttributeHelper.GetFirstCustomAttribute<RequiredFirmwareVersionAttribute>(propertyInfo, true));
            
        }


        /// <summary>
        /// Gets or sets the visibility of the property in the UI.
        /// </summary>
        public virtual VisLevel Visibility
        {
            get
            {
                return mVisibility;
            }
        
            private set
            {
                mVisibility = value;
            }
        }


        /// <summary>
        /// Gets or sets the ORM information.
        /// </summary>
        public ORMPropertyInfo ORMPropertyInfo { get; private set; }


        /// <summary>
        /// Gets the property's target type.
        /// </summary>
        /// <remarks>
        /// This is the same as the <see cref="PropertyType"/>, if this PropertyDescriptor does not represent a DB object property.
        /// Otherwise, if it does represent a DB object property, this property gets the DB type eg '[StandardObject]'.
        /// </remarks>
        public Type TargetType
        {
            get
            {
                // A non-null ORMPropertyInfo takes precedence, so DB object properties report the
                // ORM target type instead of the CLR property type.
                if (ORMPropertyInfo == null)
                    return PropertyType;
                else
                    return ORMPropertyInfo.TargetType;
            }
        }

        /// <summary>
        /// Gets the PropertyInfo instance for this property.
        /// </summary>
        public PropertyInfo PropertyInfo
        {
            get
            {
                // The ORM's PropertyInfo is preferred over the accessor's. The result is null for
                // descriptors built without either, such as those from the name-and-attributes
                // constructor.
                if (ORMPropertyInfo != null && ORMPropertyInfo.PropertyInfo != null)
                    return ORMPropertyInfo.PropertyInfo;

                else if (mPropertyAccessor != null && mPropertyAccessor.PropertyInfo != null)
                    return mPropertyAccessor.PropertyInfo;

                else
                    return null;
            }
        }

        
        /// <summary>
        /// We override description to add in the requred firmware version information when there is a mismatch.
        /// </summary>
        public override string Description
        {
            get
            {
                // The firmware note goes on its own line, and only when non-blank. With no
                // RequiredFirmwareVersionAttribute, the base description is returned unchanged.
                if (!(string.IsNullOrWhiteSpace(mExtraDescription)))
                    return base.Description + "\r\n" + mExtraDescription;

                return base.Description;
            }
        }

        private void AddAttrs(RequiredFirmwareVersionAttribute fva)
        {
            if (fva == null)
                return;

            // The version is inserted into a translated format string. For example, version 4
            // gives "(Requires v4 Controller Firmware)" before translation.
            mExtraDescription = TS.TranslateFS("(Requires v{0} Controller Firmware)", fva.Version);
        }


        #region Overrides of PropertyDescriptor

        /// <summary>
        /// When overridden in a derived class, gets the type of the component this property is bound to.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type"/> that represents the type of component this property is bound to.
        /// When the <see cref="M:System.ComponentModel.PropertyDescriptor.GetValue(System.Object)"/> or <see cref="M:System.ComponentModel.PropertyDescriptor.SetValue(System.Object,System.Object)"/> methods are invoked, the object specified might be an instance of this type.
        /// </returns>
        /// <PermissionSet>
        /// <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Unrestricted="true"/>
        /// </PermissionSet>
        public override Type ComponentType
        {
            get
            {
                return mComponentType;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets the current value of the property on a component.
        /// </summary>
        /// <returns>
        /// The value of a property for a given component.
        /// </returns>
        /// <param name="component">The component with the property for which to retrieve the value. </param><exception cref="T:System.MissingMethodException">An implementation of <see cref="T:System.ComponentModel.PropertyDescriptor"/> cannot find the method for the <see cref="M:System.ComponentModel.PropertyDescriptor.GetValue(System.Object)"/>. </exception><exception cref="T:System.Reflection.TargetException">There was an error retrieving the property value. </exception>
        /// <PermissionSet>
        /// <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" PathDiscovery="*AllFiles*"/>
        /// </PermissionSet>
        public override object GetValue(object component)
        {
            // A null component, or one not of the declaring type, yields null instead of throwing.
            if (component == null || !mComponentType.IsInstanceOfType(component))
                return null;

            if (mPropertyAccessor != null)
                return mPropertyAccessor.GetValue(component);

            return default(Type);
        }


        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether this property is read-only.
        /// </summary>
        /// <returns>
        /// true if the property is read-only; otherwise, false.
        /// </returns>
        /// <PermissionSet>
        /// <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" PathDiscovery="*AllFiles*"/>
        /// </PermissionSet>
        public override bool IsReadOnly
        {
            get
            {
                return mReadOnly;
            }
        }


        /// <summary>
        /// When overridden in a derived class, gets the type of the property.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Type"/> that represents the type of the property.
        /// </returns>
        /// <PermissionSet>
        /// <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" PathDiscovery="*AllFiles*"/>
        /// </PermissionSet>
        public override Type PropertyType
        {
            get
            {
                return mPropertyType;
            }
        }


        /// <summary>
        /// When overridden in a derived class, sets the value of the component to a different value.
        /// </summary>
        /// <param name="component">The component with the property value that is to be set. </param><param name="value">The new value. </param><exception cref="T:System.MissingMethodException">An implementation of <see cref="T:System.ComponentModel.PropertyDescriptor"/> cannot find the method for the <see cref="M:System.ComponentModel.PropertyDescriptor.SetValue(System.Object,System.Object)"/>. </exception><exception cref="T:System.Reflection.TargetException">There was an error setting the value. </exception>
        /// <PermissionSet>
        /// <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" PathDiscovery="*AllFiles*"/>
        /// </PermissionSet>
        public override void SetValue(object component, object value)
        {
            // Without an accessor the assignment is silently dropped.
            if (mPropertyAccessor != null)
                mPropertyAccessor.SetValue(component, value);
        }


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Blank names fall back to the base ToString, so the prefixed form only appears for
            // named descriptors.
            if (!string.IsNullOrWhiteSpace(Name))
                return string.Format("DBO_Prop_D: {0}", Name);

            return base.ToString();
        }


        #endregion


        #region PropertyDescriptor Members

        /// <summary>
        /// Returns whether resetting an object changes its value.
        /// </summary>
        /// <param name="component">The component to test for reset capability.</param>
        /// <returns>
        /// true if resetting the component changes its value; otherwise, false.
        /// </returns>
        public override bool CanResetValue(object component)
        {
            // Reset is never offered, which matches the empty ResetValue below.
            return false;
        }

        

        /// <summary>
        /// Resets the value for this property of the component. Not Supported.
        /// </summary>
        /// <param name="component">The component with the property value that is to be reset to the default value.</param>
        public override void ResetValue(object component)
        {
        }


        /// <summary>
        /// Returns whether the value of this property should be persisted.
        /// </summary>
        /// <param name="component">The component with the property to be examined for persistence.</param>
        /// <returns>
        /// false always.
        /// </returns>
        public override bool ShouldSerializeValue(object component)
        {
            // Returning false means designers treat these values as not needing persistence.
            return false;
        }

        #endregion
    }
}
