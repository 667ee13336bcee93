/*
 * Hosts one filter editor, chosen by the target type, and passes filter data through to it.
 * Setting TargetType picks ReviewFilterEditor for types assignable to ReviewBase and
 * FilterExpressionEditor for any other type. The child control is replaced only when that editor
 * class changes, and the target type and read-only flag are then pushed into the editor.
 * DataSource and DbFilterIds read null and ignore writes until TargetType has created an editor.
 * CreateEditorDialog wraps a copy of a filter in a form and puts the edited result in the form's
 * Tag when it closes.
 */
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using IXLAVO.UI;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class FilterEditorControl : XtraUserControl
    {
        private Type m_targetType;
        private bool m_showAskAtRuntime;
        /// <summary>
        /// The hosted editor; it stays null until the first TargetType assignment runs
        /// SetupTargetType.
        /// </summary>
        private IFilterEditor m_filterEditor;

        public FilterEditorControl()
        {
            InitializeComponent();
        }

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FilterExpression DataSource
        {
            get
            {
                return m_filterEditor?.DataSource;

            }
            set
            {
                if (m_filterEditor != null)
                {
                    m_filterEditor.DataSource = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<long> DbFilterIds
        {
            get
            {
                return m_filterEditor?.DBFilterIDs;
            }
            set
            {
                if (m_filterEditor != null)
                {
                    m_filterEditor.DBFilterIDs = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type TargetType
        {
            get
            {
                return m_targetType;
            }
            set
            {
 #pragma warning disable CA1062 // Validate arguments of public methods - Might be null to clear it
                // Assigning the same type again returns early, so the editor and its contents are
                // not reset; a first assignment of null still falls through because m_targetType
                // starts null.
                if (m_targetType != null && m_targetType.Equals(value))
                {
                    return;
                }
                m_targetType = value;
                SetupTargetType();
            }
        }

        [BindableAttribute(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool AskAtRuntime
        {
            get
            {
                return m_showAskAtRuntime;
            }
            set
            {
                // The flag is stored even with no editor yet, so SetupTargetType can apply it once
                // an editor exists.
                m_showAskAtRuntime = value;
                if (m_filterEditor != null)
                {
                  m_filterEditor.SetReadOnly(m_showAskAtRuntime);
                }
            }
        }

        #endregion

        private void SetupTargetType()
        {
            Type targetType = GetIFilterEditorControlForTargetType();
            // Comparing against the current editor's runtime type keeps the existing control when
            // a new target type maps to the same editor class; for example, switching between two
            // non-review types only calls SetTargetType again.
            if (!targetType.Equals(m_filterEditor?.GetType()))
            {
                // Clearing removes the previous editor so only the new one is docked to fill the
                // control.
                Controls.Clear();
                Control ctlTargetEditor = Activator.CreateInstance(targetType) as Control;
                ctlTargetEditor.Dock = DockStyle.Fill;
                Controls.Add(ctlTargetEditor);
                if (ctlTargetEditor is IFilterEditor filterEditor)
                {
                    m_filterEditor = filterEditor;
                } else
                {
                    throw new Exception("Invalid Editor Type Selected");
                }
            }
            // Runs on every accepted TargetType change, whether or not the editor was replaced.
            m_filterEditor.SetTargetType(m_targetType);
            m_filterEditor.SetReadOnly(m_showAskAtRuntime);
        }

        private Type GetIFilterEditorControlForTargetType()
        {
            // IsAssignableFrom returns false for a null type, so a cleared target type gets the
            // general FilterExpressionEditor.
            if (typeof(ReviewBase).IsAssignableFrom(m_targetType))
            {
                return typeof(ReviewFilterEditor);
            }
            return typeof(FilterExpressionEditor);
        }

        /// <summary>
        /// Returns false while no editor exists; otherwise the editor's HasTree decides.
        /// </summary>
        internal bool IsValid()
        {
            if(m_filterEditor == null)
            {
                return false;
            }
            return m_filterEditor.HasTree();
        }


        /// <param name="filter"></param>
        /// <param name="targetType"></param>
        /// <returns></returns>
        public static XtraForm CreateEditorDialog(FilterExpression filter, Type targetType)
        {
            XtraForm frm;
            SimpleButton btn;
            FilterEditorControl ctl;
            
            frm = new XtraForm
            {
                StartPosition = FormStartPosition.CenterParent,
                Text = TS.TranslateFS("Edit {0} Filter", AttributeHelper.GetTypeName(targetType, false))
            };
            frm.ShowIcon = false;
            btn = new SimpleButton
            {
                DialogResult = DialogResult.OK,
                Dock = DockStyle.Bottom,
                Text = TS.Translate("Save and Close")
            };
            frm.Controls.Add(btn);
            // TargetType must come before DataSource in this initializer, because the DataSource
            // setter does nothing until TargetType has created the editor. The deep copy keeps the
            // dialog's edits off the caller's filter object.
            ctl = new FilterEditorControl
            {
                TargetType = targetType,
                DataSource = DeepCopy.Copy(filter),
                Dock = DockStyle.Fill
            };
            // The form takes the control's designer size (671 by 426) plus 20 pixels of height for
            // the docked button.
            frm.Size = new Size(ctl.Size.Width, ctl.Size.Height + 20); ;
            frm.Controls.Add(ctl);
            EventHandler onClosed;
            // The Closed event fires however the form is closed, so Tag receives the edited filter
            // whether or not Save and Close was pressed.
            onClosed = new EventHandler((sender,e) => (sender as XtraForm).Tag = ctl.DataSource);

            frm.Closed += onClosed;
            return frm;
        }
    }
}
