/*
 * Hosts a review grid in a dockable panel, optionally narrowed to one review category, and keeps
 * the panel caption in step with the grid. CreatePanel builds the FullReviewGridView, hooks its
 * selection and row-count events to the caption update, then restores the saved grid layout and
 * filters. The stored ReviewPanelLayout is looked up by the current layout id plus the category
 * name. OnPanelClosing writes the grid layout, time filter and data filter back under that same
 * key before OnPanelClosed disposes the grid and the panel.
 */
using App.Schematics;
using DevExpress.Utils.Svg;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class ReviewDockPanel : ManagedDockPanel
    {
        protected App.Schematics.EntityInfo m_entityInfo;

        public ReviewDockPanel()
        {

        }

		protected override object Icon
		{
            get
            {
                return GetImageForCurrentCategory();
            }
		}

        [System.Xml.Serialization.XmlIgnore]
        public ReviewListView Control { get; private set; }

        /// <summary>
        /// Null means all categories. The value also picks the icon, caption and transition filter,
        /// and its ToString, or an empty string when null, is the key of the stored layout.
        /// </summary>
        public ReviewBase.Categories? Category { get; set; }

		public override void CreatePanel()
		{
			base.CreatePanel();

            m_entityInfo = App.Schematics.EntityInfo.ForType(typeof(Review));

            // The grid must exist and sit in the panel before the caption, event hooks and filter
            // restore below, all of which go through Control.
            Control = new FullReviewGridView();

            Control.Dock = DockStyle.Fill;
            ParentControl.Controls.Add(Control);

            UpdatePanelTextAndHeader(GetBasePanelText(), null);

            // Each selection or row-count change rebuilds the caption so the shown and selected
            // counts stay current.
            Control.GridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(GridView_SelectionChanged);
            Control.GridView.RowCountChanged += new EventHandler(GridView_RowCountChanged);

            UpdateFilterAndLayout();
		}

        public override void RefreshVisibility()
		{
            Control.RefreshVisibility();
		}

		public override void UpdateVisibility(bool bIsVisible)
		{
			Control.UpdateVisibility(bIsVisible);
		}

        private DevExpress.Utils.Svg.SvgImage GetImageForCurrentCategory()
        {
            // Null and any category without its own image fall back to the All image.
            if (Category == null)
            {
                return ImageResources.DBEdit_Review_All;
            }

            switch (Category.Value)
            {
                case Review.Categories.Access:
                    return ImageResources.DBEdit_Review_Access;
                case Review.Categories.Intruder:
                    return ImageResources.DBEdit_Review_Intruder;
                case Review.Categories.Software:
                    return ImageResources.DBEdit_Review_Software;
                case Review.Categories.Integrations:
                    return ImageResources.DBEdit_Review_Integration;
                default:
                    return ImageResources.DBEdit_Review_All;
            }
        }

        public virtual void UpdateFilterAndLayout()
        {
            // Restore our config from storage
            ReviewPanelLayout layout = RetrieveStoredLayout();
            // With no stored layout the grid keeps its current layout and both stored filters
            // passed below are null; a set Category also adds an AnyOf filter limiting Transition
            // to that category's transitions.
            if (layout != null)
            {
                RestoreLayoutFromXML(layout.PanelLayoutData);
            }

            // Restore our filter and criteria from storage
            UpdateFilter(layout?.ReviewTimeFilter, layout?.DataFilter, Category != null ? Filter.AnyOf("Transition", TransitionMetadataOracle.GetTransitionsFromCategory(Category.Value)) : null);
        }

        public void UpdateFilter(ReviewTimeFilter timeFilter, FilterExpression dataFilter, FilterExpression extraCriteria) 
        {
            Control.ApplyFilters(timeFilter, dataFilter, extraCriteria);
        }

        private void GridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            UpdatePanelText();
        }

        private void GridView_RowCountChanged(object sender, EventArgs e)
        {
            UpdatePanelText();
        }

        protected virtual string GetBasePanelText()
        {
            // Gives "All Review" before translation when no category is set, otherwise the
            // category's description followed by Review.
            return TS.TranslateFS("{0} Review", Category != null ? Category.Value.Description() : TS.Translate("All"));
        }

        private void UpdatePanelText()
        {
            StringBuilder finalText = new StringBuilder();

            int filteredRowCount = Control.GridView.RowCount;
            int selectedRowCount = Control.SelectedRowCount;

            // {1} puts the base text first; with 1234 rows and no category this reads "All Review
            // (Showing 1,234)" before translation, with group separators from the current culture.
            finalText.Append(TS.TranslateFS("{1} (Showing {0:#,0})", filteredRowCount, GetBasePanelText()));
            if (selectedRowCount > 0)
            {
                finalText.Append(" (");
                finalText.Append(TS.TranslateFS("{0:#,#} Selected", selectedRowCount));

                // TimeSpan.MaxValue means no selection time is known, so only the count is shown;
                // two or more rows show the span, a single row shows its own date.
                if (Control.SelectionTimeSpan == TimeSpan.MaxValue)
                {
                    finalText.Append("");
                }
                else if (selectedRowCount >= 2)
                {
                    finalText.Append(TS.TranslateFS(" Spanning: {0}", FormatTimeSpan(Control.SelectionTimeSpan)));
                }
                else
                {
                    finalText.Append(" " + Misc.GetPrettyDate(Control.SelectionDateTime));
                }

                finalText.Append(")");
            }

            Panel.Text = finalText.ToString();
        }

        /// <summary>
        /// Each unit appears once the total reaches it but shows only its own component, so 90
        /// seconds gives "1 Min 30 Sec 0 Ms" and one day plus five minutes gives "1 Days 0 Hrs 5
        /// Min 0 Sec 0 Ms"; milliseconds are always appended.
        /// </summary>
        private string FormatTimeSpan(TimeSpan timeSpan)
        {
            StringBuilder sbString = new StringBuilder();

            if (timeSpan.TotalDays >= 1) { sbString.AppendFormat("{0} Days ", timeSpan.Days); }
            if (timeSpan.TotalHours >= 1) { sbString.AppendFormat("{0} Hrs ", timeSpan.Hours); }
            if (timeSpan.TotalMinutes >= 1) { sbString.AppendFormat("{0} Min ", timeSpan.Minutes); }
            if (timeSpan.TotalSeconds >= 1) { sbString.AppendFormat("{0} Sec ", timeSpan.Seconds); }

            sbString.AppendFormat("{0} Ms", timeSpan.Milliseconds);

            return sbString.ToString();
        }

		protected override void OnPanelClosing()
		{
			// Saving is skipped without a main layout, and a lost RPC connection is swallowed so
			// the panel still closes.
			try
			{
                Layout mainLayout = ClientMetadataHolder.Instance.GetLayout();
                if (mainLayout == null)
                {
                    return;
                }

                ReviewPanelLayout panelLayout = RetrieveStoredLayout();
                if (panelLayout == null)
                {
                    // A new record takes the same parent layout and category key that
                    // RetrieveStoredLayout filters on, so the next UpdateFilterAndLayout finds it.
                    panelLayout = new ReviewPanelLayout()
                    {
                        ParentLayout = mainLayout,
                        Category = (Category != null ? Category.Value.ToString() : "")
                    };
                }

                panelLayout.PanelLayoutData = SaveLayoutDataToXML();
                panelLayout.ReviewTimeFilter = Control.CreateTimeFilter();
                panelLayout.DataFilter = Control.BuildFilterExpression();

                ClientContext.ClientSession.DataServices.SaveEntity(panelLayout);
            }
            catch (IXLAVO.RPC.NoRPCConnectionException)
            {

            }
        }

        /// <summary>
        /// Stores the grid layout as escaped text in a GridLayout element under layoutData, the
        /// shape RestoreLayoutFromXML reads back.
        /// </summary>
        public string SaveLayoutDataToXML()
		{
            //Create XML Doc
			XmlDocument xml = new XmlDocument();
			xml.LoadXml("<layoutData />");

			XmlNode root = xml.SelectSingleNode("layoutData");
			XmlElement gridLayout = xml.CreateElement("GridLayout");

			//Store our Grid Layout
			gridLayout.InnerText = Control.LayoutXml;
			root.AppendChild(gridLayout);

			return xml.OuterXml;
		}

		public void RestoreLayoutFromXML(string layoutData)
		{
			//Create XML Doc
			XmlDocument xml = new XmlDocument();
            // LoadXml throws on empty or malformed data; a document without layoutData/GridLayout
            // leaves the grid layout unchanged.
            xml.LoadXml(layoutData);

            //Process Grid Layout
            XmlNode gridLayout = xml.SelectSingleNode("layoutData/GridLayout");
            if (gridLayout != null)
            {
                Control.LayoutXml = gridLayout.InnerText;
			}
		}

		protected override void OnPanelClosed()
		{
			// The grid is disposed before the panel that hosts it, and Closed is raised last.
			Control.Dispose();
			DisposePanel();
			RaiseClosed();
        }

        private ReviewPanelLayout RetrieveStoredLayout()
        {
            // Without a current layout id there is nothing to match, so null is returned;
            // otherwise the query returns the first record matching this layout id and category
            // key.
            if (ClientMetadataHolder.Instance.LayoutId == Guid.Empty) { return null; }

            return ClientContext.ClientSession.DataServices.CreateQuery<ReviewPanelLayout>().Where
                    (Filter.And(
                            Filter.Equal("ParentLayout", ClientMetadataHolder.Instance.LayoutId),
                            Filter.Equal("Category", Category != null ? Category.Value.ToString() : "")
                        )
                    ).FirstResult();
        }

		public override void UpdateActiveDisplayTheme()
		{
            Control.UpdateActiveDisplayTheme();
        }
	}
}
