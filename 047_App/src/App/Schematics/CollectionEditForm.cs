using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Dialog that edits the values of a multi-value filter condition (PropertyExpressionFilterEditor):
    /// one value editor per item, made by NewControlCallback, with rows added and removed. Written from
    /// its caller.
    /// </summary>
    public class CollectionEditForm : XtraForm
    {
        private readonly FlowLayoutPanel m_rows = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true, WrapContents = false };
        private readonly List<Control> m_valueControls = new List<Control>();
        private IList m_source;

        public CollectionEditForm()
        {
            Text = TS.Translate("Edit Values");
            Width = 480;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
            var ok = new SimpleButton { Text = TS.Translate("OK"), DialogResult = DialogResult.OK };
            var cancel = new SimpleButton { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel };
            var add = new SimpleButton { Text = TS.Translate("Add") };
            add.Click += (s, e) => AddRow(null);
            buttons.Controls.AddRange(new Control[] { cancel, ok, add });
            Controls.Add(m_rows);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The property whose values are edited; each row's editor is made for it.</summary>
        public PropertyDescriptor Property { get; set; }

        public Func<PropertyDescriptor, object, Control> NewControlCallback { get; set; }

        /// <summary>Set before the dialog opens; read back as a list of the same kind holding the rows' values.</summary>
        public IList DataSource
        {
            get
            {
                IList result = m_source != null && !m_source.GetType().IsArray && m_source.GetType().GetConstructor(Type.EmptyTypes) != null
                    ? (IList)Activator.CreateInstance(m_source.GetType())
                    : new ArrayList();
                foreach (var value in m_valueControls.OfType<BaseEdit>().Select(c => c.EditValue).Where(v => v != null))
                    result.Add(value);
                return result;
            }
            set => m_source = value;
        }

        /// <summary>True when the value editor belongs to this dialog.</summary>
        public bool ContainsRow(Control row) => m_valueControls.Contains(row);

        /// <summary>Adds a row for each item (the further records picked in one of the rows).</summary>
        public void LoadItems(IEnumerable<object> items)
        {
            foreach (var item in items)
                AddRow(item);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The rows are made here, once Property and NewControlCallback have been set.
            if (m_source != null)
                LoadItems(m_source.Cast<object>());
            base.OnLoad(e);
        }

        private void AddRow(object value)
        {
            if (NewControlCallback == null)
                return;
            var editor = NewControlCallback(Property, value);
            editor.Dock = DockStyle.Fill;
            var remove = new SimpleButton { Text = TS.Translate("Remove"), Dock = DockStyle.Right, Width = 80 };
            var row = new Panel { Width = m_rows.ClientSize.Width - 25, Height = Math.Max(editor.Height, 28) };
            row.Controls.Add(editor);
            row.Controls.Add(remove);
            remove.Click += (s, e) =>
            {
                m_valueControls.Remove(editor);
                m_rows.Controls.Remove(row);
            };
            m_valueControls.Add(editor);
            m_rows.Controls.Add(row);
        }
    }
}
