/*
 * A modal dialog edits one AnalogInputSettings object: input type, calibration, log interval and
 * analog hysteresis. Each editor is bound through bindingSource1 to a property of that object, so
 * edits land on the object itself. Prompt builds the form with fresh settings, shows it, and
 * returns the object only if OK was pressed. Changing the input type shows or hides the dependent
 * fields.
 */
namespace App.Schematics;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Integriti.DbObjects;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Forms;
using IXLAVO.Util;

public class SetInputTypeForm : DevExpress.XtraEditors.XtraForm
{
    private AnalogInputSettings _settings;
    private bool _cancelled;

    private IContainer components;
    private PanelControl panelControl1;
    private SimpleButton btnOk;
    private SimpleButton btnCancel;
    private TimeSpanEdit timeLogFrequency;
    private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit hypCalibration;
    private ImageComboBoxEdit cmbInputType;
    private SpinEdit spinHysteresis;
    private LayoutControl frmSetInputTypeConvertedLayout;
    private LayoutControlGroup layoutControlGroup2;
    private LayoutControlGroup groupControl1item;
    private LayoutControlItem cmbInputTypeItem;
    private LayoutControlItem spinHysteresisItem;
    private LayoutControlItem timeLogFrequencyItem;
    private LayoutControlItem hypCalibrationItem;
    private BindingSource bindingSource1;

    public SetInputTypeForm()
    {
        InitializeComponent();
        // Starts as cancelled, so closing by Cancel, Escape or the window's close box leaves it
        // true; only btnOk_Click clears it.
        Cancelled = true;

        // Must run after InitializeComponent, which creates cmbInputType.
        ActionHelpers.PopulateEnumItems(cmbInputType, typeof(InputType));
    }

    public AnalogInputSettings Settings
    {
        get => _settings;
        set
        {
            _settings = value;
            // Swapping the DataSource rebinds every editor to this instance.
            bindingSource1.DataSource = _settings;
        }
    }

    public bool Cancelled
    {
        get => _cancelled;
        set => _cancelled = value;
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        this.Cancelled = false;
        this.Close();
    }

    public static AnalogInputSettings Prompt()
    {
        using var form = new SetInputTypeForm();
        form.Settings = new AnalogInputSettings();
        {
            form.ShowDialog();
            // Returns the same instance the editors changed, or null when cancelled.
            return !form.Cancelled ? form.Settings : null;
        }
    }

    private void cmbInputType_SelectedValueChanged(object sender, EventArgs e)
    {
        // EditValue must hold an InputType when this fires, or the unboxing cast throws.
        var inputType = (InputType)cmbInputType.EditValue;
        switch (inputType)
        {
            // Disabled hides all three dependent fields.
            case InputType.Disabled:
                hypCalibrationItem.Visibility = LayoutVisibility.Never;
                timeLogFrequencyItem.Visibility = LayoutVisibility.Never;
                spinHysteresisItem.Visibility = LayoutVisibility.Never;
                break;

            // Only this type shows hysteresis; every other enabled type shows calibration and log
            // frequency without it.
            case InputType.DigitalMomentaryClosed:
                hypCalibrationItem.Visibility = LayoutVisibility.Always;
                timeLogFrequencyItem.Visibility = LayoutVisibility.Always;
                spinHysteresisItem.Visibility = LayoutVisibility.Always;
                break;

            default:
                hypCalibrationItem.Visibility = LayoutVisibility.Always;
                timeLogFrequencyItem.Visibility = LayoutVisibility.Always;
                spinHysteresisItem.Visibility = LayoutVisibility.Never;
                break;
        }
    }

    /// <summary>
    /// Releases the designer container, which owns bindingSource1.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Binds editors to InputType, Calibration, LogInterval and AnalogHysteresis; the log interval
    /// is capped at 65535000 ms, which is 65535 seconds or 18:12:15.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        spinHysteresis = new SpinEdit();
        bindingSource1 = new BindingSource(components);
        frmSetInputTypeConvertedLayout = new LayoutControl();
        cmbInputType = new ImageComboBoxEdit();
        hypCalibration = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
        timeLogFrequency = new TimeSpanEdit();
        layoutControlGroup2 = new LayoutControlGroup();
        groupControl1item = new LayoutControlGroup();
        timeLogFrequencyItem = new LayoutControlItem();
        hypCalibrationItem = new LayoutControlItem();
        cmbInputTypeItem = new LayoutControlItem();
        spinHysteresisItem = new LayoutControlItem();
        panelControl1 = new PanelControl();
        btnOk = new SimpleButton();
        btnCancel = new SimpleButton();
        ((ISupportInitialize)spinHysteresis.Properties).BeginInit();
        ((ISupportInitialize)bindingSource1).BeginInit();
        ((ISupportInitialize)frmSetInputTypeConvertedLayout).BeginInit();
        frmSetInputTypeConvertedLayout.SuspendLayout();
        ((ISupportInitialize)cmbInputType.Properties).BeginInit();
        ((ISupportInitialize)hypCalibration.Properties).BeginInit();
        ((ISupportInitialize)timeLogFrequency.Properties).BeginInit();
        ((ISupportInitialize)layoutControlGroup2).BeginInit();
        ((ISupportInitialize)groupControl1item).BeginInit();
        ((ISupportInitialize)timeLogFrequencyItem).BeginInit();
        ((ISupportInitialize)hypCalibrationItem).BeginInit();
        ((ISupportInitialize)cmbInputTypeItem).BeginInit();
        ((ISupportInitialize)spinHysteresisItem).BeginInit();
        ((ISupportInitialize)panelControl1).BeginInit();
        panelControl1.SuspendLayout();
        SuspendLayout();

