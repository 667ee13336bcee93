/*
 * Adds nothing to WidgetItem, so this widget item creates no control and keeps every base default.
 */
using DevExpress.Skins;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Layout;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    public class CheckListStepsItem : WidgetItem
    {
        public CheckListStepsItem()
            : base()
        {
        }

    }
}
