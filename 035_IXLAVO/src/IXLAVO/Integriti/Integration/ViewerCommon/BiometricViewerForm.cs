/*
 * Hosts a credential editor control, supplied by a plugin, inside a viewer form for one associated
 * user. On initialisation it asks the plugin description, when it is an ICredentialProvider, for
 * an editor type. It checks that the type is both a Control and an ICredentialEditor, creates it
 * and fills the form with it. It then stores a second editor, obtained from
 * CreateDeviceConnection, as the form's ViewerInterface. Finally it wires the created control to
 * the user, a new ViewerAPI and its CardSelected event, and DestroyViewer disposes the stored
 * editor and clears it.
 */
using System;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Integration.ViewerCommon
{
    public class BiometricViewerForm : IntegrationViewerForm
    {
        /// <summary>
        /// Set once in the constructor and handed to the editor control's InitializeControl.
        /// </summary>
        private User m_associatedUser;

        public BiometricViewerForm(int viewerId, IntPtr parentWindowHandle, User associatedUser)
            : base(viewerId, parentWindowHandle)
        {
            this.m_associatedUser = associatedUser;
        }

        /// <summary>
        /// Reads and writes the base ViewerInterface, so the getter yields null whenever that
        /// object is not an ICredentialEditor; only this class can assign it.
        /// </summary>
        public ICredentialEditor CredentialEditor
        {
            get { return ViewerInterface as ICredentialEditor; }
            private set { ViewerInterface = value; }
        }

        protected override void InitialiseViewer()
        {
            // The null-conditional operators give a null type when the plugin is not an
            // ICredentialProvider, and the check below treats that like an incompatible type: it
            // logs at trace level and leaves the form without an editor.
            Type credentialEditorType = (this.m_pluginDescription as ICredentialProvider)?.RetrieveCredentialEditorType();
            if (credentialEditorType == null ||
                !typeof(Control).IsAssignableFrom(credentialEditorType) ||
                !typeof(ICredentialEditor).IsAssignableFrom(credentialEditorType))
            {
                Log.Write(LogLevel.TRACE, "The credential provider '{0}' returned a null or an incompatible ICredentialEditor Control", this.m_pluginDescription.PluginName);
                return;
            }
            // Activator needs a public parameterless constructor; the type checks above make the
            // cast to Control succeed whenever creation succeeds.
            var viewer = Activator.CreateInstance(credentialEditorType) as Control;
            // With Dock set to Fill, the location and size below are replaced by the layout once
            // the control is in the form.
            viewer.Dock = DockStyle.Fill;
            viewer.Location = new System.Drawing.Point(0, 58);
            viewer.Size = new System.Drawing.Size(881, 376);
            viewer.Visible = true;

            this.Controls.Add(viewer);


            // This object is separate from the control created above: the stored editor is what
            // DestroyViewer disposes, while the added control is the one set up in the try block.
            this.CredentialEditor = (this.m_pluginDescription as ICredentialProvider)?.CreateDeviceConnection(this.DeviceInfo) as ICredentialEditor;
            if (this.CredentialEditor == null)
            {
                this.UpdateStatusText(TS.TranslateFS("Error occurred while creating CCTV Viewer for '{0}'", this.DeviceInfo));
                Log.Write(LogLevel.DEBUG, "Unable to create Viewer, null returned from the plugin description");
                return;
            }

            Log.Write(LogLevel.DEBUG, "Created new viewer. ID = {0}", this.m_viewerId);

            try
            {

                // Casting the control rather than using CredentialEditor sends the user, API and
                // event subscription to the on-screen editor; an exception here is shown in the
                // status text and logged, not propagated.
                ICredentialEditor ctrl = (ICredentialEditor)viewer;
                ctrl.InitializeControl(m_associatedUser);
                ctrl.AssignIntegritiAPI( new ViewerAPI());
                ctrl.CardSelected += CardFromIntegration;

                // Reached only when every step above succeeded, so after a failure the status
                // label keeps its place in the z-order.
                this.m_statusText.SendToBack();
            }
            catch (Exception ex)
            {
                this.UpdateStatusText(TS.TranslateFS("Error occurred while initializing CCTV Viewer for '{0}':\r\n{1}", this.DeviceInfo, ex.Message));
                Log.WriteException(LogLevel.ERROR, ex, "Error occurred while initializing CCTV Viewer");
            }

        }

        private void CardFromIntegration(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        protected override void DestroyViewer()
        {
            // Disposes only the stored connection editor; clearing the property afterwards makes a
            // second call do nothing.
            this.CredentialEditor?.Dispose();
            this.CredentialEditor = null;
        }
    }
}
