using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    /// <summary>
    /// Edits a list of triggers kept as the XML of a List&lt;TriggerBase&gt; (a scheduled task's
    /// XmlTriggerList, a guard tour step's XMLSerialisedTriggerList). Time triggers open in the
    /// TimeTriggerEditor, the others in a property grid; every change raises PropertyChanged for
    /// DataSource.
    /// </summary>
    public class TriggerListEditor : XtraUserControl, INotifyPropertyChanged
    {
        private readonly BindingList<TriggerWrapper> m_triggers = new BindingList<TriggerWrapper>();
        private TriggerOwner m_triggerUsedBy = TriggerOwner.ScheduledTask;

        public TriggerListEditor()
        {
            InitializeComponent();
            m_bindingSource.DataSource = m_triggers;
            BuildAddMenu();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>What the triggers belong to; it decides which trigger types can be added.</summary>
        public TriggerOwner TriggerUsedBy
        {
            get { return m_triggerUsedBy; }
            set
            {
                m_triggerUsedBy = value;
                BuildAddMenu();
            }
        }

        [IRCategory("Data")]
        [Bindable(true), RefreshProperties(RefreshProperties.All), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DataSource
        {
            get { return SerializeHelper.SerializeItem(m_triggers.Select(t => t.Trigger).ToList()); }
            set
            {
                m_triggers.Clear();
                List<TriggerBase> triggers = string.IsNullOrEmpty(value) ? null : SerializeHelper.DeserializeItem<List<TriggerBase>>(value);
                foreach (TriggerBase trigger in triggers ?? new List<TriggerBase>())
                {
                    m_triggers.Add(new TriggerWrapper(trigger));
                }
            }
        }

        /// <summary>
        /// The concrete trigger types TriggerBase declares for serialization; time triggers only
        /// where a schedule can use them (not on guard tour steps).
        /// </summary>
        public static IEnumerable<Type> GetTriggerTypes(TriggerOwner owner)
        {
            return typeof(TriggerBase).GetCustomAttributes(typeof(XmlIncludeAttribute), false)
                .Cast<XmlIncludeAttribute>()
                .Select(a => a.Type)
                .Where(t => !t.IsAbstract)
                .Where(t => !owner.HasFlag(TriggerOwner.GuardTourStep) || !typeof(TimeTrigger).IsAssignableFrom(t));
        }

        private void BuildAddMenu()
        {
            m_menuAdd.Items.Clear();
            foreach (Type type in GetTriggerTypes(m_triggerUsedBy))
            {
                Type triggerType = type;
                m_menuAdd.Items.Add(((TriggerBase)Activator.CreateInstance(triggerType)).TriggerType(), null, (s, e) => AddTrigger(triggerType));
            }
        }

        private void AddTrigger(Type triggerType)
        {
            TriggerBase trigger = EditTrigger((TriggerBase)Activator.CreateInstance(triggerType));
            if (trigger == null)
                return;
            m_triggers.Add(new TriggerWrapper(trigger));
            OnPropertyChanged(nameof(DataSource));
        }

        /// <summary>Edits a copy of the trigger; returns the edited trigger, or null when cancelled.</summary>
        private TriggerBase EditTrigger(TriggerBase trigger)
        {
            TriggerBase copy = SerializeHelper.DeserializeItem<TriggerBase>(SerializeHelper.SerializeItem(trigger));
            if (copy is TimeTrigger)
            {
                using (var editor = new TimeTriggerEditor { Dock = DockStyle.Fill })
                {
                    ((ITriggerEditor)editor).SetTrigger(copy);
                    return ShowTriggerDialog(copy.TriggerType(), editor, editor.GetTrigger);
                }
            }
            return PropertyEditorForm.ShowEditor(copy.TriggerType(), null, copy, true) as TriggerBase;
        }

        /// <summary>Shows the editor until OK gives a valid trigger or the dialog is cancelled.</summary>
        private TriggerBase ShowTriggerDialog(string caption, Control editor, Func<TriggerBase> getTrigger)
        {
            using (var form = new XtraForm { Text = caption, Size = new System.Drawing.Size(700, 600), StartPosition = FormStartPosition.CenterParent })
            {
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                var ok = new SimpleButton { Text = TS.Translate("OK") };
                var cancel = new SimpleButton { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel };
                TriggerBase result = null;
                ok.Click += (s, e) =>
                {
                    try
                    {
                        result = getTrigger();
                        form.DialogResult = DialogResult.OK;
                    }
                    catch (ArgumentException ex)
                    {
                        XtraMessageBox.Show(ex.Message, TS.Translate("Invalid Value"));
                    }
                };
                buttons.Controls.Add(ok);
                buttons.Controls.Add(cancel);
                form.CancelButton = cancel;
                form.Controls.Add(editor);
                form.Controls.Add(buttons);
                DialogResult dialogResult = form.ShowDialog(this);
                form.Controls.Remove(editor);
                return dialogResult == DialogResult.OK ? result : null;
            }
        }

        private TriggerWrapper FocusedTrigger => m_gridView.GetFocusedRow() as TriggerWrapper;

        private void btnAdd_Click(object sender, EventArgs e)
        {
            m_menuAdd.Show(m_btnAdd, 0, m_btnAdd.Height);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            TriggerWrapper wrapper = FocusedTrigger;
            if (wrapper == null)
                return;
            TriggerBase trigger = EditTrigger(wrapper.Trigger);
            if (trigger == null)
                return;
            m_triggers[m_triggers.IndexOf(wrapper)] = new TriggerWrapper(trigger);
            OnPropertyChanged(nameof(DataSource));
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            TriggerWrapper wrapper = FocusedTrigger;
            if (wrapper == null)
                return;
            m_triggers.Remove(wrapper);
            OnPropertyChanged(nameof(DataSource));
        }

        /// <summary>One row of the list: the trigger with its type name and summary.</summary>
        private class TriggerWrapper
        {
            public TriggerWrapper(TriggerBase trigger)
            {
                Trigger = trigger;
            }

            public TriggerBase Trigger { get; private set; }

            public string TriggerType => Trigger.TriggerType();

            public bool Enabled => Trigger.Enabled;

            public string Details => Trigger.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_grid = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_panelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.m_btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.m_menuAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).BeginInit();
            this.SuspendLayout();
            this.m_grid.DataSource = this.m_bindingSource;
            this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grid.MainView = this.m_gridView;
            this.m_grid.Name = "m_grid";
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.m_gridView });
            this.m_gridView.GridControl = this.m_grid;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.Editable = false;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.DoubleClick += new System.EventHandler(this.btnEdit_Click);
            this.m_panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelButtons.AutoSize = true;
            this.m_panelButtons.Controls.Add(this.m_btnAdd);
            this.m_panelButtons.Controls.Add(this.m_btnEdit);
            this.m_panelButtons.Controls.Add(this.m_btnRemove);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Text = TS.Translate("Add");
            this.m_btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.m_btnEdit.Name = "m_btnEdit";
            this.m_btnEdit.Text = TS.Translate("Edit");
            this.m_btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Text = TS.Translate("Remove");
            this.m_btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.m_menuAdd.Name = "m_menuAdd";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.m_panelButtons);
            this.Name = "TriggerListEditor";
            this.Size = new System.Drawing.Size(637, 431);
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl m_grid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private System.Windows.Forms.BindingSource m_bindingSource;
        private System.Windows.Forms.FlowLayoutPanel m_panelButtons;
        private DevExpress.XtraEditors.SimpleButton m_btnAdd;
        private DevExpress.XtraEditors.SimpleButton m_btnEdit;
        private DevExpress.XtraEditors.SimpleButton m_btnRemove;
        private System.Windows.Forms.ContextMenuStrip m_menuAdd;
    }
}
