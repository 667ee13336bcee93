/*
 * Lets an operator type a response into an alert custom-field editor and send it either as a plain
 * submission or as submit-and-finalise. Both buttons are enabled only while the response text is
 * non-empty. Clicking a button, or pressing Ctrl+Enter in the editor, raises the matching event
 * with the current text and then clears the editor. Callers bind the field and font with
 * ApplyCustomFieldDefinition and choose which buttons show with SetSubmitModeVisibility.
 */
namespace App.Schematics
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraLayout;
	using DevExpress.XtraLayout.Utils;
	using IXLAVO.Util;

	using IXLAVO.Integriti.DbObjects;
	using IXLAVO.Integriti.Client.UI.Modules.Widgets.Items;

	using EventArgs = System.EventArgs;

	public class OperatorResponseControl : XtraUserControl
	{
		private IContainer components;
		private SimpleButton btnSubmit;
		private LayoutControl layoutControl1;
		private SimpleButton btnSubmitAndFinalise;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem layoutItemSubmitResponse;
		private LayoutControlItem layoutItemSubmitAndFinalise;
		private AlertCustomFieldControl ctlSetAlertCustomField;
		private LayoutControlItem layoutControlItem1;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		/// <summary>
		/// Set the operator response to the control
		/// </summary>
		public string ResponseText
		{
			get
			{
				// A null Value gives null here, which the change handler treats the same as an
				// empty response.
				return ctlSetAlertCustomField.Value?.ToString();
			}
			set
			{
				ctlSetAlertCustomField.Value = value;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public OperatorResponseControl()
		{
			InitializeComponent();
		}

		private void btnSubmit_Click(object sender, EventArgs e)
		{
			SubmitRequested?.Invoke(this, new EventArgs<string>(ResponseText));
			// The text is captured in the event args before this clear, so handlers still receive
			// what the operator typed.
			ResponseText = null;
		}

		/// <summary>
		/// Event raised when the operator submits the response
		/// </summary>
		public event EventHandler<EventArgs<string>> SubmitRequested;

		private void ctlSetAlertCustomField_OperatorResponseChanged(object sender, EventArgs e)
		{
			// One shared condition drives both buttons: null or "" disables both, and any other
			// text enables both.
			btnSubmit.Enabled = btnSubmitAndFinalise.Enabled = !string.IsNullOrEmpty(ResponseText);
		}

		/// <summary>
		/// Set the control to show the buttons usually visible to operators depending on the operator response settings
		/// </summary>
		/// <param name="Mode">Mode to show the buttons in</param>
		public void SetSubmitModeVisibility(OperatorResponseSubmitMode Mode)
		{
			// The plain submit button shows for ShowAllOptions and DisableAllOptions. For example,
			// SubmitAndFinalise mode shows only the finalise button, and any other mode value
			// hides both buttons.
			layoutItemSubmitResponse.Visibility = Mode == OperatorResponseSubmitMode.ShowAllOptions || Mode == OperatorResponseSubmitMode.DisableAllOptions ? LayoutVisibility.Always : LayoutVisibility.Never;
			layoutItemSubmitAndFinalise.Visibility = Mode == OperatorResponseSubmitMode.ShowAllOptions
													 || Mode == OperatorResponseSubmitMode.SubmitAndFinalise
													 ? LayoutVisibility.Always
													 : LayoutVisibility.Never;
		}

		/// <summary>
		/// Sets the alert field label to show the specified custom field
		/// </summary>
		public void ApplyCustomFieldDefinition(CustomFieldDefinition CustomField, Font CustomFontSizeForAlerts)
		{
			ctlSetAlertCustomField.Bind(CustomField, CustomFontSizeForAlerts);
			btnSubmit.Font = CustomFontSizeForAlerts;
			btnSubmitAndFinalise.Font = CustomFontSizeForAlerts;
		}

		/// <summary>
		/// Event raised when the operator submits and finalises the response
		/// </summary>
		public event EventHandler<EventArgs<string>> SubmitAndFinaliseRequested;

		private void btnSubmitAndFinalise_Click(object sender, EventArgs e)
		{
			SubmitAndFinaliseRequested?.Invoke(this, new EventArgs<string>(ResponseText));
			ResponseText = null;
		}

		private void ctlSetAlertCustomField_OperatorResponseKeyUp(object sender, KeyEventArgs e)
		{
			// Ctrl+Enter raises only SubmitRequested, whichever buttons are visible or enabled.
			// Setting Handled marks the key as consumed.
			if (e.Control && e.KeyCode == Keys.Enter)
			{
				//Send from ctrl+enter
				SubmitRequested?.Invoke(this, new EventArgs<string>(ResponseText));
				ResponseText = null;
				e.Handled = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Places the editor in the top 90 pixels with the two buttons side by side beneath it.
		/// Both buttons start disabled until text is entered.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnSubmit = new SimpleButton();
			this.layoutControl1 = new LayoutControl();
			this.btnSubmitAndFinalise = new SimpleButton();
			this.layoutControlGroup1 = new LayoutControlGroup();
			this.layoutItemSubmitResponse = new LayoutControlItem();
			this.layoutItemSubmitAndFinalise = new LayoutControlItem();
			this.ctlSetAlertCustomField = new AlertCustomFieldControl();
			this.layoutControlItem1 = new LayoutControlItem();
			((ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((ISupportInitialize)(this.layoutItemSubmitResponse)).BeginInit();
			((ISupportInitialize)(this.layoutItemSubmitAndFinalise)).BeginInit();
			((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnSubmit
			// 
			this.btnSubmit.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
			this.btnSubmit.Enabled = false;
			this.btnSubmit.Location = new Point(0, 90);
			this.btnSubmit.Margin = new System.Windows.Forms.Padding(4);
			this.btnSubmit.Name = "btnSubmit";
			this.btnSubmit.Size = new Size(256, 32);
			this.btnSubmit.StyleController = this.layoutControl1;
			this.btnSubmit.TabIndex = 0;
			this.btnSubmit.Text = TS.Translate("Submit Response");
			this.btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
			// 
			// layoutControl1
			// 
			this.layoutControl1.AutoScroll = false;
			this.layoutControl1.AutoSizeMode = AutoSizeMode.GrowOnly;
			this.layoutControl1.Controls.Add(this.ctlSetAlertCustomField);
			this.layoutControl1.Controls.Add(this.btnSubmitAndFinalise);
			this.layoutControl1.Controls.Add(this.btnSubmit);
			this.layoutControl1.Dock = DockStyle.Fill;
			this.layoutControl1.Location = new Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new Size(513, 122);
			this.layoutControl1.TabIndex = 2;
			this.layoutControl1.Text = TS.Translate("layoutControl1");
			// 
			// btnSubmitAndFinalise
			// 
			this.btnSubmitAndFinalise.Enabled = false;
			this.btnSubmitAndFinalise.Location = new Point(256, 90);
			this.btnSubmitAndFinalise.Name = "btnSubmitAndFinalise";
			this.btnSubmitAndFinalise.Size = new Size(257, 32);
			this.btnSubmitAndFinalise.StyleController = this.layoutControl1;
			this.btnSubmitAndFinalise.TabIndex = 4;
			this.btnSubmitAndFinalise.Text = TS.Translate("Submit and Finalise");
			this.btnSubmitAndFinalise.Click += new EventHandler(this.btnSubmitAndFinalise_Click);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
			this.layoutItemSubmitResponse,
			this.layoutItemSubmitAndFinalise,
			this.layoutControlItem1});
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 5;
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new Size(513, 122);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutItemSubmitResponse
			// 
			this.layoutItemSubmitResponse.Control = this.btnSubmit;
			this.layoutItemSubmitResponse.Location = new Point(0, 90);
			this.layoutItemSubmitResponse.Name = "layoutItemSubmitResponse";
			this.layoutItemSubmitResponse.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutItemSubmitResponse.Size = new Size(256, 32);
			this.layoutItemSubmitResponse.TextSize = new Size(0, 0);
			this.layoutItemSubmitResponse.TextVisible = false;
			// 
			// layoutItemSubmitAndFinalise
			// 
			this.layoutItemSubmitAndFinalise.Control = this.btnSubmitAndFinalise;
			this.layoutItemSubmitAndFinalise.ControlAlignment = ContentAlignment.MiddleCenter;
			this.layoutItemSubmitAndFinalise.Location = new Point(256, 90);
			this.layoutItemSubmitAndFinalise.Name = "layoutItemSubmitAndFinalise";
			this.layoutItemSubmitAndFinalise.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutItemSubmitAndFinalise.Size = new Size(257, 32);
			this.layoutItemSubmitAndFinalise.TextSize = new Size(0, 0);
			this.layoutItemSubmitAndFinalise.TextVisible = false;
			// 
			// ctlSetAlertCustomField
			// 
			this.ctlSetAlertCustomField.Location = new Point(3, 3);
			this.ctlSetAlertCustomField.Name = "ctlSetAlertCustomField1";
			this.ctlSetAlertCustomField.Size = new Size(507, 84);
			this.ctlSetAlertCustomField.TabIndex = 5;
			this.ctlSetAlertCustomField.ValueChanged += new EventHandler(this.ctlSetAlertCustomField_OperatorResponseChanged);
			this.ctlSetAlertCustomField.KeyUp += new KeyEventHandler(this.ctlSetAlertCustomField_OperatorResponseKeyUp);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.ctlSetAlertCustomField;
			this.layoutControlItem1.Location = new Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new Size(513, 90);
			this.layoutControlItem1.TextSize = new Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// OperatorResponseControl
			// 
			this.AutoScaleDimensions = new SizeF(9F, 19F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "ctlOperatorResponse";
			this.Size = new Size(513, 122);
			((ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((ISupportInitialize)(this.layoutItemSubmitResponse)).EndInit();
			((ISupportInitialize)(this.layoutItemSubmitAndFinalise)).EndInit();
			((ISupportInitialize)(this.layoutControlItem1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
