/*
 * A dialog that lets the user choose a replacement card for a given user in one of three ways, and
 * exposes the result through Card and AddMode. The user can acquire a card, type its number, or
 * pick an existing card, and each handler closes the form with OK. The add-mode combo is filled
 * from the enum, restored from a per-user registry value in the constructor, and written back when
 * the form closes.
 */
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Client.UI.Forms;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
	public class AddReplacementCredentialForm : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Name of the value under RegistryKeys.SettingsKey in HKCU that stores the add mode as an
		/// int.
		/// </summary>
		public const string AddModeRegistryValueName = "ReplacementCredentialAddMode";
		private User user;
		private Card card;

		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.SimpleButton btnAcquireCard;
		private DevExpress.XtraEditors.SimpleButton btnEnterNumber;
		private DevExpress.XtraEditors.SimpleButton btnExistingCard;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.ImageComboBoxEdit cboAddMode;

		public AddReplacementCredentialForm(User forUser)
		{
			InitializeComponent();
			user = forUser;
			ActionHelpers.PopulateEnumItems(this.cboAddMode, typeof(ReplacementCredentialAddMode));
			var selectedAddMode = (int)RegistryHelper.GetValueSetDefault(Registry.CurrentUser, RegistryKeys.SettingsKey, AddModeRegistryValueName, 0);
			// A stored number the enum does not define falls back to the first item instead of an
			// invalid index.
			if (Enum.IsDefined(typeof(ReplacementCredentialAddMode), selectedAddMode))
			{
				cboAddMode.SelectedIndex = (int)selectedAddMode;
			}
			else
			{
				cboAddMode.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The caller reads this after OK. It can be null, because the acquire and existing-card
		/// handlers also close with OK.
		/// </summary>
		public Card Card { get => card; set => card = value; }
		public ReplacementCredentialAddMode AddMode => (ReplacementCredentialAddMode)cboAddMode.EditValue;

		private void btnAcquireCard_Click(object sender, EventArgs e)
		{
			using (var existingCardForm = new SelectCredentialAcquireForm(user))
			{
				if (DialogResult.OK == existingCardForm.ShowDialog())
				{
					// Only the first selected credential is used, and a result that is not a Card
					// becomes null.
					Card = existingCardForm.SelectedCredentials?.FirstOrDefault() as Card;
					// New cards are saved here, so the caller always gets a persisted entity.
					if (Card != null && Card.IsNew())
					{
						ClientContext.ClientSession.DataServices.SaveEntity(Card);
					}
				}
			}
			// This runs even when the acquire dialog was not confirmed.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnEnterNumber_Click(object sender, EventArgs e)
		{
			using (var formEnterCardNum = new ManualCardEntryForm())
			{
				formEnterCardNum.AssociatedUser = user;
				// Cancelling number entry returns and keeps this dialog open, so another way can
				// be chosen.
				if (DialogResult.OK != formEnterCardNum.ShowDialog())
				{
					return;
				}
				Card = formEnterCardNum.EditedCard;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnExistingCard_Click(object sender, EventArgs e)
		{
			// The first category lists cards in an active state with no user assigned, and the
			// second lists all cards.
			Card = FindEntityForm.SelectObject<Card>(new[]
			{
				new FindEntityForm.EntityCategory(TS.Translate("Available Cards"), ImageResources.DBEdit_Card_16x16, typeof(Card), Filter.And(
					Filter.AnyOf(nameof(Card.State), CredentialBase.ActiveCredentialStates),
					Filter.IsNull(nameof(Card.User))), null),
				new FindEntityForm.EntityCategory(TS.Translate("All Cards"), ImageResources.DBEdit_Card_16x16, typeof(Card), null, null),
			}, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void FormAddTemporaryCredential_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Saving in FormClosed keeps the chosen mode whichever way the form closed, including
			// Esc through CancelButton.
			RegistryHelper.SetValue(Registry.CurrentUser, RegistryKeys.SettingsKey, AddModeRegistryValueName, (int)AddMode);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.btnAcquireCard = new DevExpress.XtraEditors.SimpleButton();
			this.btnEnterNumber = new DevExpress.XtraEditors.SimpleButton();
			this.btnExistingCard = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.cboAddMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
			((System.ComponentModel.ISupportInitialize)(this.cboAddMode.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnAcquireCard
			// 
			this.btnAcquireCard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.btnAcquireCard.ImageOptions.Image = ImageResources.DBEdit_SiteCode_16x16;
			this.btnAcquireCard.Location = new System.Drawing.Point(14, 47);
			this.btnAcquireCard.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnAcquireCard.Name = "btnAcquireCard";
			this.btnAcquireCard.Size = new System.Drawing.Size(402, 28);
			this.btnAcquireCard.TabIndex = 2;
			this.btnAcquireCard.Text = TS.Translate("Acquire Card...");
			this.btnAcquireCard.Click += new System.EventHandler(this.btnAcquireCard_Click);
			// 
			// btnEnterNumber
			// 
			this.btnEnterNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.btnEnterNumber.ImageOptions.Image = ImageResources.EditBar_CustomEditor_16x16;
			this.btnEnterNumber.Location = new System.Drawing.Point(14, 82);
			this.btnEnterNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnEnterNumber.Name = "btnEnterNumber";
			this.btnEnterNumber.Size = new System.Drawing.Size(402, 28);
			this.btnEnterNumber.TabIndex = 3;
			this.btnEnterNumber.Text = TS.Translate("Enter Number...");
			this.btnEnterNumber.Click += new System.EventHandler(this.btnEnterNumber_Click);
			// 
			// btnExistingCard
			// 
			this.btnExistingCard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.btnExistingCard.ImageOptions.SvgImage = ImageResources.Icon_Plus;
			this.btnExistingCard.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
			this.btnExistingCard.Location = new System.Drawing.Point(14, 118);
			this.btnExistingCard.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnExistingCard.Name = "btnExistingCard";
			this.btnExistingCard.Size = new System.Drawing.Size(402, 28);
			this.btnExistingCard.TabIndex = 4;
			this.btnExistingCard.Text = TS.Translate("Existing Card...");
			this.btnExistingCard.Click += new System.EventHandler(this.btnExistingCard_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ImageOptions.SvgImage = ImageResources.Icon_Cross;
			this.btnCancel.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
			this.btnCancel.Location = new System.Drawing.Point(14, 154);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(402, 28);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = TS.Translate("Cancel");
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// cboAddMode
			// 
			this.cboAddMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cboAddMode.Location = new System.Drawing.Point(14, 15);
			this.cboAddMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.cboAddMode.Name = "cboAddMode";
			this.cboAddMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cboAddMode.Size = new System.Drawing.Size(402, 22);
			this.cboAddMode.TabIndex = 6;
			// 
			// AddReplacementCredentialForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(430, 191);
			this.Controls.Add(this.cboAddMode);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnExistingCard);
			this.Controls.Add(this.btnEnterNumber);
			this.Controls.Add(this.btnAcquireCard);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.ShowIcon = false;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddTemporaryCredential";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = TS.Translate("Add Replacement Card");
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormAddTemporaryCredential_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.cboAddMode.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
