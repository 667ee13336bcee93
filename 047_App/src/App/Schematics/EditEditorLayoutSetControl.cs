/*
 * Edits an EditorLayoutSet through a form whose binding source feeds the name, notes, site, audit
 * fields and a nested layout editor. Setting DataSource swaps the bound object, and
 * RefreshBindings re-reads its values. Customization requests from the layout control are passed
 * on to subscribers, with the customization form as sender.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    public partial class EditEditorLayoutSetControl : XtraUserControl, IDataBoundEditor, IHighlightable
    {
        private EditorLayoutSet m_layoutSet;
        private IControlHighlighter m_highlighter;

        public EditEditorLayoutSetControl()
        {
            InitializeComponent();
            m_layoutControl.ShowCustomization += OnShowCustomization;
        }

        public event EventHandler CustomizationRequested;

        private void OnShowCustomization(object sender, EventArgs e)
        {
            if (CustomizationRequested != null)
            {
                // The sender is cast to LayoutControl, so this handler fits only layout controls
                // such as m_layoutControl.
                CustomizationRequested.Invoke(((LayoutControl)sender).CustomizationForm, new EventArgs());
            }
        }

        public object DataSource
        {
            get { return m_layoutSet; }
            set
            {
                // A value that is not an EditorLayoutSet becomes null, and the controls are then
                // bound to null.
                m_layoutSet = value as EditorLayoutSet;
                BindDataSource();
            }
        }

        public IControlHighlighter HighLighting
        {
            get { return m_highlighter; }
            set { m_highlighter = value; }
        }

        public void RefreshBindings()
        {
            m_bindingSource.ResetBindings(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The default layout is applied before base.OnLoad raises the Load event.
            m_layoutControl.SetDefaultLayout();
            base.OnLoad(e);
        }

        private void BindDataSource()
        {
            m_bindingSource.DataSource = m_layoutSet;
        }

        public void RefreshNested()
        {
        }

        public ValidationOutcome GetLayoutOptions()
        {
            return ValidationOutcome.Clean;
        }

        public SaveResult GetMarginOptions()
        {
            // The store reloads only when the edited set is its current one; a null set skips the
            // reload.
            if (m_layoutSet != null && LayoutContext.LayoutSetStore.CurrentLayoutSetID == m_layoutSet.ID)
            {
                LayoutContext.LayoutSetStore.ReloadCurrentLayoutSet();
            }
            return SaveResult.Completed;
        }

        public SaveResult GetPaddingOptions()
        {
            return SaveResult.Completed;
        }
    }
}
