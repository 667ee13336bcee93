using System;
using System.ComponentModel;
using IXLAVO.ORM.Engine;

namespace Singletons
{
    /// <summary>
    /// Turns a REST address into the id of an entity type other than Entity (EntityController.FindByAddress):
    /// the address is read as the type's key, a GUID for Guid-keyed types, a number for the others.
    /// </summary>
    internal static class ClassProvider
    {
        internal static class GuidDataTypeEntityRedirector
        {
            internal static AddressTranslator GetTranslator(Type entityType) => new AddressTranslator(ORMTypeInfo.Get(entityType).PrimaryKey.TargetType);
        }

        internal sealed class AddressTranslator
        {
            private readonly Type keyType;

            internal AddressTranslator(Type keyType)
            {
                this.keyType = keyType;
            }

            internal object ConvertToId(string address) => TypeDescriptor.GetConverter(keyType).ConvertFromInvariantString(address);
        }
    }
}
