/*
 * Maps a site-scoped layout subtype that takes part in permissions and is stored under the system
 * dock layout type id. Before a save, the base validation runs first, and then a missing Site is
 * filled in, so this validation step leaves Site non-null.
 */
using static IXLAVO.Util.Extensions;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(DockLayoutType.System)]
    [EntityDisplayName("System Layout", "System Layouts")]
    [Union]
    public class SystemLayout : Layout, IPermissionableObject
    {
        /// <summary>
        /// Stored in the Site_ID column and loaded eagerly because DelayLoad is false.
        /// </summary>
        [ManyToOne(ColumnName = "Site_ID"), Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey), DelayLoad(false)]
        public SiteKeyword Site { get; set; }

        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();

            // A null Site is replaced by NavigationGroup.DummySite with argument 1, not rejected.
            if (Site == null)
                Site = NavigationGroup.DummySite<SiteKeyword>(1);
        }
    }
}
