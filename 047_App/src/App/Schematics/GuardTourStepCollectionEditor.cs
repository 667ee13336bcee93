/*
 * Edits the steps of a guard tour group by wrapping a GuardTourStepsGridView with an Add/Remove
 * toolbar and a side panel holding Move Up/Move Down buttons. Every button only delegates to the
 * grid view, which owns the steps and the selection. DataSource passes straight through to the
 * grid. The grid's FocusedStepChanged event is re-raised as StepsChanged with this control as the
 * sender, so listeners never deal with the inner grid.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    public class GuardTourStepCollectionEditor : UserControl
    {
        private IContainer components;
        private BarManager barManager;
        private Bar barMain;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem btnAdd;
        private BarButtonItem btnRemove;
        private PanelControl panelMoveSteps;
        private BindingSource bindingSource;
        private SimpleButton btnMoveUp;
        private SimpleButton btnMoveDown;
        private GuardTourStepsGridView m_ctlTourStepsView;

        public GuardTourStepCollectionEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Exposes the inner grid so callers can use its members directly.
        /// </summary>
        public GuardTourStepsGridView TourStepsView
        {
            get
            {
                return m_ctlTourStepsView;
            }
        }

        /// <summary>
        /// Hidden serialization keeps the designer from writing this value into generated code.
        /// RefreshProperties.All makes a property grid re-read all properties after it changes.
        /// </summary>
        [IRCategory("Data")]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        public GuardTourStepGroup DataSource
        {
            get { return m_ctlTourStepsView.DataSource; }
            set { m_ctlTourStepsView.DataSource = value; }
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            m_ctlTourStepsView.MoveStepUp();
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            m_ctlTourStepsView.MoveStepDown();
        }

        private void btnAdd_ItemClick(object sender, ItemClickEventArgs e)
        {
            AbstractGuardTourStep step = AddGuardTourStepForm.ShowAddStepDialog();
            // A null result from the dialog adds nothing.
            if (step == null)
                return;

            m_ctlTourStepsView.AddStep(step);
        }

        private void btnRemove_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_ctlTourStepsView.DeleteSelectedStep();
        }

        public event EventHandler<GuardTourStepEventArgs> StepsChanged;
        /// <summary>
        /// Without subscribers the event is null and nothing is raised.
        /// </summary>
        private void OnFocusedStepChanged(object sender, GuardTourStepEventArgs e) { if (StepsChanged != null) StepsChanged(this, e); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// barManager.Form = this makes the toolbar host itself on this control. Controls are
        /// docked in reverse order of adding, so the bar dock controls and the right-hand panel
        /// take their edges first, and the grid, added first, fills the space that remains.
        /// </summary>
        private void InitializeComponent()
        {
            barManager = new BarManager();
            barMain = new Bar();
            btnAdd = new BarButtonItem();
            btnRemove = new BarButtonItem();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            panelMoveSteps = new PanelControl();
            btnMoveDown = new SimpleButton();
            btnMoveUp = new SimpleButton();
            bindingSource = new BindingSource();
            m_ctlTourStepsView = new GuardTourStepsGridView();
            ((ISupportInitialize)barManager).BeginInit();
            ((ISupportInitialize)panelMoveSteps).BeginInit();
            panelMoveSteps.SuspendLayout();
            ((ISupportInitialize)bindingSource).BeginInit();
            SuspendLayout();
            // 
            // barManager
            // 
            barManager.Bars.AddRange(new Bar[] { barMain });
            barManager.DockControls.Add(barDockControlTop);
            barManager.DockControls.Add(barDockControlBottom);
            barManager.DockControls.Add(barDockControlLeft);
            barManager.DockControls.Add(barDockControlRight);
            barManager.Form = this;
            barManager.Items.AddRange(new BarItem[] { btnAdd, btnRemove });
            barManager.MaxItemId = 4;
            // 
            // barMain
            // 
            barMain.BarName = "Main menu";
            barMain.DockCol = 0;
            barMain.DockRow = 0;
            barMain.DockStyle = BarDockStyle.Top;
            barMain.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(btnAdd), new LinkPersistInfo(btnRemove) });
            barMain.OptionsBar.AllowQuickCustomization = false;
            barMain.OptionsBar.DrawDragBorder = false;
            barMain.OptionsBar.UseWholeRow = true;
            barMain.Text = TS.Translate("Main menu");
            // 
            // btnAdd
            // 
            btnAdd.Caption = TS.Translate("Add");
            btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            btnAdd.ImageOptions.SvgImageSize = new Size(16, 16);
            btnAdd.Id = 0;
            btnAdd.Name = "btnAdd";
            btnAdd.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnAdd.ItemClick += new ItemClickEventHandler(btnAdd_ItemClick);
            // 
            // btnRemove
            // 
            btnRemove.Caption = TS.Translate("Remove");
            btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            btnRemove.ImageOptions.SvgImageSize = new Size(16, 16);
            btnRemove.Id = 1;
            btnRemove.Name = "btnRemove";
            btnRemove.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnRemove.ItemClick += new ItemClickEventHandler(btnRemove_ItemClick);
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Size = new Size(561, 31);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 461);
            barDockControlBottom.Size = new Size(561, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 31);
            barDockControlLeft.Size = new Size(0, 430);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(561, 31);
            barDockControlRight.Size = new Size(0, 430);
            // 
            // panelMoveSteps
            // 
            panelMoveSteps.Controls.Add(btnMoveDown);
            panelMoveSteps.Controls.Add(btnMoveUp);
            panelMoveSteps.Dock = DockStyle.Right;
            panelMoveSteps.Location = new Point(509, 31);
            panelMoveSteps.Name = "panelMoveSteps";
            panelMoveSteps.Size = new Size(52, 430);
            panelMoveSteps.TabIndex = 4;
            // 
            // btnMoveDown
            // 
            btnMoveDown.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            btnMoveDown.ImageOptions.SvgImage = ImageResources.Icon_MoveDown;
            btnMoveDown.ImageLocation = ImageLocation.MiddleCenter;
            btnMoveDown.Location = new Point(6, 218);
            btnMoveDown.Name = "btnMoveDown";
            btnMoveDown.Size = new Size(40, 40);
            btnMoveDown.TabIndex = 1;
            btnMoveDown.Text = TS.Translate("simpleButton2");
            btnMoveDown.Click += new EventHandler(btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            btnMoveUp.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            btnMoveUp.ImageOptions.SvgImage = ImageResources.Icon_MoveUp;
            btnMoveUp.ImageLocation = ImageLocation.MiddleCenter;
            btnMoveUp.Location = new Point(6, 172);
            btnMoveUp.Name = "btnMoveUp";
            btnMoveUp.Size = new Size(40, 40);
            btnMoveUp.TabIndex = 0;
            btnMoveUp.Text = TS.Translate("simpleButton1");
            btnMoveUp.Click += new EventHandler(btnMoveUp_Click);
            // 
            // m_ctlTourStepsView
            // 
            m_ctlTourStepsView.Dock = DockStyle.Fill;
            m_ctlTourStepsView.Location = new Point(0, 31);
            m_ctlTourStepsView.Name = "m_ctlTourStepsView";
            m_ctlTourStepsView.Size = new Size(509, 430);
            m_ctlTourStepsView.TabIndex = 9;
            m_ctlTourStepsView.FocusedStepChanged += new EventHandler<GuardTourStepEventArgs>(OnFocusedStepChanged);
            // 
            // ctlEditGuardTourStepCollection
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_ctlTourStepsView);
            Controls.Add(panelMoveSteps);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "ctlEditGuardTourStepCollection";
            Size = new Size(561, 461);
            ((ISupportInitialize)barManager).EndInit();
            ((ISupportInitialize)panelMoveSteps).EndInit();
            panelMoveSteps.ResumeLayout(false);
            ((ISupportInitialize)bindingSource).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
