/*
 * Holds import settings for one entity type, storing the type by name so it serializes and can be
 * resolved again.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Common.ImportExport
{
    public class TypeImportSettings
    {
        public TypeImportSettings()
        {
            // Both constructors leave KeyFields as an empty list rather than null.
            KeyFields = new List<string>();
        }
        public TypeImportSettings(Type type) : this()
        {
            Type = type;
            TypeName = type.Name;
            var info = EntityManager.GetEntityInfo(type);

            Behaviour = TypeImportBehaviour.UpdateOrNew;
        }

        [XmlIgnore]
        public Type Type
        {
            // An explicitly set type wins; otherwise the name is looked up through ORMTypeInfo,
            // yielding null when the name is null or unknown.
            get { return _type ?? (TypeName == null ? null : ORMTypeInfo.Get(TypeName)?.Type); }
            set { _type = value; }
        }

        private Type _type;
        public string TypeName { get; set; }

        public TypeImportBehaviour Behaviour { get; set; }
        public TypedIdentifier NavigationGroup { get; set; }
        public List<string> KeyFields { get; set; }
    }
}