        spinHysteresis.DataBindings.Add(new Binding("EditValue", bindingSource1, "AnalogHysteresis", true));
        spinHysteresis.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
        spinHysteresis.Location = new System.Drawing.Point(101, 84);
        spinHysteresis.Name = "spinHysteresis";
        spinHysteresis.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
        spinHysteresis.Size = new System.Drawing.Size(274, 20);
        spinHysteresis.StyleController = frmSetInputTypeConvertedLayout;
        spinHysteresis.TabIndex = 7;

        bindingSource1.DataSource = typeof(AnalogInputSettings);

        frmSetInputTypeConvertedLayout.Controls.Add(cmbInputType);
        frmSetInputTypeConvertedLayout.Controls.Add(hypCalibration);
        frmSetInputTypeConvertedLayout.Controls.Add(timeLogFrequency);
        frmSetInputTypeConvertedLayout.Controls.Add(spinHysteresis);
        frmSetInputTypeConvertedLayout.Dock = DockStyle.Fill;
        frmSetInputTypeConvertedLayout.Location = new System.Drawing.Point(0, 0);
        frmSetInputTypeConvertedLayout.Name = "frmSetInputTypeConvertedLayout";
        frmSetInputTypeConvertedLayout.Root = layoutControlGroup2;
        frmSetInputTypeConvertedLayout.Size = new System.Drawing.Size(387, 179);
        frmSetInputTypeConvertedLayout.TabIndex = 6;

        cmbInputType.DataBindings.Add(new Binding("EditValue", bindingSource1, "InputType", true));
        cmbInputType.Location = new System.Drawing.Point(101, 12);
        cmbInputType.Name = "cmbInputType";
        cmbInputType.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
        cmbInputType.Size = new System.Drawing.Size(274, 20);
        cmbInputType.StyleController = frmSetInputTypeConvertedLayout;
        cmbInputType.TabIndex = 4;
        cmbInputType.SelectedValueChanged += new EventHandler(cmbInputType_SelectedValueChanged);

