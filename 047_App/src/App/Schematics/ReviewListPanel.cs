/*
 * Customizes a review list view so that its filters sit on a top toolbar and it offers a
 * two-choice time period filter. The work happens in the layout initialization override. It first
 * lets the base view set up its controls. It then rebuilds the time period combo's items. Finally
 * it adds links to the top toolbar and the context menu, so every item referenced there must
 * already exist when this runs.
 */
using IXLAVO.Integriti.Client.UI.Modules.ReviewList;
using DevExpress.XtraBars;

namespace App.Schematics
{
    public class ReviewListPanel : ReviewListView
    {
        public ReviewListPanel()
            : base()
        {
        }

        /// <summary>
        /// Always true for this panel, so any code that reads this property treats the panel as
        /// having a time period filter.
        /// </summary>
        public override bool HasTimePeriodFilter
        {
            get
            {
                return true;
            }
        }

        protected override void OnInitializeLayout()
        {
            // The base layout runs first so the combo, bars and menu items used below exist before
            // they are changed.
            base.OnInitializeLayout();
            // The combo is cleared before it is filled so that only the two filtered values
            // remain, whatever it held after base initialization.
            this.timePeriodComboItem.Items.Clear();
            // The predicate admits only RecentHistory and DateRange; every other ReviewTimePeriod
            // value fails it and is not listed.
            ActionHelpers.PopulateEnumItems<ReviewTimePeriod>(this.timePeriodComboItem, (ReviewTimePeriod rtp) => rtp == ReviewTimePeriod.RecentHistory || rtp == ReviewTimePeriod.DateRange);
            this.InitializeToolbar();
            this.InitializePopupMenu();
        }

        private void InitializeToolbar()
        {
            // The bottom bar is hidden and the top bar shown, so the filter controls added below
            // appear above the list.
            this.bottomBar.Visible = false;
            this.topBar.Visible = true;
            // Links appear on the bar in the order they are added; the date fields show captions
            // only, while the other items also show their glyphs.
            this.topBar.LinksPersistInfo.Add(new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.TimePeriodItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph));
            this.topBar.LinksPersistInfo.Add(new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.DateFromItem, DevExpress.XtraBars.BarItemPaintStyle.Caption));
            this.topBar.LinksPersistInfo.Add(new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.DateToItem, DevExpress.XtraBars.BarItemPaintStyle.Caption));
            this.topBar.LinksPersistInfo.Add(new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.RecentAmountItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph));
            this.topBar.LinksPersistInfo.Add(new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.RecentUnitsItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph));
            this.topBar.LinksPersistInfo.Add(new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.showAllItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph));
            this.topBar.LinksPersistInfo.Add(new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.DisplayThemeButton, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard));
            this.topBar.LinksPersistInfo.Add(new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.LiveRefreshButton, DevExpress.XtraBars.BarItemPaintStyle.Standard));
        }

        private void InitializePopupMenu()
        {
            // A true second argument starts a new group in the menu, placing a separator before
            // that entry.
            this.contextMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(this.restoreLayoutItem),
                new LinkPersistInfo(this.AssociateDevicesButton, true),
                new LinkPersistInfo(this.editFilterItem),
                new LinkPersistInfo(this.associatedDevicesEntry),
                new LinkPersistInfo(this.copyItem, true),
                new LinkPersistInfo(this.pasteItem),
                new LinkPersistInfo(this.columnsMenu, true),
                new LinkPersistInfo(this.entity2Menu),
                new LinkPersistInfo(this.entity3Menu),
                new LinkPersistInfo(this.entity4Menu),
                new LinkPersistInfo(this.entity5Menu),
                new LinkPersistInfo(this.contextObjectMenu),
                new LinkPersistInfo(this.otherObjectMenu),
                new LinkPersistInfo(this.featureItem, true),
            });
        }
    }
}
