/*
 * Charts a histogram of database rows over a chosen date range. LoadHistogram opens the connection
 * and records the selected arm, which must happen before Reload or either button queries. The
 * query path passes the arm, the track bar value and both pickers to the histogram writer, fills a
 * table, and draws it through ChartHelper. The result's start, bin width and end are written back
 * into the panel state and the pickers. A drag on the chart's X axis then turns bin indices into
 * times using that stored start and width.
 */
namespace App.Maintenance
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using IXLAVO.ORM.Driver;
    using IXLAVO.Util;

    public sealed partial class HistogramPanel : UserControl {

        private string m_selectedArm;
        private DbConnection m_connection;

        private DriverConfiguration m_DBConfig;

        /// <summary>
        /// Origin and bin width for mapping chart X indices to times; these defaults hold until the
        /// first successful update.
        /// </summary>
        DateTime m_MinX = DateTime.Now;
        TimeSpan m_BinSize = TimeSpan.FromMinutes(5);

        public HistogramPanel() {
            InitializeComponent();

            m_fromDate.Value = DateTime.Now - TimeSpan.FromDays(14);
            m_toDate.Value = DateTime.Now;

        }

        /// <summary>
        /// The track bar value acts as a divisor of the picker range: 14 days (1,209,600 s) at
        /// value 25 gives 48,384 s per arm.
        /// </summary>
        private void m_trbBinSize_Scroll(object sender, EventArgs e) {
            m_lblBinSizeValue.Text = String.Format("{0}s", m_trbBinSize.Value);

            var duration = m_toDate.Value - m_fromDate.Value;
            m_lblTimeSpanValue.Text = ChartHelper.FormatDuration(duration);
            m_lblPerArmValue.Text = ChartHelper.FormatDuration(TimeSpan.FromSeconds(duration.TotalSeconds / m_trbBinSize.Value));
        }

        private void loadChartData(object sender, EventArgs e) {
            // Uses m_connection and m_selectedArm, which only LoadHistogram sets.
            update(DbProviderExtensions.GetHistogramWriter(m_connection).BuildQuery(m_selectedArm, m_trbBinSize.Value, -1, m_fromDate.Value, m_toDate.Value));
        }

        private void buttonResetRange_Click(object sender, EventArgs e) {
            // Both pickers get the same instant; after the reload, update overwrites them with the
            // histogram's own start and end.
            m_fromDate.Value = m_toDate.Value = DateTime.Now;

            loadChartData(null, null);
        }

        public void LoadHistogram(DriverConfiguration dbConfig, ReviewAnalysis.HistogramType histogramType) {
            updateStatus("Connecting");
            m_DBConfig = dbConfig;


            // A previous connection is closed before it is replaced, so repeated loads do not
            // leave connections open.
            if (m_connection != null)
                m_connection.Close();

            m_connection = m_DBConfig.Helper.GetConnection();
            m_connection.Open();
            updateStatus("Downloading Data");

            m_selectedArm = histogramType.ToString();

            DbProviderExtensions.GetHistogramWriter(m_connection).WriteHistogram(m_connection, histogramType, m_selectedArm);
            updateStatus();
        }
       
       

        private void update(string query) {
            updateStatus("Downloading Data");

            DataTable resultData = new DataTable();

            try {
                DataSet ds = new DataSet();

                var da = DbProviderExtensions.GetHistogramWriter(m_connection).CreateDataAdapter(m_connection.CreateCommand(), query);
                var rows = da.Fill(ds);
                // With no table returned, the chart and pickers keep their previous values.
                if (ds.Tables.Count == 0) {
                    return;
                }
                else
                    resultData = ds.Tables[0];
            }
            catch (Exception ex) {
                // The error stays visible until the next updateStatus call.
                updateStatus("Query execution error: " + ex.Message);
                return;
            }

            updateStatus("Charting Data");

            var histData = ChartHelper.BuildHistogram(m_cHistogram, resultData);
            // Stored for m_cHistogram_SelectionRangeChanged, which converts bin indices back to
            // times.
            m_MinX = histData.Start;
            m_BinSize = histData.BinWidth;

            m_fromDate.Value = m_MinX;
            m_toDate.Value = histData.End;

            m_lblTotalTransactions.Text = String.Format("Total Transactions: {0}", histData.TotalCount);

            // Refreshes the duration and per-arm labels for the new picker range.
            m_trbBinSize_Scroll(null, null);

            updateStatus();
        }

        private void updateStatus(string text = null) {
            if (String.IsNullOrWhiteSpace(text)) {
                m_StatusLabel.Visible = false;
            }
            else {
                this.m_StatusLabel.Text = text;
                this.m_StatusLabel.Visible = true;
            }

            // Pumps the message loop so the label repaints during synchronous work; queued clicks
            // can run their handlers here.
            Application.DoEvents();
        }

        public void Reload() {
            loadChartData(null, null);
        }


        private void m_cHistogram_SelectionRangeChanged(object sender, CursorEventArgs e) {
            if (e.Axis != m_cHistogram.ChartAreas[0].AxisX)
                return;

            // The casts truncate positions to bin indices, and Min/Max accept a drag in either
            // direction.
            var start = Math.Min((int)e.NewSelectionStart, (int)e.NewSelectionEnd);
            var end = Math.Max((int)e.NewSelectionStart, (int)e.NewSelectionEnd);

            //If start and end are the same, then its not a actually a range, reset range
            if (start != end) {
                // With m_MinX 10:00, a 300 s bin, start 2 and end 5, the range becomes 10:10 to
                // 10:25.
                m_fromDate.Value = m_MinX + TimeSpan.FromSeconds(m_BinSize.TotalSeconds * start);
                m_toDate.Value = m_fromDate.Value + TimeSpan.FromSeconds(m_BinSize.TotalSeconds * (end - start));
            }
            else {
                m_fromDate.Value = m_MinX;
                // A click without a drag spans m_MinX plus bin width times the track bar value,
                // e.g. 300 s × 25 = 7,500 s.
                m_toDate.Value = m_MinX + TimeSpan.FromSeconds(m_BinSize.TotalSeconds * m_trbBinSize.Value);
            }

            m_trbBinSize_Scroll(null, null);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
