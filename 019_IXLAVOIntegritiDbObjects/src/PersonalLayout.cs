/*
 * Maps a layout subtype that belongs to one Operator and is stored under the personal dock layout
 * type id, with two boolean columns.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;

using static IXLAVO.Util.Extensions;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    [Union]
    [TypeId(DockLayoutType.Personal)]
    [EntityDisplayName("Personal Layout", "Personal Layouts")]
    public class PersonalLayout : Layout
    {
        /// <summary>
        /// Marked for cascade delete through its Operator reference.
        /// </summary>
        [ManyToOne(CascadeDelete = CascadeType.Cascade)]
        public Operator Operator { get; set; }

        [Column]
        public bool UpdateOnExit { get; set; }

        [Column]
        public bool IsDefaultLayout { get; set; }
    }
}
