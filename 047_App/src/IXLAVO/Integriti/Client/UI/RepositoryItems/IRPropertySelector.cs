using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using App.Schematics;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace IXLAVO.Integriti.Client.UI.RepositoryItems
{
    /// <summary>
    /// Settings of a selector of one property of ReferenceType (or of the given Descriptors).
    /// ValueType says whether the value is the descriptor or its name.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class RepositoryItemIRPropertySelector : RepositoryItemComboBox
    {
        private Type referenceType;
        private IEnumerable<PropertyDescriptor> descriptors;

        static RepositoryItemIRPropertySelector()
        {
            Register();
        }

        public RepositoryItemIRPropertySelector()
        {
            TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            QueryPopUp += (sender, args) => BeforePopup?.Invoke(sender, EventArgs.Empty);
        }

        public override string EditorTypeName => "IRPropertySelector";

        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("IRPropertySelector",
                typeof(IRPropertySelector), typeof(RepositoryItemIRPropertySelector),
                typeof(ComboBoxViewInfo), new PopupBaseEditPainter(), true));
        }

        /// <summary>Raised before the list opens.</summary>
        public event EventHandler BeforePopup;

        public bool ShowRootNode { get; set; }

        public ComboValueTypes ValueType { get; set; }

        public Type ReferenceType
        {
            get { return referenceType; }
            set
            {
                referenceType = value;
                descriptors = null;
                FillItems();
            }
        }

        public IEnumerable<PropertyDescriptor> Descriptors
        {
            get { return descriptors ?? (referenceType != null ? TypeDescriptor.GetProperties(referenceType).Cast<PropertyDescriptor>() : Enumerable.Empty<PropertyDescriptor>()); }
            set
            {
                descriptors = value;
                FillItems();
            }
        }

        /// <summary>The descriptor that the value names or is.</summary>
        public PropertyDescriptor FindDescriptor(object value)
        {
            if (value is PropertyDescriptor pd)
                return pd;
            var name = value as string;
            return name == null ? null : Descriptors.FirstOrDefault(d => d.Name == name);
        }

        /// <summary>The value stored for a descriptor, as ValueType says.</summary>
        public object ToValue(PropertyDescriptor pd)
        {
            if (pd == null)
                return null;
            return ValueType == ComboValueTypes.PropertyName ? (object)pd.Name : pd;
        }

        private void FillItems()
        {
            Items.Clear();
            foreach (var pd in Descriptors.Where(d => d.IsBrowsable).OrderBy(d => d.DisplayName))
                Items.Add(ToValue(pd));
        }

        public override string GetDisplayText(DevExpress.Utils.FormatInfo format, object editValue)
        {
            var pd = FindDescriptor(editValue);
            return pd != null ? pd.DisplayName : base.GetDisplayText(format, editValue);
        }
    }

    /// <summary>
    /// Selects one property of a type.
    /// </summary>
    public class IRPropertySelector : ComboBoxEdit
    {
        static IRPropertySelector()
        {
            RepositoryItemIRPropertySelector.Register();
        }

        public override string EditorTypeName => "IRPropertySelector";

        public new RepositoryItemIRPropertySelector Properties => (RepositoryItemIRPropertySelector)base.Properties;

        /// <summary>
        /// A name or descriptor given as the value is held as ValueType says.
        /// </summary>
        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                var pd = Properties.FindDescriptor(value);
                base.EditValue = pd != null ? Properties.ToValue(pd) : value;
            }
        }
    }
}
