using DevExpress.XtraEditors;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using System.Windows.Forms;

namespace App.Schematics
{
    // General tabs of the LCD terminal, RF expander, two-door and intelligent reader dashboards.
    // Their callers set only the IModuleEditor members; what the tabs show is not pinned down.

    public class LcdTerminalGeneralEditor : XtraUserControl, IModuleEditor
    {
        public ModuleComponentCache ModuleCache { get; set; }
        public BindingSource CacheBindingSource { get; set; }
        public IModuleDashboardQuery Query { get; set; }
    }

    public class RadioExpanderGeneralEditor : XtraUserControl, IModuleEditor
    {
        public ModuleComponentCache ModuleCache { get; set; }
        public BindingSource CacheBindingSource { get; set; }
        public IModuleDashboardQuery Query { get; set; }
    }

    public class TwoDoorGeneralEditor : XtraUserControl, IModuleEditor
    {
        public ModuleComponentCache ModuleCache { get; set; }
        public BindingSource CacheBindingSource { get; set; }
        public IModuleDashboardQuery Query { get; set; }
    }

    public class IntelligentReaderGeneralEditor : XtraUserControl, IModuleEditor
    {
        public ModuleComponentCache ModuleCache { get; set; }
        public BindingSource CacheBindingSource { get; set; }
        public IModuleDashboardQuery Query { get; set; }
    }
}
