/*
 * Declares part of a control module's persisted configuration: reader slots 12 to 16, a combined
 * reader summary, and door slots 1 to 3 with hardware options for doors 1 and 2. Each slot is a
 * nullable reference mapped to its own ID column through a ManyToOne attribute. The IR attributes
 * set the category, label and help text each slot shows with. The Reader and DoorHardwareOptions
 * properties carry [Composition], while the Door properties do not, so readers and hardware
 * options are marked differently from doors for the ORM. The summary adds no stored state: it
 * reads the sixteen reader properties and hands them to GetReaderSummary.
 */
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Resources;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        #region Readers
        /// <summary>
        /// The Reader12 assigned to the ControlModule.
        /// </summary>
        [ManyToOne(ColumnName = "Reader12_ID")]
        [Composition]
        [IRCategory("Readers")]
        [IRDisplayName("Reader 12")]
        [IRDescription("Select a Reader to be assigned to this Module. " +
            "\r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader12 { get; set; }

        /// <summary>
        /// The Reader13 assigned to the ControlModule.
        /// </summary>
        [ManyToOne(ColumnName = "Reader13_ID")]
        [Composition]
        [IRCategory("Readers")]
        [IRDisplayName("Reader 13")]
        [IRDescription("Select a Reader to be assigned to this Module. " +
            "\r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader13 { get; set; }
        /// <summary>
        /// The Reader14 assigned to the ControlModule.
        /// </summary>
        [ManyToOne(ColumnName = "Reader14_ID")]
        [Composition]
        [IRCategory("Readers")]
        [IRDisplayName("Reader 14")]
        [IRDescription("Select a Reader to be assigned to this Module. " +
            "\r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader14 { get; set; }
        /// <summary>
        /// The Reader15 assigned to the ControlModule.
        /// </summary>
        [ManyToOne(ColumnName = "Reader15_ID")]
        [Composition]
        [IRCategory("Readers")]
        [IRDisplayName("Reader 15")]
        [IRDescription("Select a Reader to be assigned to this Module. " +
            "\r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader15 { get; set; }
        /// <summary>
        /// The Reader16 assigned to the ControlModule.
        /// </summary>
        [ManyToOne(ColumnName = "Reader16_ID")]
        [Composition]
        [IRCategory("Readers")]
        [IRDisplayName("Reader 16")]
        [IRDescription("Select a Reader to be assigned to this Module. " +
            "\r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader16 { get; set; }

        /// <summary>
        /// A read-only value with only a display name attribute and no column mapping attribute,
        /// unlike the slot properties around it. It is derived entirely from the current reader
        /// assignments.
        /// </summary>
        [IRDisplayName("Reader Summary")]
        public string ReaderSummary
        {
            // Builds a fresh list on every read and caches nothing, so a change to any reader slot
            // shows in the next read of the summary.
            get
            {
                // Lists the readers in slot order, Reader1 first and Reader16 last, and keeps
                // unassigned slots as null entries instead of skipping them. The list therefore
                // always has sixteen entries, and index i holds slot i+1. For example, if only
                // Reader3 and Reader14 are set, the non-null entries sit at indexes 2 and 13 and
                // the other fourteen are null. Any handling of those null entries is up to
                // GetReaderSummary.
                return GetReaderSummary(new List<Reader>()
                {
                    Reader1,
                    Reader2,
                    Reader3,
                    Reader4,
                    Reader5,
                    Reader6,
                    Reader7,
                    Reader8,
                    Reader9,
                    Reader10,
                    Reader11,
                    Reader12,
                    Reader13,
                    Reader14,
                    Reader15,
                    Reader16
                });
            }
        }

        #endregion

        #region Doors

        /// <summary>
        /// The Door1 assigned to the ControlModule.
        /// </summary>
        [ManyToOne(ColumnName = "Door1_ID")]
        [IRCategory("Door Access Control")]
        [IRDisplayName("Door 1")]
        [IRDescription("Select a Door to be assigned to this Module. " +
            "\r\nThe nominated Door will be controlled and monitored by this Module.")]
        public Door Door1 { get; set; }


        /// <summary>
        /// The hardware configuration of the primary door of the module.
        /// </summary>
        [ManyToOne(ColumnName = "Door1Hardware_ID")]
        [Composition]
        [IRCategory("Door Access Control")]
        [IRDisplayName("Door 1 Hardware")]
        public DoorHardwareOptions Door1HardwareOptions { get; set; }

        /// <summary>
        /// The Door2 assigned to the ControlModule.
        /// </summary>
        [ManyToOne(ColumnName = "Door2_ID")]
        [IRCategory("Door Access Control")]
        [IRDisplayName("Door 2")]
        [IRDescription("Select a Door to be assigned to this Module. " +
            "\r\nThe nominated Door will be controlled and monitored by this Module.")]
        public Door Door2 { get; set; }


        /// <summary>
        /// The hardware configuration of the secondary door of the module.
        /// </summary>
        [ManyToOne(ColumnName = "Door2Hardware_ID")]
        [Composition]
        [IRCategory("Door Access Control")]
        [IRDisplayName("Door 2 Hardware")]
        public DoorHardwareOptions Door2HardwareOptions { get; set; }

        /// <summary>
        /// The Door3 assigned to the ControlModule.
        /// </summary>
        [ManyToOne(ColumnName = "Door3_ID")]
        [IRCategory("Door Access Control")]
        [IRDisplayName("Door 3")]
        [IRDescription("Select a Door to be assigned to this Module. " +
            "\r\nThe nominated Door will be controlled and monitored by this Module.")]
        public Door Door3 { get; set; }


        #endregion
    }
}
