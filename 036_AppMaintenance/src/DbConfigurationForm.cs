using System.Drawing;
using System.Windows.Forms;
using IXLAVO.SchemaManager;

namespace App.Maintenance
{
    /// <summary>
    /// The database configuration dialog of this tool, with a wait indicator shown while a
    /// connection test runs.
    /// </summary>
    public partial class DbConfigurationForm : frmDbConfiguration
    {
        private readonly ProgressBar m_waitIndicator = new ProgressBar { Style = ProgressBarStyle.Marquee, Visible = false, Size = new Size(100, 10), Location = new Point(12, 6) };

        public DbConfigurationForm(AbstractSchemaManager schema) : base(schema)
        {
            Controls.Add(m_waitIndicator);
        }

        public void SetWaitIndicatorVisible(bool visible)
        {
            m_waitIndicator.Visible = visible;
        }
    }
}
