/*
 * Adds persisted settings to the reader module through ORM mapping attributes: four more lift car
 * references, cache retention periods and a verbose review flag for offline operation, and
 * per-door entry REN button switches. The IRDisplayName, IRCategory and IRDescription attributes
 * give each property the label, group and help text shown to users, and the ORM attributes tie
 * each property to storage. No logic runs here; every member is an auto-property whose value is
 * only read and written through the mapping.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using PostSharp.Extensibility;
using IXLAVO.Util.Translation;
using PostSharp.Reflection;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class IntelligentReaderModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Each lift car slot is a many-to-one reference named by an explicit ColumnName, so
        /// renaming the property leaves the stored column unchanged, while renaming the column
        /// string breaks the link to existing rows.
        /// </summary>
        [ManyToOne(ColumnName = "LiftCar5_ID")]
        [IRDisplayName("Lift Car 5")]
        [IRCategory("Lift Access Control")]
        [IRDescription("Select a Lift Car to be assigned to this Reader Module.  Access control for the nominated Lift Car will be provided by this Module.")]
        public LiftCar LiftCar5 { get; set; }

        /// <summary>
        /// A null value is allowed by the property type and leaves this slot with no lift car.
        /// </summary>
        [ManyToOne(ColumnName = "LiftCar6_ID")]
        [IRDisplayName("Lift Car 6")]
        [IRCategory("Lift Access Control")]
        [IRDescription("Select a Lift Car to be assigned to this Reader Module.  Access control for the nominated Lift Car will be provided by this Module.")]
        public LiftCar LiftCar6 { get; set; }

        [ManyToOne(ColumnName = "LiftCar7_ID")]
        [IRDisplayName("Lift Car 7")]
        [IRCategory("Lift Access Control")]
        [IRDescription("Select a Lift Car to be assigned to this Reader Module.  Access control for the nominated Lift Car will be provided by this Module.")]
        public LiftCar LiftCar7 { get; set; }

        [ManyToOne(ColumnName = "LiftCar8_ID")]
        [IRDisplayName("Lift Car 8")]
        [IRCategory("Lift Access Control")]
        [IRDescription("Select a Lift Car to be assigned to this Reader Module.  Access control for the nominated Lift Car will be provided by this Module.")]
        public LiftCar LiftCar8 { get; set; }

        /// <summary>
        /// Both cache periods share the Reader.CacheTime type, so the choices offered for cards and
        /// for buttons come from the same set.
        /// </summary>
        [Column]
        [IRDisplayName("Card Cache Time")]
        [IRCategory("Offline Operation (C3K IFDAM)")]
        [IRDescription("Select the period for which a Cached Card will be retained in the Cache from the last time it was used.  New Only.")]
        public Reader.CacheTime CardCacheTime { get; set; }

        [Column]
        [IRDisplayName("Button Cache Time")]
        [IRCategory("Offline Options (C3K IFDAM)")]
        [IRDescription("Select the period for which a Cached Button operation will be retained in the Cache from the last time it was used.  New Only.")]
        public Reader.CacheTime ButtonCacheTime { get; set; }

        /// <summary>
        /// The bare Column attribute gives no ColumnName, so here the property name Detail, not the
        /// displayed Verbose Review label, is what the mapping has to go on.
        /// </summary>
        [Column]
        [IRDisplayName("Verbose Review")]
        [IRCategory("Offline Options (C3K IFDAM)")]
        [IRDescription("The IFDAM Review Log will include additional detail useful during commissioning and troubleshooting.")]
        public bool Detail { get; set; }

        /// <summary>
        /// The four door flags differ only in door number and are independent booleans; each one
        /// switches offline REN handling for its own door.
        /// </summary>
        [Column]
        [IRDisplayName("Door 1 Entry ren button")]
        [IRCategory("Offline Operation")]
        [IRDescription("REN button will operate at first Door. If not enabled the REN button operation will be the same as online.")]
        public bool Door1Offline_Entry_ren_button { get; set; }

        [Column]
        [IRDisplayName("Door 2 Entry ren button")]
        [IRCategory("Offline Operation")]
        [IRDescription("REN button will operate at second Door. If not enabled the REN button operation will be the same as online.")]
        public bool Door2Offline_Entry_ren_button { get; set; }
        
        [Column]
        [IRDisplayName("Door 3 Entry ren button")]
        [IRCategory("Offline Operation")]
        [IRDescription("REN button will operate at third Door. If not enabled the REN button operation will be the same as online.")]
        public bool Door3Offline_Entry_ren_button { get; set; }
        
        /// <summary>
        /// When this flag is false, the description says door four's REN button acts as it does
        /// online.
        /// </summary>
        [Column]
        [IRDisplayName("Door 4 Entry ren button")]
        [IRCategory("Offline Operation")]
        [IRDescription("REN button will operate at fourth Door. If not enabled the REN button operation will be the same as online.")]
        public bool Door4Offline_Entry_ren_button { get; set; }
    }
}
