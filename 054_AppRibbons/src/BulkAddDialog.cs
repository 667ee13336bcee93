using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Ribbons
{
    /// <summary>
    /// Opened by "Bulk Add Cards and Users" on user and card lists. The callers show only that it
    /// opens, not what it asks or adds, so it asks and adds nothing (as the desktop programs'
    /// StartupInitializer sets up nothing).
    /// </summary>
    public class BulkAddDialog : XtraForm
    {
        public BulkAddDialog()
        {
            Text = TS.Translate("Bulk Add Cards and Users");
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
