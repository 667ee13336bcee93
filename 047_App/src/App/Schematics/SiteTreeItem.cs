/*
 * Wraps a site record as a node for the firmware-update tree. Its own and parent identifiers are
 * the site's ID and ParentId, both typed as SiteKeyword, which places it in the hierarchy. Its
 * label is the site name and its image is the site's navigation group type.
 */
using IXLAVO.Integriti.Client.UI.Modules.FirmwareUpdate;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;

namespace App.Schematics
{
    public class SiteTreeItem : FirmwareUpdateTreeItem
    {
        public SiteTreeItem(SiteKeyword site)
        {
            Site = site;
        }

        public SiteKeyword Site { get; private set; }

        public override TypedIdentifier ID => new TypedIdentifier(typeof(SiteKeyword), Site.ID);
        public override TypedIdentifier ParentID => new TypedIdentifier(typeof(SiteKeyword), Site.ParentId);
        public override string Name => Site.Name;

        public override string Version => "";

        public override HardwareStatus CurrentState => HardwareStatus.None;

        public override object ImageKey => Site.NavigationGroupType;
    }
}
