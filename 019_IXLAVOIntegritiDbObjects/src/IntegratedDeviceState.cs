/*
 * Holds the stored runtime state of one integrated device, mapped to the CCTVDeviceState table
 * through the ORM attributes: a state value, a free-text status, a raw state data string, five
 * label/value sensor pairs, a 3D map position and two synchronization row-version counters. The
 * constructor that takes a device copies its ID, so the state row shares the device's key, which
 * matches the one-to-one Device mapping. HasPosition uses the same all-zero test in memory and as
 * a projected SQL column, so queries and loaded objects agree. GetStatusDisplayHint turns State
 * and Status into a colour intensity, and ToString returns Status.
 */
using System;
using System.ComponentModel;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Serialization;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [DelayLoad(false)]
    [Table(Name = "CCTVDeviceState")]
    public partial class IntegratedDeviceState : DBObject, ILocationProvider
    {
        /// <summary>
        /// Copies the device's ID into this object's primary key, so the state and its device share
        /// one key; a null device throws at the first line.
        /// </summary>
        public IntegratedDeviceState(IntegratedDevice device)
        {
            this.ID = device.ID;
            this.Device = device;
        }

        /// <summary>
        /// Leaves ID as Guid.Empty and Device null until they are assigned.
        /// </summary>
        public IntegratedDeviceState()
        {
        }

        #region Fields

        /// <summary>
        /// Backing field for the one-to-one Device link; the ID-taking constructor sets it together
        /// with ID.
        /// </summary>
        private IntegratedDevice m_Device;

        private DeviceState m_State;

        private string m_Status;

        /// <summary>
        /// Holds raw state text separately from the shorter display Status.
        /// </summary>
        private string m_StateData;

        private string m_SensorLabel1;
        private double m_SensorValue1;

        private string m_SensorLabel2;

        private double m_SensorValue2;

        private string m_SensorLabel3;

        private double m_SensorValue3;

        private string m_SensorLabel4;

        private double m_SensorValue4;

        private string m_SensorLabel5;

        private double m_SensorValue5;

        private double m_xPosition;

        private double m_yPosition;

        private double m_zPosition;

        private long m_highestSyncedRowVersion;

        private long m_highestSyncedStateRowVersion;

        #endregion //Fields

        #region Properties
        #region Mapped

        [PrimaryKey]
        public Guid ID { get; set; }

        [OneToOne]
        public IntegratedDevice Device
        {
            get { return this.m_Device; }
            set { this.m_Device = value; }
        }

        [Column]
        [IRDisplayName("State")]
        [ReadOnly(true)]
        public DeviceState State
        {
            get { return this.m_State; }
            set { this.m_State = value; }
        }

        [Column]
        [IRDisplayName("Status")]
        [ReadOnly(true)]
        public string Status
        {
            get { return this.m_Status; }
            set { this.m_Status = value; }
        }

        /// <summary>
        /// Mapped as a string column with no FieldLength, unlike the sensor labels, which are
        /// limited to 32.
        /// </summary>
        [Column(FieldType = System.Data.DbType.String)]
        public string StateData
        {
            get { return this.m_StateData; }
            set { this.m_StateData = value; }
        }

        /// <summary>
        /// Each label pairs with the sensor value of the same number; labels are limited to 32
        /// characters by FieldLength.
        /// </summary>
        [Column(FieldLength = 32)]
        [IRDisplayName("Sensor Label 1")]
        [ReadOnly(true)]
        public string SensorLabel1
        {
            get { return this.m_SensorLabel1; }
            set { this.m_SensorLabel1 = value; }
        }

        [Column]
        [IRDisplayName("Sensor Value 1")]
        [ReadOnly(true)]
        public double SensorValue1
        {
            get { return this.m_SensorValue1; }
            set { this.m_SensorValue1 = value; }
        }

        [Column(FieldLength = 32)]
        [IRDisplayName("Sensor Label 2")]
        [ReadOnly(true)]
        public string SensorLabel2
        {
            get { return this.m_SensorLabel2; }
            set { this.m_SensorLabel2 = value; }
        }

        [Column]
        [IRDisplayName("Sensor Value 2")]
        [ReadOnly(true)]
        public double SensorValue2
        {
            get { return this.m_SensorValue2; }
            set { this.m_SensorValue2 = value; }
        }

        [Column(FieldLength = 32)]
        [IRDisplayName("Sensor Label 3")]
        [ReadOnly(true)]
        public string SensorLabel3
        {
            get { return this.m_SensorLabel3; }
            set { this.m_SensorLabel3 = value; }
        }

        [Column]
        [IRDisplayName("Sensor Value 3")]
        [ReadOnly(true)]
        public double SensorValue3
        {
            get { return this.m_SensorValue3; }
            set { this.m_SensorValue3 = value; }
        }

        [Column(FieldLength = 32)]
        [IRDisplayName("Sensor Label 4")]
        [ReadOnly(true)]
        public string SensorLabel4
        {
            get { return this.m_SensorLabel4; }
            set { this.m_SensorLabel4 = value; }
        }


        [Column]
        [IRDisplayName("Sensor Value 4")]
        [ReadOnly(true)]
        public double SensorValue4
        {
            get { return this.m_SensorValue4; }
            set { this.m_SensorValue4 = value; }
        }

        [Column(FieldLength = 32)]
        [IRDisplayName("Sensor Label 5")]
        [ReadOnly(true)]
        public string SensorLabel5
        {
            get { return this.m_SensorLabel5; }
            set { this.m_SensorLabel5 = value; }
        }


        [Column]
        [IRDisplayName("Sensor Value 5")]
        [ReadOnly(true)]
        public double SensorValue5
        {
            get { return this.m_SensorValue5; }
            set { this.m_SensorValue5 = value; }
        }

        /// <summary>
        /// The three coordinates are NotNull columns, so an unplaced device stores 0, 0, 0 rather
        /// than null, and HasPosition reads that as no position.
        /// </summary>
        [Column(NotNull = true)]
        [IRDisplayName("Location X Coordinate")]
        [ReadOnly(true)]
        public double XPosition
        {
            get { return this.m_xPosition; }
            set { this.m_xPosition = value; }
        }

        [Column(NotNull = true)]
        [IRDisplayName("Location Y Coordinate")]
        [ReadOnly(true)]
        public double YPosition
        {
            get { return this.m_yPosition; }
            set { this.m_yPosition = value; }
        }

        [Column(NotNull = true)]
        [IRDisplayName("Location Z Coordinate")]
        [ReadOnly(true)]
        public double ZPosition
        {
            get { return this.m_zPosition; }
            set { this.m_zPosition = value; }
        }

        /// <summary>
        /// The SQL expression mirrors the getter for filtering and sorting; NotInSelect keeps it
        /// out of loads, so loaded objects compute it in C#. A device placed exactly at the origin
        /// therefore reads as having no coordinates.
        /// </summary>
        [IRDisplayName("Has Map Coordinates")]
        [ReadOnly(true)]
        [ProjectedColumn(RawSQL = "(CASE WHEN XPosition = 0 AND YPosition = 0 AND ZPosition = 0 THEN 0 ELSE 1 END)", RawSQLPostgresql = "(CASE WHEN XPosition = 0 AND YPosition = 0 AND ZPosition = 0 THEN 0 ELSE 1 END)", NotInSelect = true, Alias = "HasPosition") ]
        public bool HasPosition {
            get {
                // Any non-zero axis counts, so (0, 0, 5) gives true and (0, 0, 0) gives false.
                return XPosition != 0 || YPosition != 0 || ZPosition != 0;
            }
        }


        /// <summary>
        /// Both sync counters are NotNull, so a new row starts at 0.
        /// </summary>
        [Column(NotNull = true)]
        [IRCategory("Synchronization")]
        [IRDisplayName("Highest Synced Row Version")]
        [ReadOnly(true)]
        public long HighestSyncedRowVersion
        {
            get { return this.m_highestSyncedRowVersion; }
            set { this.m_highestSyncedRowVersion = value; }
        }

        [Column(NotNull = true)]
        [IRCategory("Synchronization")]
        [IRDisplayName("Highest Synced Entity State Row Version")]
        [ReadOnly(true)]
        public long HighestSyncedStateRowVersion
        {
            get { return this.m_highestSyncedStateRowVersion; }
            set { this.m_highestSyncedStateRowVersion = value; }
        }

        #endregion //Mapped
        #endregion //Properties
        #region Methods
        /// <summary>
        /// The checks run in order and each later match overwrites the earlier one, so the
        /// precedence is Red over Blue over Yellow over Green, with Normal when nothing matches.
        /// For example, State Online with Status "Door Alarm" goes Green then Yellow and ends
        /// Yellow, while State Offline with the same Status ends Red.
        /// </summary>
        internal StatusDisplayHint GetStatusDisplayHint()
        {
            var displayHint = new StatusDisplayHint { Intensity = StatusIntensity.Normal };

            if (this.State == DeviceState.Online || this.State == DeviceState.Enabled)
            {
                displayHint.Intensity = StatusIntensity.Green;
            }
            // The null check keeps Contains from throwing on an unset Status; Contains is
            // case-sensitive, so "alarm" in lower case does not match.
            if ((this.Status != null && this.Status.Contains("Alarm")) || this.State == DeviceState.Alarm)
            {
                displayHint.Intensity = StatusIntensity.Yellow;
            }
            // Connected overrides an alarm found in Status, because this check comes after the
            // alarm check.
            if (this.State == DeviceState.Connected)
            {
                displayHint.Intensity = StatusIntensity.Blue;
            }
            if (this.State == DeviceState.Offline || this.State == DeviceState.Error || this.State == DeviceState.Disabled)
            {
                displayHint.Intensity = StatusIntensity.Red;
            }
            return displayHint;
        }

        #endregion //Methods
        #region Translation

        /// <summary>
        /// Returns Status unchanged, so it is null when no status has been set.
        /// </summary>
        public override string ToString()
        {
            return this.Status;
        }

        #endregion
    }
}
