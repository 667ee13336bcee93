// Stand-in for the DevExpress library (XtraReports end-user designer): a form that lists a report's bands
// and controls, edits the selected one in a property grid and passes Save commands to its handlers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UserDesigner
{
    public enum ReportCommand { None, NewReport, OpenFile, SaveFile, SaveFileAs, Closing, Exit }
    public enum ReportState { None, Opening, Opened, Changed, Saved, Closing }
    public enum ComponentVisibility { None, ReportExplorer, ComponentTray, Both }
    public interface ICommandHandler
    {
        bool CanHandleCommand(ReportCommand command, ref bool useNextHandler);
        void HandleCommand(ReportCommand command, object[] args);
    }
    public class DesignerLoadedEventArgs : EventArgs { public DesignerLoadedEventArgs(object designerHost) { DesignerHost = designerHost; } public object DesignerHost { get; } }

    public class XRDesignMdiController
    {
        internal readonly List<ICommandHandler> Handlers = new List<ICommandHandler>();
        public void AddCommandHandler(ICommandHandler handler) => Handlers.Insert(0, handler);
        public void RemoveCommandHandler(ICommandHandler handler) => Handlers.Remove(handler);
        /// <summary>Offers the command to each handler in turn until one takes it.</summary>
        public void ExecCommand(ReportCommand command)
        {
            foreach (var h in Handlers.ToList())
            {
                bool next = true;
                if (h.CanHandleCommand(command, ref next)) h.HandleCommand(command, new object[0]);
                if (!next) return;
            }
        }
    }

    /// <summary>Shows the bands and controls of the open report; the selected one is edited in a property grid.</summary>
    public class XRDesignPanel : Panel
    {
        readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 220, HideSelection = false };
        readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill };
        public XRDesignPanel()
        {
            Controls.Add(grid); Controls.Add(tree);
            tree.AfterSelect += (s, e) => grid.SelectedObject = e.Node?.Tag;
            grid.PropertyValueChanged += (s, e) => ReportState = ReportState.Changed;
        }
        public XtraReport Report { get; private set; }
        public ReportState ReportState { get; set; }
        public ComponentVisibility ComponentVisibility { get; set; }
        public event EventHandler<DesignerLoadedEventArgs> DesignerLoaded;
        public event EventHandler<DevExpress.XtraReports.Design.FilterComponentPropertiesEventArgs> FilterComponentProperties;
        public void OpenReport(XtraReport report)
        {
            Report = report;
            tree.Nodes.Clear();
            var root = tree.Nodes.Add(report.DisplayName ?? report.Name ?? "Report"); root.Tag = report;
            void Add(TreeNode parent, XRControl c) { var n = parent.Nodes.Add(c.Name ?? c.GetType().Name); n.Tag = c; foreach (var x in c.Controls) Add(n, x); }
            foreach (var b in report.Bands) Add(root, b);
            root.ExpandAll();
            ReportState = ReportState.Opened;
            DesignerLoaded?.Invoke(this, new DesignerLoadedEventArgs(this));
        }
    }

    public class XRDesignForm : Form
    {
        public XRDesignForm()
        {
            Size = new System.Drawing.Size(800, 600);
            DesignPanel = new XRDesignPanel { Dock = DockStyle.Fill };
            var save = new Button { Text = "Save", Dock = DockStyle.Top };
            save.Click += (s, e) => DesignMdiController.ExecCommand(ReportCommand.SaveFile);
            Controls.Add(DesignPanel); Controls.Add(save);
        }
        public XRDesignPanel DesignPanel { get; }
        public XRDesignMdiController DesignMdiController { get; } = new XRDesignMdiController();
        public void OpenReport(XtraReport report) => DesignPanel.OpenReport(report);
    }
}

namespace DevExpress.XtraReports.Design
{
    public class FilterComponentPropertiesEventArgs : EventArgs
    {
        public FilterComponentPropertiesEventArgs(object component, IDictionary properties) { Component = component; Properties = properties; }
        public object Component { get; }
        public IDictionary Properties { get; }
    }
}

namespace DevExpress.XtraReports.Native
{
    public class DataMemberListNode : DevExpress.XtraTreeList.Nodes.TreeListNode
    {
        public DataMemberListNode(DevExpress.XtraTreeList.TreeList treeList, string dataMember) : base(treeList) { DataMember = dataMember; }
        public string DataMember { get; }
    }
}

namespace DevExpress.XtraReports.Native.Services
{
    internal static class NamespaceAnchor { }
}

namespace DevExpress.XtraReports.Configuration
{
    public enum PromptBoolean { Prompt, True, False }
    public class UserDesignerOptions { public PromptBoolean ConvertBindingsToExpressions { get; set; } public int FieldListMaxExpandLevelOnSearch { get; set; } }
    public class Settings { public static Settings Default { get; } = new Settings(); public UserDesignerOptions UserDesignerOptions { get; } = new UserDesignerOptions(); }
}
