using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <inheritdoc />
    public abstract class ResourceBase : IntegritiObject
    {
        public ResourceBase()
        {
            // Every new resource gets a fresh key at construction, so even a record that is never
            // saved has a unique ID.
            ID = Guid.NewGuid();
        }

        [PrimaryKey] public Guid ID { get; set; }

        /// <summary>
        /// The type of the resource
        /// </summary>
        public abstract Types Type { get; }

        /// <summary>
        /// The type of resource specified by the record
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum Types
        {
            /// <summary>
            /// The IRDescription text is what the converter shows; the member name Noise is
            /// displayed as "Sound".
            /// </summary>
            [IRDescription("Image")]
            Image,
            [IRDescription("Sound")]
            Noise,

            // Macro media the control workstation action picks (047)
            [IRDescription("Macro")]
            Macro
        }

        public override string ToString()
        {
            // A null or empty name falls back to translated placeholder text, so display never
            // shows a blank entry.
            if (!string.IsNullOrEmpty(Name))
                return Name;

            return TS.Translate("File not selected");
        }
    }
}
