using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    /// <summary>
    /// The entity kinds SmartPhoneXmlService serves: the name a request gives, the entity type it
    /// reads and the list type it writes back (pinned by the service's GetEntities callers).
    /// </summary>
    public class EntityTypeInfo
    {
        public string Name { get; private set; }
        public Type ObjectType { get; private set; }
        public Type ListType { get; private set; }

        EntityTypeInfo(string name, Type objectType, Type listType)
        {
            Name = name;
            ObjectType = objectType;
            ListType = listType;
        }

        static List<EntityTypeInfo> all;

        static List<EntityTypeInfo> All => all ?? (all = new List<EntityTypeInfo>
        {
            new EntityTypeInfo(ResourceStrings.FromMilliseconds(154274), typeof(Input), typeof(ConfiguredInputs)),
            new EntityTypeInfo(ResourceStrings.FromMilliseconds(154326), typeof(ControlModule), typeof(ConfiguredModules)),
            new EntityTypeInfo(ResourceStrings.FromMilliseconds(154372), typeof(Auxiliary), typeof(ConfiguredAuxiliaries)),
            new EntityTypeInfo(ResourceStrings.FromMilliseconds(154416), typeof(Door), typeof(ConfiguredDoors)),
            new EntityTypeInfo(ResourceStrings.FromMilliseconds(150558), typeof(Area), typeof(ConfiguredAreas)),
            new EntityTypeInfo(ResourceStrings.FromMilliseconds(154499), typeof(AuxiliaryList), typeof(ConfiguredXlists)),
            new EntityTypeInfo(ResourceStrings.FromMilliseconds(154547), typeof(GeneralVariable), typeof(ConfiguredGvars)),
            new EntityTypeInfo(ResourceStrings.FromMilliseconds(154599), typeof(NamedAction), typeof(ConfiguredPactions)),
            new EntityTypeInfo(ResourceStrings.FromMilliseconds(154663), typeof(ActionList), typeof(ConfiguredActionlists)),
        });

        public static EntityTypeInfo Find(string name)
        {
            return All.FirstOrDefault(e => string.Equals(e.Name, name, StringComparison.InvariantCultureIgnoreCase));
        }
    }

    [System.Xml.Serialization.XmlType("ConfiguredInputs")]
    public class ConfiguredInputs : ConfiguredEntities
    {
        public ConfiguredInputs() { }
        public ConfiguredInputs(List<object> entities) : base(entities) { }
    }

    [System.Xml.Serialization.XmlType("ConfiguredAuxiliaries")]
    public class ConfiguredAuxiliaries : ConfiguredEntities
    {
        public ConfiguredAuxiliaries() { }
        public ConfiguredAuxiliaries(List<object> entities) : base(entities) { }
    }

    [System.Xml.Serialization.XmlType("ConfiguredDoors")]
    public class ConfiguredDoors : ConfiguredEntities
    {
        public ConfiguredDoors() { }
        public ConfiguredDoors(List<object> entities) : base(entities) { }
    }

    [System.Xml.Serialization.XmlType("ConfiguredAreas")]
    public class ConfiguredAreas : ConfiguredEntities
    {
        public ConfiguredAreas() { }
        public ConfiguredAreas(List<object> entities) : base(entities) { }
    }

    /// <summary>The reply to an action request: the outcome text.</summary>
    public class ActionResult
    {
        public string Result { get; set; }
    }

    /// <summary>The reply to a multi request: one entity list (or error) per requested kind.</summary>
    public class multi
    {
        public List<object> items = new List<object>();
    }

    /// <summary>Stands in a multi reply for a kind that could not be read.</summary>
    public class error
    {
        public string message;

        public error() { }

        public error(string message)
        {
            this.message = message;
        }
    }

    /// <summary>The areas reply: the area asked for, if it was found.</summary>
    public class areas
    {
        public long id;
        public string name;

        public areas() { }

        public areas(Area area)
        {
            id = area.ID;
            name = area.Name;
        }
    }
}
