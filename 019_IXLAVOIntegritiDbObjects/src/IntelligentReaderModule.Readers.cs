/*
 * Maps a reader module entity's extra reader slots, its first door and that door's hardware
 * options to database columns, and exposes a computed text summary of its readers. Each reader
 * slot 9 to 16 is a separate many-to-one link stored in its own ReaderN_ID column and marked as a
 * composition, grouped under "Readers" with the same description text for the property editor.
 * Door1 is a plain many-to-one link on Door1_ID. Door1HardwareOptions, on Door1Hardware_ID, is
 * marked as a composition like the readers. ReaderSummary carries no mapping attribute and has no
 * setter, so it is rebuilt from the current reader properties each time it is read rather than
 * stored.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using System.Collections.Generic;

    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Doors;
    using IXLAVO.ORM.Entity;
    using IXLAVO.ORM.Entity.Changes;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Serialization;
    using IXLAVO.Util.Translation;

    // ReSharper disable once ClassNeverInstantiated.Global
    /// <summary>
    /// The Intelligent Reader Module Database Entity
    /// </summary>
    public partial class IntelligentReaderModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets Reader 9
        /// </summary>
        [IRDisplayName("Reader 9")]
        [IRCategory("Readers")]
        [ManyToOne(ColumnName = "Reader9_ID"), Composition]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        public Reader Reader9 { get; set; }

        /// <summary>
        /// Gets or sets Reader 10
        /// </summary>
        [IRDisplayName("Reader 10")]
        [IRCategory("Readers")]
        [ManyToOne(ColumnName = "Reader10_ID"), Composition]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        public Reader Reader10 { get; set; }

        /// <summary>
        /// Gets or sets Reader 11
        /// </summary>
        [IRDisplayName("Reader 11")]
        [IRCategory("Readers")]
        [ManyToOne(ColumnName = "Reader11_ID"), Composition]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        public Reader Reader11 { get; set; }

        /// <summary>
        /// Gets or sets Reader 12
        /// </summary>
        [IRDisplayName("Reader 12")]
        [IRCategory("Readers")]
        [ManyToOne(ColumnName = "Reader12_ID"), Composition]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        public Reader Reader12 { get; set; }

        /// <summary>
        /// Gets or sets Reader 13
        /// </summary>
        [IRDisplayName("Reader 13")]
        [IRCategory("Readers")]
        [ManyToOne(ColumnName = "Reader13_ID"), Composition]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        public Reader Reader13 { get; set; }

        /// <summary>
        /// Gets or sets Reader 14
        /// </summary>
        [IRDisplayName("Reader 14")]
        [IRCategory("Readers")]
        [ManyToOne(ColumnName = "Reader14_ID"), Composition]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        public Reader Reader14 { get; set; }

        /// <summary>
        /// Gets or sets Reader 15
        /// </summary>
        [IRDisplayName("Reader 15")]
        [IRCategory("Readers")]
        [ManyToOne(ColumnName = "Reader15_ID"), Composition]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        public Reader Reader15 { get; set; }

        /// <summary>
        /// Gets or sets Reader 16
        /// </summary>
        [IRDisplayName("Reader 16")]
        [IRCategory("Readers")]
        [ManyToOne(ColumnName = "Reader16_ID"), Composition]
        [IRDescription("Select a Reader to be assigned to this Reader Module.  Access control for the nominated Reader will be provided by this Module.")]
        public Reader Reader16 { get; set; }

        /// <summary>
        /// Gets ReaderSummary
        /// </summary>
        [IRDisplayName("Reader Summary")]
        public string ReaderSummary
        {
            // Builds a fresh list of exactly sixteen entries, Reader1 through Reader16, every time
            // the getter runs, and hands it to GetReaderSummary. Position in the list matches slot
            // number minus one: for example, index 0 holds Reader1 and index 8 holds Reader9.
            // Unassigned slots still go into the list as null entries, so the list length stays
            // sixteen whatever is assigned. A new reader slot added to this class will not show in
            // the summary unless it is also added to this list, in the same slot order.
            get { return this.GetReaderSummary(new List<Reader> { this.Reader1, this.Reader2, this.Reader3, this.Reader4, this.Reader5, this.Reader6, this.Reader7, this.Reader8, this.Reader9, this.Reader10, this.Reader11, this.Reader12, this.Reader13, this.Reader14, this.Reader15, this.Reader16 }); }
        }

        /// <summary>
        /// Gets or sets Door 1
        /// </summary>
        [IRDisplayName("Door 1")]
        [IRCategory("Door Access Control")]
        [ManyToOne(ColumnName = "Door1_ID")]
        [IRDescription("Select a Door to be assigned to this Reader Module.  Access control for the nominated Door will be provided by this Module.")]
        public Door Door1 { get; set; }

        /// <summary>
        /// Gets or sets the Door1HardwareOptions.
        /// </summary>
        [IRDisplayName("Door 1 Hardware")]
        [IRCategory("Door Access Control")]
        [ManyToOne(ColumnName = "Door1Hardware_ID"), Composition]
        public DoorHardwareOptions Door1HardwareOptions { get; set; }

        #endregion
    }
}
