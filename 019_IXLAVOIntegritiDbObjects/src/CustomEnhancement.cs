/*
 * Holds settings and result data for custom enhancements. One settings shape with a
 * verbose-logging flag serves both the per-instance and the global settings. A result carries
 * success, message and title, and an identity pairs an enhancement's ID with its row version.
 */
using System;
using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Serialization;
using IRTranslate = IXLAVO.Util.Translation.IRDisplayNameAttribute;
using IRCategory = IXLAVO.Util.Translation.IRCategoryAttribute;

namespace IXLAVO.Integriti.DbObjects
{
    public class CustomEnhancementPerInstanceSettings
    {
        [IRCategory("Settings"),IRTranslate("Per Instance Settings")]
        public SettingsBase PerInstanceSettings { get; set; }

        [IRTranslate("Global Settings"), IRCategory("Settings")]
        public SettingsBase GlobalSettings { get; set; }
    }

    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class SettingsBase
    {
        [IRCategory("Diagnostics"), IRTranslate("Verbose Logging")]
        public bool Log { get; set; }

        public override string ToString()
        {
            // Fixed text, returned whatever the Log value is.
            return "Click to Expand";
        }
    }

    public partial class CustomEnhancementResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }
    }

    public class CustomEnhancementVersionedID
    {
        public CustomEnhancementVersionedID() { }
        /// <summary>
        /// Copies ID and RowVersion from the given enhancement, so ce must not be null.
        /// </summary>
        public CustomEnhancementVersionedID(CustomEnhancement ce)
        {
            ID = ce.ID;
            Version = ce.RowVersion;
        }

        public Guid ID { get; set; }    
        public Int64 Version { get; set; }

        /// <summary>
        /// Hashes on ID alone. Instances equal under Equals share an ID, so they hash alike, and
        /// every version of one ID lands in the same bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            var c = obj as CustomEnhancementVersionedID;
            if (c == null)
                return false;

            // Both fields must match: the same ID at versions 3 and 4 compares unequal.
            return c.ID == this.ID && c.Version == this.Version;
        }
    }
}
