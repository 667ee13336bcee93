/*
 * Holds a controller's comms task as a mapped entity, along with the enums its properties and
 * programming classes choose from. The task's type and its Programming object are kept in step:
 * assigning either one updates the other, and a changed type gets a new programming object from
 * the CreateProgramming factory. Mode and BackupTask are plain stored values, while Programming is
 * mapped as a cascading composition. Each enum is tagged with EnumDescriptionTypeConverter, and
 * most members carry IRDescription texts for display.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A comms task is built from a controller and a number handed to ControllerEntity; the
    /// settings for its type live in the Programming object, whose class follows CommsType.
    /// </summary>
    [Serializable]
    [TypeId(EntityType.CommsTask)]
    [Table]
    [EntityDisplayName("Comms Task", "Comms Tasks")]
    public class CommsTask : ControllerEntity
    {
        /// <summary>
        /// Passes the owning controller and the task number to ControllerEntity; the type stays
        /// None and Programming stays null until one of them is assigned.
        /// </summary>
        public CommsTask(Controller controller, int number) : base(controller, number)
        {
        }

        /// <summary>
        /// Parameterless form that leaves the same empty state as the other constructor: CommsType
        /// None, no programming and no backup task.
        /// </summary>
        public CommsTask()
        {
        }

        protected override EntityType EntityType { get { return EntityType.CommsTask; } }

        /// <summary>
        /// Every comms task reports the same fixed limit of 65535, whatever its controller or type.
        /// </summary>
        public override int MaxAddressSize { get { return 65535; } }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum SiaIpInternetProtocol
        {
            [IRDescription("TCP-2021")]
            TCP,
            [IRDescription("UDP-2021")]
            UDP
        }

        private CommsTaskProgramming m_programming;

        /// <summary>
        /// The cascading delete and update tie the programming row, referenced through
        /// CommsTaskProgramming_ID, to this task.
        /// </summary>
        [Composition]
        [ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade, ColumnName = "CommsTaskProgramming_ID")]
        [IRDisplayName("Programming"), IRCategory("Details")]
        public CommsTaskProgramming Programming
        {
            get
            {
                return m_programming;
            }
            set
            {
                // The field is stored before CommsType is touched, so the CommsType setter sees
                // this object, finds its Type matching and keeps it. With the order reversed, the
                // setter would compare against the old programming and build a throwaway object
                // through CreateProgramming before this assignment overwrote it.
                m_programming = value;
                // A null programming maps to None, so clearing Programming also clears the type.
                // Example: assigning a programming whose Type is Dialler to a task of type None
                // sets m_ctType to Dialler, and since Programming.Type already matches, no new
                // object is created.
                CommsType = value != null ? value.Type : CommsTaskType.None;
            }
        }

        #region struct members

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum CommsTaskType
        {
            [IRDescription("(None)")]
            None = 0,

            [IRDescription("Integriti")]
            Integriti = 1,

            [IRDescription("Monitor")]
            Monitor = 2,

            [IRDescription("Dialler")]
            Dialler = 3,

            [IRDescription("GSM")]
            GSM = 4,

            [IRDescription("Automation")]
            Automation = 5,

            /// <summary>
            /// Value 6 is skipped here; a cast of 6 into this enum reaches CreateProgramming's
            /// default branch and throws.
            /// </summary>
            [IRDescription("EMS")]
            EMS = 7,

            [IRDescription("Securitel")]
            Securitel = 8,

            [IRDescription("Intercom")]
            Intercom = 9,

            [IRDescription("BMS")]
            Bms = 10,

            [IRDescription("En32pin")]
            En32pin = 11,

            [IRDescription("SkyTunnel Reporting")]
            Skytunnel = 12,

            /// <summary>
            /// Value 13 is skipped as well, so PeerToPeer jumps from Skytunnel's 12 to 14.
            /// </summary>
            [IRDescription("Peer Reporting")]
            PeerToPeer = 14,

            [IRDescription("Intrepid")]
            Intrepid = 15,

            /// <summary>
            /// The member name and the display text differ: SerialInterface is shown as ARC (Alarm
            /// Reporting &amp; Control).
            /// </summary>
            [IRDescription("ARC (Alarm Reporting & Control)")]
            SerialInterface = 16,

            [IRDescription("NEMTEK")]
            NemTek = 17,

            [IRDescription("ModBus")]
            ModBus = 18,

            [IRDescription("Fire Panel")]
            FirePanel = 19,
            
            [IRDescription("Alarm Reporting")]
            AlarmReporting = 20
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum CommsTaskMode
        {
            [IRDescription("Normal")]
            Normal,

            [IRDescription("Backup")]
            Backup,

            [IRDescription("Client")]
            Client,

            [IRDescription("Server")]
            Server,
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum IntercomType
        {
            [IRDescription("Kenwei")]
            Kenwei,
            [IRDescription("Aiphone")]
            Aiphone,
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum CsvReportingFormat
        {
            [IRDescription("Contact Id")]
            ContactId,
            [IRDescription("SIA")]
            SIA
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum SiaIpReportingFormat
        {
            [IRDescription("Contact Id")]
            ContactId,
            [IRDescription("SIA")]
            SIA
        }

        #endregion


        #region Controller

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum DiallerFormat
        {
            [IRDescription("(None)")]
            None,
            [IRDescription("IRFast")]
            IRFast,
            [IRDescription("Contact ID")]
            ContactID,
            [IRDescription("SIA")]
            SIA,
            [IRDescription("Four Plus Two")]
            FourPlusTwo,
            /// <summary>
            /// CID is an alias with ContactID's value 2, so the two compare equal and a stored 2
            /// cannot say which was meant. GammaFormat below works out to 5, since FourPlusTwo is
            /// 4.
            /// </summary>
            CID = ContactID,

            // 031's GSM dialler format (only compared against); no value of its own, so a new one
            GammaFormat = FourPlusTwo + 1
        }

        #endregion

        #region Alarm Reporting

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum AlarmReportingProtocol
        {
            [IRDescription("None")]
            None,
            /// <summary>
            /// The member name WebWayOne is shown to users as CSL DualCom; code compares against
            /// the name, while the text comes from the IRDescription.
            /// </summary>
            [IRDescription("CSL DualCom")]
            WebWayOne,
            [IRDescription("Trikdis")]
            Trikdis,
            [IRDescription("Brarozo")]
            Brarozo,
            [IRDescription("SIA IP Reporting (UDP/TCP-2021)")]
            SiaIp
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum AlarmReportingWebWayOneFormat
        {
            [IRDescription("Contact Id")]
            ContactId,
            [IRDescription("SIA")]
            SIA
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum AlarmReportingBrarozoFormat
        {
            [IRDescription("Contact Id")]
            ContactId,
            [IRDescription("SIA")]
            SIA
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum CIDMapType
        {
            [IRDescription("Standard")]
            Standard,

            [IRDescription("Access")]
            Access,

            [IRDescription("Sims II")]
            SimsII,

            // Contact ID maps of the IP alarm transmission (020 InputAddressMapper)
            CIDMapIntegritiOEM = 3,
            /// <summary>
            /// The explicit values continue the implicit run, because SimsII is 2; CIDMapScope and
            /// CIDMapSIA carry no IRDescription, unlike the first three members.
            /// </summary>
            CIDMapScope = 4,
            CIDMapSIA = 5
        }

        #endregion

        [IRDescription("Select the Communications format for this Comms Task.")]
        [IRCategory("General")]
        [IRDisplayName("Type")]
        [Column(ColumnName = "Type")]
        public CommsTaskType CommsType
        {
            // Returns the stored field only; the type is never read from Programming on a get.
            get { return m_ctType; }
            set
            {
                // Assigning the current type does nothing. This also ends the nested call made
                // when the new Programming sets CommsType back, provided that programming reports
                // the same Type.
                if (m_ctType != value)
                {
                    m_ctType = value;
                    // An existing programming of the right Type is kept, so a Programming assigned
                    // first is not replaced. Otherwise switching, for example, from Dialler to GSM
                    // discards the Dialler settings and installs a new GsmCTProgramming, and
                    // switching to None installs null.
                    if (Programming == null || Programming.Type != m_ctType)
                    {
                        Programming = CreateProgramming(value);
                    }
                }
            }
        }

        /// <summary>
        /// Backing field for CommsType; its default of None matches the null Programming of a new
        /// entity.
        /// </summary>
        private CommsTaskType m_ctType;

        /// <summary>
        /// Used to specify whether this CT is a primary or backup CT.
        /// </summary>
        [IRDescription("Select whether this Comms Task is a normal Task or a Backup Task.")]
        [IRDisplayName("Mode")]
        [Column]
        [IRCategory("General")]
        public CommsTaskMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }
        private CommsTaskMode m_mode;

        /// <summary>
        /// Used by the primary CT to specify the backup CT number to use if it fails to report the alarm.
        /// </summary>
        [IRDescription("Specifies the Comms Task number that will be used as the Backup Comms Task if required. \r\nThe Backup Task will be triggered after the specified number of Attempts on the Primary Task has failed. \r\nWhen programming the nominated Backup Comms Task, it must be set to “Backup” mode.")]
        [IRDisplayName("Backup Task")]
        [ManyToOne(ColumnName = "BackupTask_ID")]
        [IRCategory("General")]
        public CommsTask BackupTask
        {
            get
            {
                return m_backupTask;
            }
            // Stored as given, with no change to Mode or CommsType of either task; unlike
            // Programming, the mapping declares no cascade options.
            set
            {
                m_backupTask = value;
            }
        }
        private CommsTask m_backupTask;

        /// <summary>
        /// Maps a CommsTaskType to a new, empty programming object of the matching class. None
        /// yields null, which the Programming setter turns back into type None. Every declared
        /// member has a case, so only undefined values such as (CommsTaskType)6 reach the default
        /// and throw ArgumentException with the numeric value in its message.
        /// </summary>
        public static CommsTaskProgramming CreateProgramming(CommsTaskType controllerType)
        {
            switch (controllerType)
            {
                case CommsTaskType.None: return null;
                case CommsTaskType.Integriti: return new IntegritiCTProgramming();
                case CommsTaskType.Monitor: return new MonitorCTProgramming();
                case CommsTaskType.Dialler: return new DiallerCTProgramming();
                case CommsTaskType.GSM: return new GsmCTProgramming();
                case CommsTaskType.Automation: return new AutomationCTProgramming();
                case CommsTaskType.EMS: return new EMSCTProgramming();
                case CommsTaskType.Securitel: return new SecuritelCTProgramming();
                case CommsTaskType.Intercom: return new IntercomCTProgramming();
                case CommsTaskType.Bms: return new BmsCTProgramming();
                case CommsTaskType.En32pin: return new En32PinCTProgramming();
                case CommsTaskType.Skytunnel: return new SkyTunnelCTProgramming();
                case CommsTaskType.PeerToPeer: return new PeerToPeerCTProgramming();
                case CommsTaskType.Intrepid: return new IntrepidCTProgramming();
                case CommsTaskType.SerialInterface: return new SerialInterfaceCTProgramming();
                case CommsTaskType.NemTek: return new NemTekCTProgramming();
                case CommsTaskType.AlarmReporting: return new AlarmReportingCTProgramming();
                case CommsTaskType.ModBus: return new ModBusCTProgramming();
                case CommsTaskType.FirePanel: return new FirePanelCTProgramming();
                default: throw new ArgumentException("Unknown Comms Task Type: " + controllerType);
            }
        }

        /// <summary>
        /// Lists the underlying values in display order and must name each member exactly once.
        /// With the enum's implicit numbering, None=0 comes first, then VeldadexRs232 (2), Koneip (1),
        /// KoneipRcg (5), Mitsubishi (9) and so on, ending with OtisModbus (10). A new member needs
        /// its value added here.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        [CustomEnumSort(new object[] { 0, 2, 1, 5, 9, 8, 3, 7, 11, 6, 4, 10 })]
        public enum CtEmsProtocol
        {
            // The implicit values run in declaration order from None at 0 to OtisModbus at 11, so
            // in the sort array the 11 in ninth place is OtisModbus and the closing 10 is
            // ThyssenIP. Adding a member in the middle would renumber every later one and change
            // what the array selects.
            [IRDescription("(None)")]
            None,
            [IRDescription("Veldadex (IP)")]
            Koneip,
            [IRDescription("Veldadex (Rs232)")]
            VeldadexRs232,
            [IRDescription("Otis (Rs232)")]
            OtisRs232,
            [IRDescription("ThyssenKrupp DSC (Rs232)")]
            ThyssenRs232,
            [IRDescription("Veldadex RCG (IP)")]
            KoneipRcg,
            [IRDescription("Schindler Port")]
            SchindlerPort,

            [IRDescription("Otis (IP)")]
            OtisIP,
            [IRDescription("NewLift (IP)")]
            NewLift,

            [IRDescription("Mitsubishi")]
            Mitsubishi,

            [RequiredFirmwareVersion("21.1")]
            [IRDescription("ThyssenKrupp DSC (IP)")]
            ThyssenIP,

            [RequiredFirmwareVersion("25.2")]
            [IRDescription("Otis (Modbus)")]
            OtisModbus,

        }
    }
}
