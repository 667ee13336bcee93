/*
 * A property descriptor that stands for a type rather than a real property. It is named after the
 * type and reports that type as its PropertyType, with Entity as the component type. It holds no
 * value: reads return null, and writes and resets do nothing, so it carries only type information.
 */
using System;
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects;
namespace App.Schematics {
    public class TypePropertyDescriptor : PropertyDescriptor {
        private Type propertyType;

        public TypePropertyDescriptor( Type type ) : base( type.Name, new Attribute[0] ) {
            propertyType = type;
        }

        public TypePropertyDescriptor( Type type, Attribute[] attributes ) : base(
            type.Name, attributes ) {
            propertyType = type;
        }

        public override bool CanResetValue( object component ) { return false; }

        public override Type ComponentType => typeof( Entity );

        public override object GetValue( object component ) { return null; }

        public override bool IsReadOnly => false;

        public override Type PropertyType => propertyType;

        public override void ResetValue( object component ) { }

        public override void SetValue( object component, object value ) { }

        public override bool ShouldSerializeValue( object component ) { return false; }
    }
}
