/*
 * Persisted, ORM-mapped live state of one RTLS asset, stored in the RTLSAssetState table and
 * linked one-to-one with its asset through a shared ID. It holds map coordinates, tag, input and
 * battery state, heartbeat, movement and the current area or location. Derived read-only values
 * sit on top of these columns: whether the asset has a position, a battery voltage that may be
 * hidden, and a colour hint for the status.
 */
using IXLAVO.ORM.Mapping;

using System;
using System.Data;
using System.Xml.Linq;
using IXLAVO.Util.Translation;
using System.ComponentModel;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table(Name = "RTLSAssetState")]
    [DelayLoad(false)]
    public class RTLSAssetState : IXLAVO.ORM.DBObject, ILocationProvider
    {
        /// <summary>
        /// Reads asset.ID, so the asset must not be null, and gives this state row the same primary
        /// key as its asset. All three state enums start as Unknown.
        /// </summary>
        public RTLSAssetState(RTLSAsset asset)
        {
            AssociatedAsset = asset;
            ID = asset.ID;
            State = RTLSTagState.Unknown;
            InputState = RTLSTagInputState.Unknown;
            BatteryState = RTLSTagBatteryState.Unknown;
        }

        /// <summary>
        /// Every property keeps its default here, so the coordinates are 0 and HasPosition is
        /// false.
        /// </summary>
        public RTLSAssetState()
        {
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [OneToOne()]
        public RTLSAsset AssociatedAsset { get; set; }

        [IRDisplayName("State")]
        [ReadOnly(true), Column]
        public RTLSTagState State { get; set; }

        [ReadOnly(true), Column, IRDisplayName("Status")]
        public string Status { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string StateData { get; set; }

        [Column(NotNull = true)]
        [ReadOnly(true)]
        [IRDisplayName("X Coordinate")]
        [IRCategory("Coordinates")]
        [IRDescription("The x coordinate for the asset on the schematic map.")]
        public double XPosition { get; set; }

        [Column(NotNull = true)]
        [ReadOnly(true)]
        [IRDisplayName("Y Coordinate")]
        [IRCategory("Coordinates")]
        [IRDescription("The y coordinate for the asset on the schematic map.")]
        public double YPosition { get; set; }


        [Column(NotNull = true)]
        [ReadOnly(true)]
        [IRDisplayName("Z Coordinate")]
        [IRCategory("Coordinates")]
        [IRDescription("The z coordinate for the asset on the schematic map.")]
        public double ZPosition { get; set; }

        /// <summary>
        /// The SQL expression mirrors the getter, so queries can filter on HasPosition without
        /// loading rows. For example, (0, 0, 5) gives 1 in SQL and true in C#.
        /// </summary>
        [ReadOnly(true)]
        [IRDisplayName("Has Map Coordinates")]
        [ProjectedColumn(Alias = "HasPosition", NotInSelect = true, RawSQL = "(CASE WHEN XPosition = 0 AND YPosition = 0 AND ZPosition = 0 THEN 0 ELSE 1 END)", RawSQLPostgresql ="(CASE WHEN XPosition = 0 AND YPosition = 0 AND ZPosition = 0 THEN 0 ELSE 1 END)")]
        public bool HasPosition
        {
            get
            {
                // The origin (0, 0, 0) counts as having no position. A non-zero value on any one
                // axis is enough.
                return XPosition != 0 || YPosition != 0 || ZPosition != 0;
            }
        }

        [IRDisplayName("Input State")]
        [ReadOnly(true), Column]
        public RTLSTagInputState InputState { get; set; }

        private double m_batteryVoltage;
        [Column]
        public double BatteryVoltage
        {
            get
            {
                return m_batteryVoltage;
            }
            // Any assignment marks the voltage as reported, even 0. This separates a reported 0 V
            // from a voltage that was never set.
            set
            {
                m_batteryVoltage = value;
                HasBatteryVoltage = true;
            }
        }

        [ReadOnly(true)]
        [IRDisplayName("Has Battery Voltage")]
        [Column]
        public bool HasBatteryVoltage { get; set; }

        [IRDisplayName("Battery Voltage")]
        [ReadOnly(true)]
        public double? DisplayBatteryVoltage
        {
            get
            {
                // Null is returned when no voltage was ever set, or when the battery is Absent
                // even though a stale voltage exists.
                if (!HasBatteryVoltage || BatteryState == RTLSTagBatteryState.Absent)
                    return null;
                else
                    return BatteryVoltage;
            }
        }

        [IRDisplayName("Battery State")]
        [Column]
        [ReadOnly(true)]
        public RTLSTagBatteryState BatteryState { get; set; }

        [Column]
        [IRDisplayName("Heart Beat")]
        [ReadOnly(true)]
        public DateTimeOffset HeartBeat { get; set; }

        [ReadOnly(true)]
        [IRDisplayName("Is Moving")]
        [Column]
        public bool IsMoving { get; set; }


        [IRDisplayName("Current Area/Location")]
        [ReadOnly(true)]
        [ManyToOne(ColumnName = "AreaOrLocation_ID", NotEnforced=true)]
        public Entity AreaOrLocation { get; set; }


        /// <summary>
        /// The checks run in order and later ones overwrite earlier ones. Offline (Red) beats any
        /// alarm, and an alarm beats Online. For example, State Online with Status "Alarm: tamper"
        /// gives Yellow. The "Alarm" match is case-sensitive.
        /// </summary>
        internal StatusDisplayHint GetStatusDisplayHint()
        {
            StatusDisplayHint hint = new StatusDisplayHint() { Intensity = StatusIntensity.Normal };

            if (State == RTLSTagState.Online)
            {
                hint.Intensity = StatusIntensity.Green;
            }
            if ((Status != null && Status.Contains("Alarm")) || State == RTLSTagState.Alarm || State == RTLSTagState.Unknown)
            {
                hint.Intensity = StatusIntensity.Yellow;
            }
            if (State == RTLSTagState.Offline)
            {
                hint.Intensity = StatusIntensity.Red;
            }
            return hint;
        }


        /// <summary>
        /// Returns Status unchanged, which can be null.
        /// </summary>
        public override string ToString()
        {
            return Status;
        }
    }
}
