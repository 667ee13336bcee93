/*
 * Shows one stored challenge response, laid out by its challenge definition, in a modal form that
 * a ChallengeWidgetViewer fills completely. The static ShowResponseDialog looks up the definition
 * through the session data services using the response's ChallengeDefinitionID. It builds the
 * dialog, loads the definition and response into the viewer, shows it modally and disposes it when
 * it closes. If no definition is found, a translated message box appears and no dialog is created.
 */
namespace App.Schematics
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Common;
    using IXLAVO.Util;

    /// <summary>
    /// A form to show a past control plan response.
    /// </summary>
    public class ChallengeResponseDialog : XtraForm
    {
        #region member objects
        private IContainer components;
        private ChallengeWidgetViewer m_widgetViewer;
        #endregion
        #region public methods    
        public ChallengeResponseDialog()
        {
            this.SetupComponent();
        }

        /// <summary>
        /// Sets the definition and response of the view.
        /// </summary>
        /// <param name="def">The definition.</param>
        /// <param name="r">The response.</param>
        public void LoadResponse(ChallengeDefinition def, ChallengeResponse r)
        {
            // The definition goes first because its setter builds the widgets; ShowResponse then
            // only sets the context those widgets read.
            this.m_widgetViewer.ChallengeDefinition = def;
            this.m_widgetViewer.ShowResponse(r);
        }

        /// <summary>
        /// Static method to show a response. Used to save code redundancy.
        /// </summary>
        /// <param name="r">The response to show.</param>
        public static void ShowResponseDialog(ChallengeResponse r)
        {
            // A null result means the response points at a definition the data services cannot
            // return, so nothing could be laid out.
            ChallengeDefinition def = ClientContext.ClientSession.DataServices.GetObjectById<ChallengeDefinition>(r.ChallengeDefinitionID);
            if (def == null)
            {
                MessageBox.Show(TS.Translate("Unable to find the Challenge Definition associated with this response."), TS.Translate("Can not find Challenge Definition"));
                return;
            }

            // The using block disposes the form after the modal call returns, which also disposes
            // the hosted viewer and its widget controls.
            using (var f = new ChallengeResponseDialog())
            {
                f.LoadResponse(def, r);
                f.ShowDialog();
            }
        }
        #endregion    
        #region private events

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region private methods    
        /// <summary>
        /// Designer-style setup: the viewer docks to fill a 1349 by 754 client area, and the form
        /// opens centred on its parent with a translated title.
        /// </summary>
        private void SetupComponent()
        {
            this.m_widgetViewer = new ChallengeWidgetViewer();
            this.SuspendLayout();
            // 
            // m_widgetViewer
            // 
            this.m_widgetViewer.ChallengeDefinition = null;
            this.m_widgetViewer.Dock = DockStyle.Fill;
            this.m_widgetViewer.Location = new Point(0, 0);
            this.m_widgetViewer.Name = "ctlChallengeWidgetViewer1";
            this.m_widgetViewer.Size = new Size(1349, 754);
            this.m_widgetViewer.TabIndex = 0;
            // 
            // ChallengeResponseDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1349, 754);
            this.Controls.Add(this.m_widgetViewer);
            this.Name = "frmViewPastChallengeResponse";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Past Challenge Response");
            // Passing false skips an immediate layout pass; layout runs when the form is shown.
            this.ResumeLayout(false);

        }
        #endregion
    }
}
