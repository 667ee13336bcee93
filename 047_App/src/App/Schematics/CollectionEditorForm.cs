using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// A dialog that edits a list in place: items are added, removed and edited in a property grid.
    /// </summary>
    public class CollectionEditorForm : XtraForm
    {
        private readonly IList m_collection;
        private readonly Type m_itemType;
        private readonly ListBoxControl m_list = new ListBoxControl { Dock = DockStyle.Left, Width = 200 };
        private readonly SearchablePropertyGrid m_propertyGrid = new SearchablePropertyGrid { Dock = DockStyle.Fill };

        private CollectionEditorForm(string caption, IList collection)
        {
            m_collection = collection;
            m_itemType = Misc.IsGenericList(collection.GetType()) ? collection.GetType().GetGenericArguments()[0] : typeof(object);
            Text = caption;
            Size = new System.Drawing.Size(700, 500);
            StartPosition = FormStartPosition.CenterParent;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var close = new SimpleButton { Text = TS.Translate("Close"), DialogResult = DialogResult.OK };
            var remove = new SimpleButton { Text = TS.Translate("Remove") };
            var add = new SimpleButton { Text = TS.Translate("Add"), Enabled = !m_itemType.IsAbstract && m_itemType.GetConstructor(Type.EmptyTypes) != null };
            buttons.Controls.AddRange(new Control[] { close, remove, add });
            AcceptButton = close;

            add.Click += (s, e) =>
            {
                m_collection.Add(Activator.CreateInstance(m_itemType));
                RefreshList();
                m_list.SelectedIndex = m_collection.Count - 1;
            };
            remove.Click += (s, e) =>
            {
                if (m_list.SelectedIndex < 0)
                    return;
                m_collection.RemoveAt(m_list.SelectedIndex);
                RefreshList();
            };
            m_list.SelectedIndexChanged += (s, e) =>
                m_propertyGrid.SelectedObject = m_list.SelectedIndex >= 0 ? m_collection[m_list.SelectedIndex] : null;
            m_propertyGrid.CellValueChanged += (s, e) => RefreshList();

            Controls.Add(m_propertyGrid);
            Controls.Add(m_list);
            Controls.Add(buttons);
            RefreshList();
        }

        private void RefreshList()
        {
            var index = m_list.SelectedIndex;
            m_list.Items.Clear();
            foreach (var item in m_collection)
                m_list.Items.Add(item);
            m_list.SelectedIndex = Math.Min(index, m_collection.Count - 1);
        }

        /// <summary>
        /// Edits the list that the property holds.
        /// </summary>
        public static void EditCollection(PropertyDescriptor pDesc, IList collection)
        {
            if (collection == null)
                return;
            using (var form = new CollectionEditorForm(pDesc?.DisplayName ?? TS.Translate("Edit Items"), collection))
                form.ShowDialog();
        }
    }
}