        hypCalibration.DataBindings.Add(new Binding("EditValue", bindingSource1, "Calibration", true));
        hypCalibration.Location = new System.Drawing.Point(101, 36);
        hypCalibration.Name = "hypCalibration";
        hypCalibration.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(), new EditorButton(ButtonPredefines.Right) });
        hypCalibration.Properties.ReadOnly = false;
        hypCalibration.Size = new System.Drawing.Size(274, 20);
        hypCalibration.StyleController = frmSetInputTypeConvertedLayout;
        hypCalibration.TabIndex = 5;

        timeLogFrequency.DataBindings.Add(new Binding("EditValue", bindingSource1, "LogInterval", true));
        timeLogFrequency.EditValue = TimeSpan.Parse("00:00:00");
        timeLogFrequency.Location = new System.Drawing.Point(101, 60);
        timeLogFrequency.Name = "timeLogFrequency";
        timeLogFrequency.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
        timeLogFrequency.Properties.DisplayFormat.FormatString = "T";
        timeLogFrequency.Properties.EditFormat.FormatString = "T";
        timeLogFrequency.Properties.Mask.EditMask = "HH 'hours' mm 'mins' ss 'secs'";
        timeLogFrequency.Properties.Mask.UseMaskAsDisplayFormat = true;
        timeLogFrequency.Properties.MaxValue = TimeSpan.FromMilliseconds(65535000L);
        timeLogFrequency.Properties.TimeEditStyle = TimeEditStyle.SpinButtons;
        timeLogFrequency.Size = new System.Drawing.Size(274, 20);
        timeLogFrequency.StyleController = frmSetInputTypeConvertedLayout;
        timeLogFrequency.TabIndex = 6;

        layoutControlGroup2.CustomizationFormText = TS.Translate("layoutControlGroup2");
        layoutControlGroup2.EnableIndentsWithoutBorders = DefaultBoolean.True;
        layoutControlGroup2.GroupBordersVisible = false;
        layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] { groupControl1item, spinHysteresisItem });
        layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
        layoutControlGroup2.Name = "layoutControlGroup2";
        layoutControlGroup2.Size = new System.Drawing.Size(387, 179);
        layoutControlGroup2.Text = TS.Translate("layoutControlGroup2");
        layoutControlGroup2.TextVisible = false;

        groupControl1item.CustomizationFormText = TS.Translate("layoutControlGroup1");
        groupControl1item.GroupBordersVisible = false;
        groupControl1item.Items.AddRange(new BaseLayoutItem[] { timeLogFrequencyItem, hypCalibrationItem, cmbInputTypeItem });
        groupControl1item.Location = new System.Drawing.Point(0, 0);
        groupControl1item.Name = "groupControl1item";
        groupControl1item.Size = new System.Drawing.Size(367, 72);
        groupControl1item.Text = TS.Translate("layoutControlGroup1");

        timeLogFrequencyItem.Control = timeLogFrequency;
        timeLogFrequencyItem.CustomizationFormText = TS.Translate("Log Frequency");
        timeLogFrequencyItem.Location = new System.Drawing.Point(0, 48);
        timeLogFrequencyItem.Name = "timeLogFrequencyitem";
        timeLogFrequencyItem.Size = new System.Drawing.Size(367, 24);
        timeLogFrequencyItem.Text = TS.Translate("Log Frequency");
        timeLogFrequencyItem.TextSize = new System.Drawing.Size(86, 13);

        hypCalibrationItem.Control = hypCalibration;
        hypCalibrationItem.CustomizationFormText = TS.Translate("Calibration");
        hypCalibrationItem.Location = new System.Drawing.Point(0, 24);
        hypCalibrationItem.Name = "hypCalibrationitem";
        hypCalibrationItem.Size = new System.Drawing.Size(367, 24);
        hypCalibrationItem.Text = TS.Translate("Calibration");
        hypCalibrationItem.TextSize = new System.Drawing.Size(86, 13);

        cmbInputTypeItem.Control = cmbInputType;
        cmbInputTypeItem.CustomizationFormText = TS.Translate("Input Type");
        cmbInputTypeItem.Location = new System.Drawing.Point(0, 0);
        cmbInputTypeItem.Name = "cmbInputTypeitem";
        cmbInputTypeItem.Size = new System.Drawing.Size(367, 24);
        cmbInputTypeItem.Text = TS.Translate("Input Type");
        cmbInputTypeItem.TextSize = new System.Drawing.Size(86, 13);

        spinHysteresisItem.Control = spinHysteresis;
        spinHysteresisItem.CustomizationFormText = TS.Translate("Analog Hysteresis");
        spinHysteresisItem.Location = new System.Drawing.Point(0, 72);
        spinHysteresisItem.Name = "spinHysteresisitem";
        spinHysteresisItem.Size = new System.Drawing.Size(367, 87);
        spinHysteresisItem.Text = TS.Translate("Analog Hysteresis");
        spinHysteresisItem.TextSize = new System.Drawing.Size(86, 13);

        panelControl1.Controls.Add(btnOk);
        panelControl1.Controls.Add(btnCancel);
        panelControl1.Dock = DockStyle.Bottom;
        panelControl1.Location = new System.Drawing.Point(0, 179);
        panelControl1.Name = "panelControl1";
        panelControl1.Size = new System.Drawing.Size(387, 46);
        panelControl1.TabIndex = 4;

        btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnOk.DialogResult = DialogResult.OK;
        btnOk.Image = ImageResources.DBEdit_OK_16x16;
        btnOk.Location = new System.Drawing.Point(219, 11);
        btnOk.Name = "btnOk";
        btnOk.Size = new System.Drawing.Size(75, 23);
        btnOk.TabIndex = 11;
        btnOk.Text = TS.Translate("OK");
        btnOk.Click += new EventHandler(btnOk_Click);

        btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Image = ImageResources.DBEdit_Error_16x16;
        btnCancel.Location = new System.Drawing.Point(300, 11);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new System.Drawing.Size(75, 23);
        btnCancel.TabIndex = 10;
        btnCancel.Text = TS.Translate("Cancel");

        AcceptButton = btnOk;
        AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = btnCancel;
        ClientSize = new System.Drawing.Size(387, 225);
        Controls.Add(frmSetInputTypeConvertedLayout);
        Controls.Add(panelControl1);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmSetInputType";
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = TS.Translate("Set Input Type");

        ((ISupportInitialize)spinHysteresis.Properties).EndInit();
        ((ISupportInitialize)bindingSource1).EndInit();
        ((ISupportInitialize)frmSetInputTypeConvertedLayout).EndInit();
        frmSetInputTypeConvertedLayout.ResumeLayout(false);
        ((ISupportInitialize)cmbInputType.Properties).EndInit();
        ((ISupportInitialize)hypCalibration.Properties).EndInit();
        ((ISupportInitialize)timeLogFrequency.Properties).EndInit();
        ((ISupportInitialize)layoutControlGroup2).EndInit();
        ((ISupportInitialize)groupControl1item).EndInit();
        ((ISupportInitialize)timeLogFrequencyItem).EndInit();
        ((ISupportInitialize)hypCalibrationItem).EndInit();
        ((ISupportInitialize)cmbInputTypeItem).EndInit();
        ((ISupportInitialize)spinHysteresisItem).EndInit();
        ((ISupportInitialize)panelControl1).EndInit();
        panelControl1.ResumeLayout(false);
        ResumeLayout(false);
    }
}
