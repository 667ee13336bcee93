// Stand-in for the DevExpress library (DevExpress.XtraDataLayout): a layout control that makes one captioned,
// data-bound editor per property of its data source.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraDataLayout
{
    /// <summary>One property to show: its column info, the editor type and the editor property bound to it.</summary>
    public class LayoutElementBindingInfo
    {
        public LayoutElementBindingInfo(DataColumnInfo dataInfo) { DataInfo = dataInfo; }
        public DataColumnInfo DataInfo { get; }
        public string DataMember => DataInfo?.Name;
        public Type EditorType { get; set; }
        public string BoundPropertyName { get; set; } = "EditValue";
        public bool Visible { get; set; } = true;
    }

    public class LayoutElementsBindingInfo
    {
        readonly List<LayoutElementBindingInfo> bindings;
        public LayoutElementsBindingInfo(IEnumerable<LayoutElementBindingInfo> bindings) { this.bindings = bindings.ToList(); }
        public List<LayoutElementBindingInfo> GetAllBindings() => bindings;
        public int ColumnCount { get; set; } = 1;
    }

    /// <summary>Reads the bindable properties of the control's data source and suggests an editor for each.</summary>
    public class LayoutElementsBindingInfoHelper
    {
        readonly DataLayoutControl owner;
        public LayoutElementsBindingInfoHelper(DataLayoutControl owner) { this.owner = owner; }

        public LayoutElementsBindingInfo CreateDataLayoutElementsBindingInfo()
        {
            var props = owner.DataSource == null ? new PropertyDescriptorCollection(null) : ListBindingHelper.GetListItemProperties(owner.DataSource, owner.DataMember, null);
            return new LayoutElementsBindingInfo(props.Cast<PropertyDescriptor>()
                .Where(p => p.IsBrowsable && !(typeof(System.Collections.IList).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(byte[])))
                .Select(p => new LayoutElementBindingInfo(new DataColumnInfo(p))));
        }

        /// <summary>Picks an editor type for each binding that has none, after the property's type.</summary>
        public void FillWithSuggestedValues(LayoutElementsBindingInfo info)
        {
            foreach (var b in info.GetAllBindings().Where(b => b.EditorType == null))
                b.EditorType = SuggestEditorType(b.DataInfo.Type);
        }

        internal static Type SuggestEditorType(Type valueType)
        {
            var t = Nullable.GetUnderlyingType(valueType ?? typeof(string)) ?? valueType ?? typeof(string);
            string name = t == typeof(bool) ? "CheckEdit" : t == typeof(DateTime) ? "DateEdit" : t.IsEnum ? "ImageComboBoxEdit"
                : t == typeof(byte[]) || typeof(System.Drawing.Image).IsAssignableFrom(t) ? "PictureEdit"
                : t == typeof(int) || t == typeof(decimal) || t == typeof(double) || t == typeof(long) || t == typeof(float) ? "SpinEdit" : "TextEdit";
            return EditorType(name) ?? EditorType("TextEdit");
        }

        internal static Type EditorType(string name) => typeof(DataLayoutControl).Assembly.GetType("DevExpress.XtraEditors." + name);
    }

    /// <summary>Suggests the editor type for a value type, by the rule the data layout uses.</summary>
    public class ControlsManager
    {
        public Type GetSuggestedControl(Type valueType) => LayoutElementsBindingInfoHelper.SuggestEditorType(valueType);
    }

    /// <summary>Adds one layout item per binding to a data layout control.</summary>
    public class LayoutCreator
    {
        protected DataLayoutControl dataLayoutControl;
        public LayoutCreator(DataLayoutControl owner) { dataLayoutControl = owner; }

        public void CreateLayout(LayoutElementsBindingInfo bindingInfo, bool shouldUseFlow, LayoutGroup group)
        {
            new LayoutElementsBindingInfoHelper(dataLayoutControl).FillWithSuggestedValues(bindingInfo);
            var target = group ?? dataLayoutControl.Root;
            int cells = Math.Max(1, bindingInfo.ColumnCount);
            foreach (var b in bindingInfo.GetAllBindings())
            {
                var item = CreateLayoutElement(b, cells, shouldUseFlow);
                if (item == null) continue;
                if (!b.Visible) item.Visibility = LayoutVisibility.Never;
                target.Items.Add(item);
                if (item.Control != null && item.Control.Parent != dataLayoutControl) dataLayoutControl.Controls.Add(item.Control);
            }
        }

        protected virtual LayoutControlItem CreateLayoutElement(LayoutElementBindingInfo bindingInfo, int CellCount, bool shouldUseFlow)
        {
            var control = CreateBindableControlRunTime(bindingInfo);
            if (control == null) return null;
            if (dataLayoutControl.DataSource != null)
                control.DataBindings.Add(new Binding(bindingInfo.BoundPropertyName, dataLayoutControl.DataSource, bindingInfo.DataInfo.Name, true));
            return new LayoutControlItem { Name = "ItemFor" + bindingInfo.DataInfo.Name, Text = bindingInfo.DataInfo.Caption ?? bindingInfo.DataInfo.Name, Control = control };
        }

        protected virtual Control CreateBindableControlRunTime(LayoutElementBindingInfo elementBi)
        {
            var type = elementBi.EditorType ?? LayoutElementsBindingInfoHelper.EditorType("TextEdit");
            var control = type == null ? new TextBox() : (Control)Activator.CreateInstance(type);
            if (control is TextBox) elementBi.BoundPropertyName = "Text";
            SetControlProperties(control, elementBi);
            return control;
        }

        protected void SetControlProperties(Control control, LayoutElementBindingInfo elementBi)
        {
            control.Name = elementBi.DataInfo.Name + control.GetType().Name;
        }
    }

    /// <summary>A layout control bound to a data source; RetrieveFields makes an item per property.</summary>
    public class DataLayoutControl : LayoutControl
    {
        object dataSource;
        public object DataSource { get => dataSource; set { dataSource = value; DataSourceChanged?.Invoke(this, EventArgs.Empty); } }
        public string DataMember { get; set; }
        public bool AllowGeneratingNestedGroups { get; set; }
        public bool AllowGeneratingCollectionProperties { get; set; }
        public bool AutoRetrieveFields { get; set; }
        public event EventHandler DataSourceChanged;

        public void RetrieveFields()
        {
            BeginUpdate();
            try { new LayoutCreator(this).CreateLayout(new LayoutElementsBindingInfoHelper(this).CreateDataLayoutElementsBindingInfo(), false, null); }
            finally { EndUpdate(); }
        }
    }
}
