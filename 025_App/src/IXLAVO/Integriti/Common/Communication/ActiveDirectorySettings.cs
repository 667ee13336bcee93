/*
 * Holds the configuration of a directory-synchronisation handler as plain properties, with display
 * attributes that a property editor reads. The password is stored in WindowsPassword, and the
 * editor sees it only through the masked UIWindowsPassword wrapper. The partial sync interval is
 * kept as raw ticks so it survives XML serialization, while the TimeSpan view is XmlIgnore'd. The
 * obsolete ExportToADSettings property reads an older serialized shape into ExportSettings but is
 * never written out again.
 */
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Common.Communication
{
    public class ActiveDirectorySettings : CommunicationServiceSettings
    {
        [IRDisplayName("Use LDAPS")]
        [IRDescription("Select to use LDAPS for Active Directory connections")]
        [IRCategory("Basic Configuration")]
        public bool UseLDAPs{ get; set; }

        [Visibility(VisLevel.InvisibleReadOnly)]
        [IRDisplayName("Active Directory Path")]
        [IRDescription("Enter location of the active directory server in the form 'corp.company.com'")]
        [IRCategory("Basic Configuration")]
        public string ADPath{ get; set; }
        [IRDisplayName("Import Configuration")]
        [IRCategory("Import Settings")]
        public ColumnMappingResyncSummary ImportSettings { get; set; }
        

        [Visibility(VisLevel.InvisibleReadOnly)]
        [IRDisplayName("Groups To Monitor")]
        [IRDescription("Select the Groups in the selected Active Directory domain that should be monitored.\r\nIf an Organisation Unit is selected, all Users in the selected OU will be synchronised only if they are members of the selected Groups. " +
               "If no OU is selected, all Users in the selected AD domain that are members of the selected Groups will be synchronised.\r\n" +
               "If no Groups are selected, an Organisational Unit must be used instead.")]
        [IRCategory("Import Filter")]
        public string GroupNames{ get; set; }

        [IRDisplayName("Log Review Messages")]
        [IRDescription("Select to log summary messages to Review whenever changes are made to Users by this Active Directory Communications Handler. If unchecked, log messages will still be written to the log")]
        [IRCategory("Basic Configuration")]
        public bool LogReviewMessages{ get; set; }

        [Visibility(VisLevel.InvisibleReadOnly)]
        [IRDescription("Select an Organisation Unit in the selected Active Directory domain that should be monitored.\r\n" +
            "If an OU is selected, only Users under the selected OU will be monitored.\r\n" +
            "If no OU is selected, a Group filter must be entered instead.")]
        [IRDisplayName("Organisational Unit To Monitor")]
        [IRCategory("Import Filter")]
        public  string ContainerOU{ get; set; }

        [IRDescription("Enter the username of the Windows User to use to connect to the Active Directory.\r\n" +
            "Leaving blank will result in connecting to the Active Directory as the Windows User logged into the Integriti Application Server.\r\nNOTE: " +
            "This user must have sufficient access rights to read from and/or write to the Active Directory")]
        [IRDisplayName("Windows Username")]
        [IRCategory("Login Details")]
        public string WindowsUsername { get; set; }

        /// <summary>
        /// Hidden from the property editor but still a public read/write property, so it is the
        /// value that gets serialized and used.
        /// </summary>
        [Browsable(false)]
        [IRDescription("Enter the password of the Windows User to use to connect to the Active Directory.")]
        public string WindowsPassword { get; set; }
        /// <summary>
        /// Mask text the editor shows in place of a stored password; the setter below treats it as
        /// "unchanged".
        /// </summary>
        public const string PASSWORD_SENTINEL_VALUE = "********";

        [PasswordPropertyText]
        [IRDisplayName("Windows Password")]
        [IRDescription("Enter the password of the Windows User to use to connect to the Active Directory.")]
        [IRCategory("Login Details")]
        public string UIWindowsPassword { 
            // The real password never reaches the editor: any non-empty stored value shows as the
            // mask, and an empty or null one shows as "".
            get { return !String.IsNullOrEmpty(this.WindowsPassword) ? PASSWORD_SENTINEL_VALUE : ""; }
            set
            {
                // Writing the mask back leaves WindowsPassword alone, so saving an untouched
                // editor keeps the password. Any other value, including "" or null, replaces it. A
                // real password that equals the mask text cannot be entered this way.
                if (!PASSWORD_SENTINEL_VALUE.Equals(value))
                { this.WindowsPassword = value; }
            } 
        }
        
        [IRDisplayName("Full Sync Time")]
        [TimeEditor]
        [IRDescription("Select the time of day for full synchronisations to occur. This will add and remove users as well as synchronising changes")]
        [IRCategory("Import Sync Times")]
        public DateTime FullSyncFrequency{ get; set; }


        [IRDisplayName("Full Sync Frequency")]
        [IRDescription("Choose how often a full sync should happen.\r\n  - Once per Day will perform a full sync at the selected Full Sync Time daily.\r\n" +
            "  - Twice per Day will perform a full sync twice a day every 12 hours from the Full Sync Time specified i.e 5AM and 5PM.\r\n" +
            "  - Once per Hour will perform a full sync hourly from the Full Sync Time specified i.e 10:30, 11:30, 12:30, etc.")]
        [IRCategory("Import Sync Times")]
        public SyncFrequency FullSyncFreqType{ get; set; }

        /// <summary>
        /// EnumDescriptionTypeConverter lets the editor list the IRDescription texts rather than
        /// the raw member names.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum SyncFrequency
        {
            [IRDescription("Once per Day")]
            Daily,
            [IRDescription("Twice per Day")]
            HalfDaily,
            [IRDescription("Once per Hour")]
            Hourly
        }

        /// <summary>
        /// Serialized backing store for PartialSyncFrequency, in 100-nanosecond ticks; the
        /// constructor's 5 minutes is stored as 3,000,000,000.
        /// </summary>
        public long PartialSyncFrequencyTicks { get; set; }

        /// <summary>
        /// The editor limits are in milliseconds: 0xFFFF * 1000 ms is 65,535 seconds, which is 18 h
        /// 12 m 15 s, the largest interval it accepts.
        /// </summary>
        [IRCategory("Import Sync Times")]
        [TimeEditor(EditMask = "'Every' hh 'hrs' mm 'mins' ss 'secs'", MaximumValueMS = 0xFFFF * 1000, MinimumValueMS = 0)]
        [IRDisplayName("Partial Sync Frequency")]
        [IRDescription("Select a frequency for partial synchronisations to occur. This will only synchronise changes made to users in the Active Directory that increment the Active Directory's USN, and will not re-synchronise the Navigation Group (if enabled).")]
        [XmlIgnore]
        public TimeSpan PartialSyncFrequency{
            get { return TimeSpan.FromTicks(this.PartialSyncFrequencyTicks); }
            set { this.PartialSyncFrequencyTicks = value.Ticks; }
        }

        [IRCategory("Export Settings")]
        [IRDisplayName("Export Configuration")]
        public ColumnMappingSummary ExportSettings { get; set; }

        /// <summary>
        /// This is intended to map old export settings to the new contract and keep serialized settings working.
        /// </summary>
        [Obsolete("ExportToADSettings is deprecated, please use ExportSettings instead.")]
        public ColumnMappingResyncSummary ExportToADSettings
        {
            get
            {
                // Builds a new object on every read, so setting SkipBlankColumns on the returned
                // object does not reach ExportSettings; assign the whole property instead.
                return new ColumnMappingResyncSummary { SkipBlankColumns = ExportSettings.SkipBlankColumns, ColumnMappings = ExportSettings.ColumnMappings, EnabledAccountOutputValue = ExportSettings.EnabledAccountOutputValue };
            }
            set 
            {
                // A null value is ignored and leaves ExportSettings as it was.
                if(value != null)
                {
                    ExportSettings.SkipBlankColumns = value.SkipBlankColumns;
                    ExportSettings.ColumnMappings = value.ColumnMappings;
                    ExportSettings.EnabledAccountOutputValue = value.EnabledAccountOutputValue;
                }
            }
        }

        /// <summary>
        /// XmlSerializer honours the ShouldSerialize pattern, so this legacy property can still be
        /// read from old XML but is never written.
        /// </summary>
        public bool ShouldSerializeExportToADSettings()
        {
            return false;
        }

        /// <summary>
        /// XmlSerializer runs this constructor before it applies stored values, so these defaults
        /// remain only for elements missing from the XML. The ExportToADSettings setter relies on
        /// ExportSettings already existing.
        /// </summary>
        public ActiveDirectorySettings()
        {
            this.PartialSyncFrequency = TimeSpan.FromMinutes(5);
            this.ImportSettings = new ColumnMappingResyncSummary();
            this.ExportSettings = new ColumnMappingSummary();
            this.LogReviewMessages = true;
        }
    }
}
