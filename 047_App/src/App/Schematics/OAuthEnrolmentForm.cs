/*
 * Runs an OpenID Connect login for the operator's configured provider and reports the account
 * subject it returns. The load handler runs authentication on a worker thread and awaits it. It
 * then closes with OK if a subject came back, or Cancel otherwise. The Cancel button signals a
 * shared token that the load handler checks after the await. The client is disposed when the form
 * closes.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils.Behaviors;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    public class OAuthEnrolmentForm : XtraForm
    {
        readonly Operator oper;
        readonly OAuthClient launcher;

        string _subject;

        public OAuthEnrolmentForm(Operator oper)
        {
            // Both a null operator and a null provider are rejected, since the client is built
            // from the provider's issuer, client ID and encrypted secret.
            if (oper?.OAuthProvider == null)
            {
                throw new ArgumentException("No OAuth provider is selected.", nameof(oper));
            }

            this.oper = oper;
            launcher = new OAuthClient(oper.OAuthProvider.IssuerURL, oper.OAuthProvider.ClientID,
                oper.OAuthProvider.ClientSecretEncrypted);
            InitializeComponent();
        }

        public string Subject
        {
            get => _subject;
            private set => _subject = value;
        }

        async void frmEnrolOAuth_Load(object sender, EventArgs e)
        {
            var request = new Authentication.OpenIdConnectClient.AuthorizationRequest(Authentication.OpenIdConnectClient.UseCase.Login, true);
            // Task.Run keeps the UI thread free while Authenticate blocks, but the token is not
            // passed in, so cancelling does not stop it.
            var result = await Task.Run(() => launcher.Authenticate(request));

            // After Cancel the form is already closing, and returning here keeps its Cancel
            // result.
            if (_cancellationTokenSource.IsCancellationRequested)
                return;

            if (!result.IsSuccess)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            Subject            = result.UserData.Subject;
            // A successful result that carries no subject still counts as Cancel.
            DialogResult = Subject != null ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        void btnCancel_Click(object sender, EventArgs e)
        {
            _cancellationTokenSource.Cancel();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmEnrolOAuth_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both closing paths, from the load handler and from Cancel, pass through here, so the
            // client is released either way.
            launcher.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        IContainer components;
        LayoutControl layoutControl1;
        LayoutControlGroup Root;
        SimpleButton btnCancel;
        BehaviorManager behaviorManager1;
        LabelControl labelControl1;
        LayoutControlItem layoutControlItem5;
        LayoutControlItem layoutControlItem3;
        EmptySpaceItem emptySpaceItem1;

        void InitializeComponent()
        {
            components = new Container();
            layoutControl1 = new LayoutControl();
            labelControl1 = new LabelControl();
            btnCancel = new SimpleButton();
            Root = new LayoutControlGroup();
            layoutControlItem5 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            behaviorManager1 = new BehaviorManager(components);
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)Root).BeginInit();
            ((ISupportInitialize)layoutControlItem5).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)behaviorManager1).BeginInit();
            SuspendLayout();

            layoutControl1.Controls.Add(labelControl1);
            layoutControl1.Controls.Add(btnCancel);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(305, 0, 650, 400);
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(257, 80);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = TS.Translate("layoutControl1");

            labelControl1.AutoSizeMode = LabelAutoSizeMode.Vertical;
            labelControl1.Location = new System.Drawing.Point(5, 5);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(247, 26);
            labelControl1.StyleController = layoutControl1;
            labelControl1.TabIndex = 8;
            labelControl1.Text = TS.Translate("Please authorise via the external provider using the account that this operator will use.");

            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(184, 33);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(68, 27);
            btnCancel.StyleController = layoutControl1;
            btnCancel.TabIndex = 2;
            btnCancel.Text = TS.Translate("Cancel");
            btnCancel.Click += btnCancel_Click;

            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new BaseLayoutItem[] { layoutControlItem5, layoutControlItem3, emptySpaceItem1 });
            Root.Name = "Root";
            Root.Size = new System.Drawing.Size(257, 80);
            Root.TextVisible = false;

            layoutControlItem5.Control = labelControl1;
            layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(249, 28);
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;

            layoutControlItem3.Control = btnCancel;
            layoutControlItem3.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem3.CustomizationFormText = TS.Translate("layoutControlItem2");
            layoutControlItem3.Location = new System.Drawing.Point(179, 28);
            layoutControlItem3.MaxSize = new System.Drawing.Size(70, 29);
            layoutControlItem3.MinSize = new System.Drawing.Size(70, 29);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(70, 44);
            layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem3.Text = TS.Translate("layoutControlItem2");
            layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;

            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.CustomizationFormText = TS.Translate("emptySpaceItem1");
            emptySpaceItem1.Location = new System.Drawing.Point(0, 28);
            emptySpaceItem1.MinSize = new System.Drawing.Size(10, 10);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(179, 44);
            emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(257, 80);
            ControlBox = false;
            Controls.Add(layoutControl1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmEnrolOAuth";
            StartPosition = FormStartPosition.CenterScreen;
            Text = TS.Translate("OAuth Enrolment");
            FormClosing += frmEnrolOAuth_FormClosing;
            Load += frmEnrolOAuth_Load;
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)Root).EndInit();
            ((ISupportInitialize)layoutControlItem5).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)behaviorManager1).EndInit();
            ResumeLayout(false);
        }
    }
}
