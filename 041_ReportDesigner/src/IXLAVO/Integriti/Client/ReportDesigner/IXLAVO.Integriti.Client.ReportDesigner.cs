/*
 * Lets a user edit a ReportDefinition's layout in a DevExpress end-user designer, and provides a
 * factory that creates such designers. OpenReport builds an A4 XtraReport, loads any stored XML
 * layout, applies the definition's global parameters and binds an empty list typed to the result
 * type, so the field list shows members without rows. When a design panel loads, a save handler is
 * registered that writes the layout XML back into the same ReportDefinition instead of a file.
 * Field list tooltips describe the hovered member through the result type's property descriptors.
 * OpenReport should run before Show, since saving and tooltips read the report, definition and
 * result type it sets.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using IXLAVO.Util;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Reports;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraReports.Configuration;
using DevExpress.XtraReports.Design;
using Settings = DevExpress.XtraReports.Configuration.Settings;
using App.Schematics;
namespace IXLAVO.Integriti.Client.ReportDesigner
{
    public class EndUserReportDesigner : IReportDesigner
    {
        private XRDesignForm designForm;
        private ReportDefinition reportDefinition;
        private XtraReport report;
        /// <summary>
        /// Set by OpenReport; the tooltip handler resolves hovered field list members against this
        /// type.
        /// </summary>
        private Type resultType;
        #region Constructor
        /// <summary>
        /// Runs once per process before any designer is created and changes the shared DevExpress
        /// defaults, not just this instance: bindings are not converted to expressions, and field
        /// list search expands one level.
        /// </summary>
        static EndUserReportDesigner()
        {
            Settings.Default.UserDesignerOptions.ConvertBindingsToExpressions = PromptBoolean.False;
            Settings.Default.UserDesignerOptions.FieldListMaxExpandLevelOnSearch = 1;
        }

        public EndUserReportDesigner()
        {
            designForm = new XRDesignForm();
            designForm.DesignPanel.DesignerLoaded += designPanel_DesignerLoaded;
            designForm.DesignPanel.FilterComponentProperties += designPanel_FilterComponentProperties;
            // This is the shared default controller, so the handler fires for any control using it
            // and must filter down to field list nodes itself.
            ToolTipController.DefaultController.GetActiveObjectInfo += FieldListToolTip_GetActiveObjectInfo;
        }
        #endregion
        #region Event Handling
        private void FieldListToolTip_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            TreeList fieldListControl = e.SelectedControl as TreeList;
            if (fieldListControl == null)
                return;
            // CalcHitInfo may yield no hit; the null-conditional turns that into a null node and
            // an early return.
            DataMemberListNode node = fieldListControl.CalcHitInfo(e.ControlMousePosition)?.Node as DataMemberListNode;
            if (node == null)
                return;
            PropertyDescriptor descriptor = ReflectionHelper.GetPropertyDescriptor(resultType, node.DataMember);
            if (descriptor == null)
                return;
            // For a property named DoorId with display name Door and type int, the text ends with
            // "Data Member: Door (DoorId)" and "Data Type: System.Int32".
            string fieldDesc = TS.TranslateFS("Drag-and-drop this item to create a control bound to it;\r\n- or -\r\nDrag this item with the right mouse button or SHIFT\r\nto select a bound control from the popup menu;\r\n- or -\r\nUse the context menu to add a calculated field or parameter.\r\n\r\nData Member: {0} ({1})\r\nData Type: {2}", descriptor.DisplayName, descriptor.Name, descriptor.PropertyType.FullName);
            e.Info = new ToolTipControlInfo(node, fieldDesc);
            if (!String.IsNullOrWhiteSpace(descriptor.Description))
            {
                e.Info.Text += TS.TranslateFS("\r\nDescription: {0}", descriptor.Description);
            }
        }
        private void designPanel_FilterComponentProperties(object sender, FilterComponentPropertiesEventArgs e)
        {
            // Only the report root is filtered; bands and controls keep their full property lists.
            if (!(e.Component is XtraReport)) //remove the properties that are not used
                    return;
            e.Properties.Remove("ReportSource");
            e.Properties.Remove("DataBindings");
            e.Properties.Remove("DataSource");
            e.Properties.Remove("DataMember");
            e.Properties.Remove("DataAdapter");
        }
        private void designPanel_DesignerLoaded(object sender, DesignerLoadedEventArgs e)
        {
            XRDesignPanel panel = (XRDesignPanel)sender;
            // Registered each time a panel finishes loading, and bound to that panel so the save
            // can mark it as saved.
            designForm.DesignMdiController.AddCommandHandler(new LayoutSaveCommandHandler(this, panel));
            // Hides the component tray beneath the design surface.
            panel.ComponentVisibility = ComponentVisibility.None;
        }
        #endregion
        #region Public Methods
        public void OpenReport(ReportDefinition reportDefinition)
        {
            this.reportDefinition = reportDefinition;
            report = new XtraReport();
            report.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            // A blank or whitespace layout leaves the fresh A4 report; a stored layout may replace
            // the paper size and other settings.
            if (!String.IsNullOrWhiteSpace(reportDefinition.ReportLayoutXML))
            {
                using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(reportDefinition.ReportLayoutXML)))
                {
                    report.LoadLayoutFromXml(ms, false);
                }
            }
            resultType = ReportHelper.GetResultType(reportDefinition.Configuration);
            var parameters = reportDefinition.GetGlobalParameters();
            foreach (var parameter in parameters)
            {
                report.Parameters.UpdateOrCreateParameter(parameter);
            }
            // The list is empty because the designer needs only the shape of the data; typing it
            // to the result type gives the field list its members.
            report.DataSource = new ReportsTypedList(resultType, new ArrayList());
            designForm.OpenReport(report);
        }
        public void Show(IWin32Window owner)
        {
            designForm.Show(owner);
        }
        #endregion

        internal class LayoutSaveCommandHandler : ICommandHandler
        {
            private EndUserReportDesigner designer;
            private XRDesignPanel designPanel;

            public LayoutSaveCommandHandler(EndUserReportDesigner designer, XRDesignPanel designPanel)
            {
                this.designer = designer;
                this.designPanel = designPanel;
            }

            #region ICommandHandler Members
            /// <summary>
            /// Save and Save As are claimed and the chain is stopped, so the designer's default
            /// file saving does not run; every other command passes on to the next handler.
            /// </summary>
            public bool CanHandleCommand(ReportCommand command, ref bool useNextHandler)
            {
                useNextHandler = true;
                if (command == ReportCommand.SaveFileAs || command == ReportCommand.SaveFile)
                {
                    useNextHandler = false;
                    return true;
                }
                return false;
            }
            public void HandleCommand(ReportCommand command, object[] args)
            {
                if (command == ReportCommand.SaveFileAs || command == ReportCommand.SaveFile)
                    Save();
            }
            #endregion

            /// <summary>
            /// Stores the layout only in the in-memory ReportDefinition. The stream is rewound
            /// after writing, otherwise ReadToEnd would start at the end and return an empty
            /// string. Setting the state to Saved clears the panel's unsaved-changes flag.
            /// </summary>
            void Save()
            {
                using (var ms = new MemoryStream())
                {
                    designer.report.SaveLayoutToXml(ms);
                    ms.Position = 0;
                    using (var reader = new StreamReader(ms, Encoding.UTF8))
                    {
                        designer.reportDefinition.ReportLayoutXML = reader.ReadToEnd();
                    }
                    designPanel.ReportState = DevExpress.XtraReports.UserDesigner.ReportState.Saved;
                }
            }
        }
    }

    /// <summary>
    /// Factory that returns a new, independent EndUserReportDesigner on each call.
    /// </summary>
    public class ReportDesignerSource : IReportDesignerFactory
    {
        public ReportDesignerSource()
        {
        }

        #region IReportDesignerFactory Members
        public IReportDesigner CreateReportDesigner()
        {
            return new EndUserReportDesigner();
        }
        #endregion
    }
}
