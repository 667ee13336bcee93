/*
 * Edits an ExpiringQualification in a two-tab user control. Setting DataSource stores the object,
 * points the designer's binding source at it, and hands its expiration and warning action lists to
 * the two nested action editors. RefreshNested copies those lists back from the editors onto the
 * stored object.
 */
using System.ComponentModel;
using System.Windows.Forms;

using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects.Qualifications;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using DevExpress.XtraEditors.Controls;

namespace App.Schematics
{
    public partial class ExpiringQualificationEditor : DevExpress.XtraEditors.XtraUserControl, IDataSourceEditor, IHighlightable
    {

        public ExpiringQualificationEditor()
        {
            InitializeComponent();
        }

        [IRCategory("Data")]
        [Bindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return m_ctx; }
            // Any value that is not an ExpiringQualification is stored as null, which clears the
            // binding source.
            set { m_ctx = value as ExpiringQualification; UpdateControls(); }
        }

        private ExpiringQualification m_ctx;

        private void UpdateControls()
        {
            expiringQualificationBindingSource.DataSource = m_ctx;
            // With no object, the nested editors keep the lists they last held.
            if (m_ctx == null) return;
            ctlEditExpiryAction.DataSource = m_ctx.ExpirationActions;
            ctlEditWarningAction.DataSource = m_ctx.WarningActions;
        }

        public void RefreshNested()
        {
            // m_ctx is used without a null check, so DataSource must hold a qualification first.
            m_ctx.ExpirationActions = ctlEditExpiryAction.DataSource;
            m_ctx.WarningActions = ctlEditWarningAction.DataSource;
        }

        /// <summary>
        /// Returns a fixed outcome without inspecting the edited object.
        /// </summary>
        public ValidationOutcome GetLayoutOptions()
        {
            return ValidationOutcome.Clean;
        }

        public SaveResult GetMarginOptions()
        {
            return SaveResult.Completed;
        }

        public SaveResult GetPaddingOptions()
        {
            return SaveResult.Completed;
        }
    }
}
