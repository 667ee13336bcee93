/*
 * A checked combo box whose popup check list shows its items in several columns.
 */
using DevExpress.XtraEditors;
using System.Reflection;

namespace App.Schematics
{
    public class MultiColumnCheckedComboBox : CheckedComboBoxEdit
    {
        public MultiColumnCheckedComboBox() : base() { }

        protected override PopupContainerControl CreatePopupCheckListControl() {
            var pcc = base.CreatePopupCheckListControl();
            // This reads CheckedComboBoxEdit's non-public listBox field by reflection. If that
            // field is absent, GetField returns null and this line throws.
            var lb = (CheckedListBoxControl)typeof(CheckedComboBoxEdit).GetField("listBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
            lb.MultiColumn = true;
            return pcc;
        }
    }
}
