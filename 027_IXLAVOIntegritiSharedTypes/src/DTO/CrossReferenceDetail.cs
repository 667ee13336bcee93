/*
 * Records the cross-references of one object, identified by its type, id and name. ReferencesTo
 * and ReferencesFrom each hold Item entries that name another object and a property string.
 */
using System;
using System.Collections.Generic;

using System.Security.Cryptography;
using IXLAVO.Integriti.DbObjects;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class CrossReferenceDetail
    {
        public CrossReferenceDetail(Type type, object id, string name)
        {
            this.Type = type;
            this.ID = id;
            this.Name = name;
            // Both lists start empty rather than null, so callers can add entries straight away
            // and can loop over an object that has no references.
            this.ReferencesTo = new List<Item>();
            this.ReferencesFrom = new List<Item>();
        }
        public Type Type { get; set; }
        /// <summary>
        /// ID is typed as object, so ids of any key type fit here and in Item.
        /// </summary>
        public object ID { get; set; }
        public string Name { get; set; }

        public List<Item> ReferencesTo { get; set; }
        public List<Item> ReferencesFrom { get; set; }

        /// <summary>
        /// Item is fixed once built: its setters are private, so only its constructor assigns the
        /// type, id, name and property.
        /// </summary>
        public class Item
        {
            public Item(Type type, object id, string name, string property)
            {
                this.Type = type;
                this.ID = id;
                this.Name = name;
                this.Property = property;
            }

            public Type Type { get; private set; }
            public object ID { get; private set; }
            public string Name { get; private set; }
            public string Property { get; private set; }

        }

    }
}
