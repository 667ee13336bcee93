/*
 * Shows a modal dialog, built from an InsufficientClientSeatsException, that asks how to proceed
 * when client seats run short. The constructor fills the connection list and hides or disables
 * options based on the exception. A button handler stores the choice in the two properties, and
 * PromptForSeat reads them back after ShowDialog, returning null on cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using static IXLAVO.Integriti.SharedTypes.LoginParameters;
namespace Singletons {
    public class SeatSelectionForm : XtraForm {
        #region FIELDS
        private IContainer components = null;
        private LayoutControl mLayoutControl;
        private LayoutControlGroup mLayoutRoot;
        private SimpleButton mBtn_KickAndTake;
        private SimpleButton mBtn_TakeReserved;
        private SimpleButton mBtn_Cancel;
        private ComboBoxEdit mBox_Clients;
        private LayoutControlItem mLayout_Clients;
        private LayoutControlItem mLayout_Cancel;
        private LayoutControlItem mLayout_SeatsInUseMessage;
        private LayoutControlItem mLayout_KickAndTake;
        private LayoutControlGroup mGroup_KickAndTake;
        #endregion
        #region PROPERTIES
        /// <summary>
        /// Set only by the two option handlers, so it is read back only when the dialog ends with
        /// OK.
        /// </summary>
        public ReservedSeatBehaviours ReservedSeatBehaviour { get; set; }
        public ExistingSeat SeatToTake { get; set; }
        #endregion
        #region CONSTRUCTORS
        public SeatSelectionForm(InsufficientClientSeatsException icse) {
            InitializeComponent();

            // With no reserved seat available, the take-reserved button's item is removed from the
            // visible layout.
            if (icse.ReservedSeatInfo == InsufficientClientSeatsException.ClientSeatInfo.NoSeatAvailable) mLayout_SeatsInUseMessage.HideToCustomization();

            mGroup_KickAndTake.Enabled = icse.ExistingConnections != null && icse.ExistingConnections.Any();

            // Returning here leaves the client list empty, so no index is selected.
            if (icse.ExistingConnections == null || !icse.ExistingConnections.Any()) {
                return;
            }

            foreach (var connectedSeat in icse.ExistingConnections) {
                mBox_Clients.Properties.Items.Add(connectedSeat);
            }

            // Preselects the first connection so the kick option has a target without user input.
            mBox_Clients.SelectedIndex = 0;
        }
        #endregion
        #region EVENT HANDLERS
        private void optBtn_KickAndTake_Click(object sender, EventArgs e) {
            // Yields null if nothing is selected or the item is not an ExistingSeat.
            SeatToTake = mBox_Clients.SelectedItem as ExistingSeat;
            ReservedSeatBehaviour = ReservedSeatBehaviours.CloseExistingConnections;
            Close();
        }

        private void optBtn_TakeReserved_Click(object sender, EventArgs e) {
            ReservedSeatBehaviour = ReservedSeatBehaviours.KeepExistingConnections;
            Close();
        }

        private void mBtn_Cancel_Click(object sender, EventArgs e) {
            Close();
        }
        #endregion
        #region HELPERS
        public static (ReservedSeatBehaviours, ExistingSeat)? PromptForSeat(InsufficientClientSeatsException icse) {
            using (var form = new SeatSelectionForm(icse)) {
                // Cancel comes from the cancel button or from Escape, since CancelButton is set;
                // both option buttons carry DialogResult.OK.
                if (form.ShowDialog() == DialogResult.Cancel) {
                    return null;
                }
                // After the take-reserved choice, SeatToTake is still null.
                return (form.ReservedSeatBehaviour, form.SeatToTake);
            }
        }
        #endregion
        #region DESIGNER
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the kick group (client list beside kick button) on top, then the take-reserved
        /// and cancel items below.
        /// </summary>
        private void InitializeComponent() {
            mLayoutControl = new LayoutControl();
            mBtn_KickAndTake = new SimpleButton();
            mBtn_TakeReserved = new SimpleButton();
            mBtn_Cancel = new SimpleButton();
            mBox_Clients = new ComboBoxEdit();
            mLayoutRoot = new LayoutControlGroup();
            mLayout_Clients = new LayoutControlItem();
            mLayout_Cancel = new LayoutControlItem();
            mLayout_SeatsInUseMessage = new LayoutControlItem();
            mLayout_KickAndTake = new LayoutControlItem();
            mGroup_KickAndTake = new LayoutControlGroup();
            ((ISupportInitialize)mLayoutControl).BeginInit();
            mLayoutControl.SuspendLayout();
            ((ISupportInitialize)mBox_Clients.Properties).BeginInit();
            ((ISupportInitialize)mLayoutRoot).BeginInit();
            ((ISupportInitialize)mLayout_Clients).BeginInit();
            ((ISupportInitialize)mLayout_Cancel).BeginInit();
            ((ISupportInitialize)mLayout_SeatsInUseMessage).BeginInit();
            ((ISupportInitialize)mLayout_KickAndTake).BeginInit();
            ((ISupportInitialize)mGroup_KickAndTake).BeginInit();
            SuspendLayout();
            // layout control
            mLayoutControl.Controls.Add(mBtn_KickAndTake);
            mLayoutControl.Controls.Add(mBtn_TakeReserved);
            mLayoutControl.Controls.Add(mBtn_Cancel);
            mLayoutControl.Controls.Add(mBox_Clients);
            mLayoutControl.Dock = DockStyle.Fill;
            mLayoutControl.Location = new Point(0, 0);
            mLayoutControl.Name = ResourceStrings.ReadString(971);
            mLayoutControl.Root = mLayoutRoot;
            mLayoutControl.Size = new Size(603, 205);
            mLayoutControl.TabIndex = 0;
            mLayoutControl.Text = ResourceStrings.ReadString(971);
            // kick and take button
            mBtn_KickAndTake.DialogResult = DialogResult.OK;
            mBtn_KickAndTake.Location = new Point(303, 32);
            mBtn_KickAndTake.Name = ResourceStrings.ReadString(1000);
            mBtn_KickAndTake.Size = new Size(290, 32);
            mBtn_KickAndTake.StyleController = mLayoutControl;
            mBtn_KickAndTake.TabIndex = 7;
            mBtn_KickAndTake.Text = ResourceStrings.ReadString(1051);
            mBtn_KickAndTake.Click += new EventHandler(optBtn_KickAndTake_Click);
            // take reserved button
            mBtn_TakeReserved.DialogResult = DialogResult.OK;
            mBtn_TakeReserved.Location = new Point(7, 93);
            mBtn_TakeReserved.Name = ResourceStrings.ReadString(1100);
            mBtn_TakeReserved.Size = new Size(589, 32);
            mBtn_TakeReserved.StyleController = mLayoutControl;
            mBtn_TakeReserved.TabIndex = 6;
            mBtn_TakeReserved.Text = ResourceStrings.ReadString(1143);
            mBtn_TakeReserved.Click += new EventHandler(optBtn_TakeReserved_Click);
            // cancel button
            mBtn_Cancel.DialogResult = DialogResult.Cancel;
            mBtn_Cancel.Location = new Point(7, 151);
            mBtn_Cancel.Name = ResourceStrings.ReadString(1184);
            mBtn_Cancel.Size = new Size(589, 32);
            mBtn_Cancel.StyleController = mLayoutControl;
            mBtn_Cancel.TabIndex = 5;
            mBtn_Cancel.Text = ResourceStrings.ReadString(1213);
            mBtn_Cancel.Click += new EventHandler(mBtn_Cancel_Click);
            // connected clients box
            mBox_Clients.Location = new Point(10, 32);
            mBox_Clients.Name = ResourceStrings.ReadString(1238);
            mBox_Clients.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            mBox_Clients.Size = new Size(289, 28);
            mBox_Clients.StyleController = mLayoutControl;
            mBox_Clients.TabIndex = 4;
            // root group
            mLayoutRoot.EnableIndentsWithoutBorders = DefaultBoolean.True;
            mLayoutRoot.GroupBordersVisible = false;
            mLayoutRoot.Items.AddRange(new BaseLayoutItem[] { mLayout_Cancel, mLayout_SeatsInUseMessage, mGroup_KickAndTake });
            mLayoutRoot.Name = ResourceStrings.ReadString(1293);
            mLayoutRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            mLayoutRoot.Size = new Size(603, 205);
            mLayoutRoot.TextVisible = false;
            // clients item
            mLayout_Clients.Control = mBox_Clients;
            mLayout_Clients.Location = new Point(0, 0);
            mLayout_Clients.Name = ResourceStrings.ReadString(1302);
            mLayout_Clients.Size = new Size(293, 58);
            mLayout_Clients.Text = ResourceStrings.ReadString(1371);
            mLayout_Clients.TextLocation = Locations.Top;
            mLayout_Clients.TextSize = new Size(261, 19);
            // cancel item
            mLayout_Cancel.Control = mBtn_Cancel;
            mLayout_Cancel.Location = new Point(0, 122);
            mLayout_Cancel.Name = ResourceStrings.ReadString(1448);
            mLayout_Cancel.Size = new Size(593, 73);
            mLayout_Cancel.Text = ResourceStrings.ReadString(1491);
            mLayout_Cancel.TextLocation = Locations.Top;
            mLayout_Cancel.TextSize = new Size(261, 19);
            // take reserved item
            mLayout_SeatsInUseMessage.Control = mBtn_TakeReserved;
            mLayout_SeatsInUseMessage.Location = new Point(0, 64);
            mLayout_SeatsInUseMessage.Name = ResourceStrings.ReadString(1494);
            mLayout_SeatsInUseMessage.Size = new Size(593, 58);
            mLayout_SeatsInUseMessage.Text = ResourceStrings.ReadString(1491);
            mLayout_SeatsInUseMessage.TextLocation = Locations.Top;
            mLayout_SeatsInUseMessage.TextSize = new Size(261, 19);
            // kick and take item
            mLayout_KickAndTake.ContentVertAlignment = VertAlignment.Bottom;
            mLayout_KickAndTake.Control = mBtn_KickAndTake;
            mLayout_KickAndTake.Location = new Point(293, 0);
            mLayout_KickAndTake.Name = ResourceStrings.ReadString(1551);
            mLayout_KickAndTake.Size = new Size(294, 58);
            mLayout_KickAndTake.Text = ResourceStrings.ReadString(1491);
            mLayout_KickAndTake.TextLocation = Locations.Top;
            mLayout_KickAndTake.TextSize = new Size(261, 19);
            // kick and take group
            mGroup_KickAndTake.Items.AddRange(new BaseLayoutItem[] { mLayout_Clients, mLayout_KickAndTake });
            mGroup_KickAndTake.Location = new Point(0, 0);
            mGroup_KickAndTake.Name = ResourceStrings.ReadString(1616);
            mGroup_KickAndTake.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            mGroup_KickAndTake.Size = new Size(593, 64);
            mGroup_KickAndTake.TextVisible = false;
            // form
            AutoScaleDimensions = new SizeF(9f, 19f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = mBtn_Cancel;
            ClientSize = new Size(603, 205);
            ControlBox = false;
            Controls.Add(mLayoutControl);
            IconOptions.ShowIcon = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = ResourceStrings.ReadString(1683);
            StartPosition = FormStartPosition.CenterParent;
            Text = ResourceStrings.ReadString(1754);
            TopMost = true;
            ((ISupportInitialize)mLayoutControl).EndInit();
            mLayoutControl.ResumeLayout(false);
            ((ISupportInitialize)mBox_Clients.Properties).EndInit();
            ((ISupportInitialize)mLayoutRoot).EndInit();
            ((ISupportInitialize)mLayout_Clients).EndInit();
            ((ISupportInitialize)mLayout_Cancel).EndInit();
            ((ISupportInitialize)mLayout_SeatsInUseMessage).EndInit();
            ((ISupportInitialize)mLayout_KickAndTake).EndInit();
            ((ISupportInitialize)mGroup_KickAndTake).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
