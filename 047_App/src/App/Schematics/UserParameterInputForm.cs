/*
 * Builds a dialog with one tab for each late-bound report parameter. The constructor creates a
 * panel from each expression's UI type and sets it up with the entity's primary key and, when
 * present, the default expression's property. It stores the expression in the tab's Tag, so
 * changing pages can show that expression's prompt text in the instruction label. Run Report calls
 * ApplyPanel on every stored panel and then closes with OK. Cancel closes without applying
 * anything.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    /// <summary>
    /// Form used to gather user parameters for data in the report.
    /// </summary>
    public class UserParameterInputForm : XtraForm
    {
        private IContainer components;
        private XtraTabControl m_tabControl;
        private PanelControl m_pnlControl;
        private SimpleButton btnCancel;
        private SimpleButton btnRunReport;
        private LabelControl m_lblInstructions;
        private LabelControl lblInstructionsHdr;

        /// <summary>
        /// Holds the panels in the order their tabs were added, so Run Report applies exactly the
        /// panels that got a tab.
        /// </summary>
        private List<IDbObjectCollection> m_latePanels = new List<IDbObjectCollection>();

        /// <summary>
        /// Constructs the form.
        /// </summary>
        public UserParameterInputForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructs the form.
        /// </summary>
        public UserParameterInputForm(List<LateBoundExpressionProperty> expressions) : this()
        {
            foreach (LateBoundExpressionProperty lateBoundExpr in expressions)
            {
                // The as-cast gives null when the created object does not implement
                // IDbObjectCollection, and that expression then gets no tab and is never applied.
                var panel = Activator.CreateInstance(lateBoundExpr.LateBoundExpression.UIType) as IDbObjectCollection;
                if (panel != null)
                {
                    m_latePanels.Add(panel);
                    string entityTyoeDisplayName;
                    string propertyDisplayNameName;
                    GetNames(lateBoundExpr, out entityTyoeDisplayName, out propertyDisplayNameName);

                    panel.PanelIsValid = false;
                    var typeInfo = ORMTypeInfo.Get(lateBoundExpr.LateBoundExpression.EntityType);
                    // The primary key always comes first, and a second entry is added only when
                    // the default expression is a PropertyExpression, so the array holds one or
                    // two names.
                    List<string> properties = new List<string>
                    {
                        typeInfo.PrimaryKey.PropertyName
                    };
                    var pex = lateBoundExpr.LateBoundExpression.DefaultExpression as PropertyExpression;
                    if (pex != null)
                    {
                        properties.Add(pex.PropertyName);
                    }
                    panel.SetupUI(lateBoundExpr.LateBoundExpression.EntityType, lateBoundExpr.LateBoundExpression, properties.ToArray());

                    // The title joins the two names, so entity name "A" and property "B" give "A
                    // for B" before translation.
                    var page = m_tabControl.TabPages.Add(TS.TranslateFS("{0} for {1}", entityTyoeDisplayName, propertyDisplayNameName));
                    // The page-change handler reads the Tag back to find the prompt text for this
                    // tab.
                    page.Tag = lateBoundExpr;
                    // The cast goes through object because the panel is typed as an interface, and
                    // it throws InvalidCastException if the UI type is not a Control.
                    page.Controls.Add((Control)(object)panel);
                    ((Control)(object)panel).Dock = DockStyle.Fill;
                }
            }

            // Called directly so the first tab's prompt appears when the form opens; the handler
            // ignores both arguments, so null is accepted.
            m_tabControl_SelectedPageChanged(null, null);
        }

        /// <summary>
        /// Uses the DBObject display name when the entity type derives from DBObject, or else the
        /// bare type name. For the property, it uses the IRDisplayNameAttribute name when one
        /// exists, or else the descriptor name.
        /// </summary>
        private static void GetNames(LateBoundExpressionProperty lateBoundExpr, out string entityTyoeDisplayName, out string propertyDisplayNameName)
        {
            if (typeof(DBObject).IsAssignableFrom(lateBoundExpr.LateBoundExpression.EntityType))
            {
                entityTyoeDisplayName = DBObjectTypeInfo.Get(lateBoundExpr.LateBoundExpression.EntityType).DisplayName;
            }
            else
            {
                entityTyoeDisplayName = lateBoundExpr.LateBoundExpression.EntityType.Type.Name;
            }
            var lternateNameAttrib = lateBoundExpr.PropertyDescriptor.GetCustomAttributes(typeof(IRDisplayNameAttribute), false).OfType<IRDisplayNameAttribute>().FirstOrDefault();
            if (lternateNameAttrib != null)
            {
                propertyDisplayNameName = lternateNameAttrib.DisplayName;
            }
            else
            {
                propertyDisplayNameName = lateBoundExpr.PropertyDescriptor.Name;
            }
        }

        private void m_btnRunReport_Click(object sender, EventArgs e)
        {
            foreach (var item in m_latePanels)
            {
                // Each panel is applied before the result is set, so a caller reading values after
                // ShowDialog returns OK sees the applied state.
                item.ApplyPanel();
            }

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void m_tabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // With no tabs, for example from an empty expression list, the instruction label keeps
            // its empty text.
            if (m_tabControl.SelectedTabPage == null) return;
            var selectedTab = m_tabControl.SelectedTabPage.Tag as LateBoundExpressionProperty;
            if (selectedTab == null) return;
            m_lblInstructions.Text = selectedTab.LateBoundExpression.PromptText;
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
        /// Docking follows the reverse of the order in which controls are added. The header docks
        /// first at the top, then the button panel at the bottom, then the instructions below the
        /// header, and the tab control fills what is left.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tabControl = new XtraTabControl();
            this.m_pnlControl = new PanelControl();
            this.btnCancel = new SimpleButton();
            this.btnRunReport = new SimpleButton();
            this.m_lblInstructions = new LabelControl();
            this.lblInstructionsHdr = new LabelControl();
            ((ISupportInitialize)(this.m_tabControl)).BeginInit();
            ((ISupportInitialize)(this.m_pnlControl)).BeginInit();
            this.m_pnlControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            this.m_tabControl.Dock = DockStyle.Fill;
            this.m_tabControl.Location = new Point(0, 50);
            this.m_tabControl.Margin = new Padding(3, 4, 3, 4);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.Size = new Size(672, 357);
            this.m_tabControl.TabIndex = 0;
            this.m_tabControl.SelectedPageChanged += new TabPageChangedEventHandler(this.m_tabControl_SelectedPageChanged);
            // 
            // m_pnlControl
            // 
            this.m_pnlControl.Controls.Add(this.btnCancel);
            this.m_pnlControl.Controls.Add(this.btnRunReport);
            this.m_pnlControl.Dock = DockStyle.Bottom;
            this.m_pnlControl.Location = new Point(0, 407);
            this.m_pnlControl.Margin = new Padding(3, 4, 3, 4);
            this.m_pnlControl.Name = "m_pnlControl";
            this.m_pnlControl.Size = new Size(672, 46);
            this.m_pnlControl.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(572, 7);
            this.btnCancel.Margin = new Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(91, 28);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = TS.Translate("Cancel");
            this.btnCancel.Click += new EventHandler(this.m_btnCancel_Click);
            // 
            // btnRunReport
            // 
            this.btnRunReport.Location = new Point(474, 7);
            this.btnRunReport.Margin = new Padding(3, 4, 3, 4);
            this.btnRunReport.Name = "btnRunReport";
            this.btnRunReport.Size = new Size(91, 28);
            this.btnRunReport.TabIndex = 0;
            this.btnRunReport.Text = TS.Translate("Run Report");
            this.btnRunReport.Click += new EventHandler(this.m_btnRunReport_Click);
            // 
            // m_lblInstructions
            // 
            this.m_lblInstructions.Appearance.Options.UseTextOptions = true;
            this.m_lblInstructions.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.m_lblInstructions.AutoEllipsis = true;
            this.m_lblInstructions.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.m_lblInstructions.Dock = DockStyle.Top;
            this.m_lblInstructions.Location = new Point(0, 25);
            this.m_lblInstructions.Margin = new Padding(3, 4, 3, 4);
            this.m_lblInstructions.MinimumSize = new Size(0, 25);
            this.m_lblInstructions.Name = "m_lblInstructions";
            this.m_lblInstructions.Padding = new Padding(23, 0, 0, 6);
            this.m_lblInstructions.Size = new Size(672, 25);
            this.m_lblInstructions.TabIndex = 2;
            // 
            // lblInstructionsHdr
            // 
            this.lblInstructionsHdr.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructionsHdr.Appearance.Options.UseFont = true;
            this.lblInstructionsHdr.AutoEllipsis = true;
            this.lblInstructionsHdr.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblInstructionsHdr.Dock = DockStyle.Top;
            this.lblInstructionsHdr.Location = new Point(0, 0);
            this.lblInstructionsHdr.Margin = new Padding(3, 4, 3, 4);
            this.lblInstructionsHdr.Name = "lblInstructionsHdr";
            this.lblInstructionsHdr.Padding = new Padding(6, 6, 6, 6);
            this.lblInstructionsHdr.Size = new Size(672, 25);
            this.lblInstructionsHdr.TabIndex = 3;
            this.lblInstructionsHdr.Text = TS.Translate("Instructions");
            // 
            // UserParameterInputForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new Size(672, 453);
            this.Controls.Add(this.m_tabControl);
            this.Controls.Add(this.m_lblInstructions);
            this.Controls.Add(this.m_pnlControl);
            this.Controls.Add(this.lblInstructionsHdr);
            this.IconOptions.ShowIcon = false;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "frmUserParametersInput";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Report User Parameter Input");
            ((ISupportInitialize)(this.m_tabControl)).EndInit();
            ((ISupportInitialize)(this.m_pnlControl)).EndInit();
            this.m_pnlControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
