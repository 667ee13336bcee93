/*
 * A Windows Forms user control that places expected visits, current visitors and visit history
 * panels under a heading, with one shared visitor management configuration. The constructor stores
 * the configuration, builds the controls, hands the configuration to each of the three panels,
 * sets the heading from the configuration name and records the default layout. LayoutXml saves or
 * restores the layout control's arrangement as text and sets the heading again after a restore.
 */
namespace App.Schematics;

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using DevExpress.XtraBars.Docking;

public class VisitorManagementView : XtraUserControl
{
   VisitorManagementConfiguration configuration;
   IContainer components;
   DevExpress.XtraDataLayout.DataLayoutControl layoutControl;
   LayoutControlGroup rootGroup;
   VisitHistoryControl visitHistoryControl;
   LayoutControlItem layoutItemVisitHistory;
   SimpleLabelItem lblConfigurationName;
   DockManager dockManager;
   SimpleButton btnEndVisit;
   CurrentVisitorsControl currentVisitorsControl;
   ExpectedVisitsControl expectedVisitsControl;
   LayoutControlItem layoutItemExpectedVisits;
   LayoutControlItem layoutItemEndVisit;
   LayoutControlItem layoutItemCurrentVisitors;
   System.Windows.Forms.BindingSource bindingSource;
   SplitterItem splitterItem1;
   SplitterItem splitterItem2;

   public VisitorManagementView( VisitorManagementConfiguration visitorConfiguration )
   {
      Configuration = visitorConfiguration;

      // The three SetConfiguration calls must come after this, because the panels are created
      // here.
      InitializeComponent();
      currentVisitorsControl.SetConfiguration(
         Configuration );

      expectedVisitsControl.SetConfiguration(
         Configuration );

      visitHistoryControl.SetConfiguration(
         Configuration );

      if ( !string.IsNullOrWhiteSpace(
         visitorConfiguration?.Name ) )
         lblConfigurationName.Text = TS.Translate( "Visitor Management - " + Configuration.Name );
      else
         lblConfigurationName.Text = TS.Translate( "Visitor Management" );

      // Stores the arrangement built in InitializeComponent as the layout control's default.
      layoutControl.SetDefaultLayout();
   }

   public VisitorManagementConfiguration Configuration
   {
      get => configuration;
      set
      {
         // Because && binds tighter than ||, this returns when the same non-null instance is
         // already held, or at design time; a null value is otherwise accepted.
         if ( configuration != null &&
              configuration == value ||
              base.DesignMode )
            return;

         configuration = value;
      }
   }

   public string LayoutXml
   {
      get
      {
         using ( var inputStream = new MemoryStream() )
         {
            layoutControl.SaveLayoutToStream( inputStream );
            // Saving leaves the stream at its end, so it is rewound before reading.
            inputStream.Seek( 0, SeekOrigin.Begin );

            return new StreamReader( inputStream ).ReadToEnd();
         }
      }
      set
      {
         // The text is encoded as UTF-8; a null value throws here.
         using ( var inputStream = new MemoryStream( Encoding.UTF8.GetBytes( value ) ) )
         {
            layoutControl.RestoreLayoutFromStream( inputStream );
            if ( !string.IsNullOrWhiteSpace(
               Configuration?.Name ) )
               lblConfigurationName.Text = TS.Translate( "Visitor Management" + " - " + Configuration?.Name );
            else
               lblConfigurationName.Text = TS.Translate( "Visitor Management" );
         }
      }
   }

   void btnEndVisit_Click( object sender, EventArgs e )
   {
      VisitorManagerOperations.ShowConfigurationEditor( Configuration );
   }

   protected override void Dispose( bool disposing )
   {
      // The container owns dockManager and bindingSource, so disposing it disposes them.
      if ( disposing && components != null )
         components.Dispose();

      base.Dispose( disposing );
   }

   /// <summary>
   /// Every layout object is put in init mode and layout is suspended while properties are set,
   /// then all are ended and resumed together at the end.
   /// </summary>
   void InitializeComponent()
   {
      components = new Container();
      layoutControl = new DevExpress.XtraDataLayout.DataLayoutControl();
      btnEndVisit = new SimpleButton();
      visitHistoryControl = new VisitHistoryControl();
      currentVisitorsControl = new CurrentVisitorsControl();
      expectedVisitsControl = new ExpectedVisitsControl();
      rootGroup = new LayoutControlGroup();
      layoutItemExpectedVisits = new LayoutControlItem();
      lblConfigurationName = new SimpleLabelItem();
      layoutItemEndVisit = new LayoutControlItem();
      layoutItemCurrentVisitors = new LayoutControlItem();
      layoutItemVisitHistory = new LayoutControlItem();
      splitterItem1 = new SplitterItem();
      splitterItem2 = new SplitterItem();
      dockManager = new DockManager( components );
      bindingSource = new System.Windows.Forms.BindingSource( components );
      ( (ISupportInitialize)layoutControl ).BeginInit();
      layoutControl.SuspendLayout();
      ( (ISupportInitialize)rootGroup ).BeginInit();
      ( (ISupportInitialize)layoutItemExpectedVisits ).BeginInit();
      ( (ISupportInitialize)lblConfigurationName ).BeginInit();
      ( (ISupportInitialize)layoutItemEndVisit ).BeginInit();
      ( (ISupportInitialize)layoutItemCurrentVisitors ).BeginInit();
      ( (ISupportInitialize)layoutItemVisitHistory ).BeginInit();
      ( (ISupportInitialize)splitterItem1 ).BeginInit();
      ( (ISupportInitialize)splitterItem2 ).BeginInit();
      ( (ISupportInitialize)dockManager ).BeginInit();
      ( (ISupportInitialize)bindingSource ).BeginInit();
      SuspendLayout();

      layoutControl.Controls.Add( btnEndVisit );
      layoutControl.Controls.Add( visitHistoryControl );
      layoutControl.Controls.Add( currentVisitorsControl );
      layoutControl.Controls.Add( expectedVisitsControl );
      layoutControl.Dock = DockStyle.Fill;
      layoutControl.LayoutVersion = "1.1";
      layoutControl.Location = new Point( 0, 0 );
      layoutControl.Margin = new Padding( 4 );
      layoutControl.Name = "m_layout";
      layoutControl.OptionsCustomizationForm.ShowLoadButton = false;
      layoutControl.OptionsCustomizationForm.ShowSaveButton = false;
      layoutControl.Root = rootGroup;
      layoutControl.Size = new Size( 1158, 693 );
      layoutControl.TabIndex = 0;
      layoutControl.Text = TS.Translate("layoutControl1");

      btnEndVisit.Appearance.Font = new Font( "Tahoma", 24F, FontStyle.Bold, GraphicsUnit.Point, (byte)0 );
      btnEndVisit.Appearance.Options.UseFont = true;
      btnEndVisit.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
      btnEndVisit.ImageOptions.ImageToTextIndent = 10;
      btnEndVisit.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
      btnEndVisit.ImageOptions.SvgImage = ImageResources.Icon_Card_Return;
      btnEndVisit.ImageOptions.SvgImageSize = new Size( 40, 40 );
      btnEndVisit.Location = new Point( 517, 617 );
      btnEndVisit.Margin = new Padding( 4 );
      btnEndVisit.Name = "btnEndVisit";
      btnEndVisit.Size = new Size( 629, 64 );
      btnEndVisit.StyleController = layoutControl;
      btnEndVisit.TabIndex = 7;
      btnEndVisit.Text = TS.Translate("Card Return");
      btnEndVisit.Click += btnEndVisit_Click;

      visitHistoryControl.Location = new Point( 12, 410 );
      visitHistoryControl.Margin = new Padding( 6 );
      visitHistoryControl.Name = "ctlVisitHistory1";
      visitHistoryControl.Size = new Size( 486, 271 );
      visitHistoryControl.TabIndex = 6;
      visitHistoryControl.DurationValue = 0;

      currentVisitorsControl.Location = new Point( 517, 97 );
      currentVisitorsControl.Margin = new Padding( 6 );
      currentVisitorsControl.Name = "ctlCurrentVisitors1";
      currentVisitorsControl.Size = new Size( 629, 516 );
      currentVisitorsControl.TabIndex = 5;

      expectedVisitsControl.Location = new Point( 12, 97 );
      expectedVisitsControl.Margin = new Padding( 6 );
      expectedVisitsControl.Name = "ctlExpectedVisits1";
      expectedVisitsControl.Size = new Size( 486, 256 );
      expectedVisitsControl.TabIndex = 4;

      rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
      rootGroup.GroupBordersVisible = false;
      rootGroup.Items.AddRange( new BaseLayoutItem[] { layoutItemExpectedVisits, lblConfigurationName, layoutItemEndVisit, layoutItemCurrentVisitors, layoutItemVisitHistory, splitterItem1, splitterItem2 } );
      rootGroup.Name = "Root";
      rootGroup.Size = new Size( 1158, 693 );
      rootGroup.TextVisible = false;

      layoutItemExpectedVisits.AppearanceItemCaption.Font = new Font( "Tahoma", 14.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0 );
      layoutItemExpectedVisits.AppearanceItemCaption.Options.UseFont = true;
      layoutItemExpectedVisits.Control = expectedVisitsControl;
      layoutItemExpectedVisits.Location = new Point( 0, 47 );
      layoutItemExpectedVisits.Name = "layoutItemExpectedVisits";
      layoutItemExpectedVisits.Size = new Size( 490, 298 );
      layoutItemExpectedVisits.Text = TS.Translate("Expected Visits");
      layoutItemExpectedVisits.TextLocation = DevExpress.Utils.Locations.Top;
      layoutItemExpectedVisits.TextSize = new Size( 365, 35 );

      lblConfigurationName.AllowHotTrack = false;
      lblConfigurationName.AppearanceItemCaption.Font = new Font( "Tahoma", 18F, FontStyle.Bold, GraphicsUnit.Point, (byte)0 );
      lblConfigurationName.AppearanceItemCaption.Options.UseFont = true;
      lblConfigurationName.Location = new Point( 0, 0 );
      lblConfigurationName.Name = "lblConfigurationName";
      lblConfigurationName.Size = new Size( 1138, 47 );
      lblConfigurationName.Text = TS.Translate("Visitor Management");
      lblConfigurationName.TextSize = new Size( 365, 43 );

      layoutItemEndVisit.Control = btnEndVisit;
      layoutItemEndVisit.Location = new Point( 505, 605 );
      layoutItemEndVisit.Name = "layoutItemEndVisit";
      layoutItemEndVisit.Size = new Size( 633, 68 );
      layoutItemEndVisit.TextSize = new Size( 0, 0 );
      layoutItemEndVisit.TextVisible = false;

      layoutItemCurrentVisitors.AppearanceItemCaption.Font = new Font( "Tahoma", 14.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0 );
      layoutItemCurrentVisitors.AppearanceItemCaption.Options.UseFont = true;
      layoutItemCurrentVisitors.Control = currentVisitorsControl;
      layoutItemCurrentVisitors.CustomizationFormText = TS.Translate("Current Visitors");
      layoutItemCurrentVisitors.Location = new Point( 505, 47 );
      layoutItemCurrentVisitors.Name = "layoutItemCurrentVisitors";
      layoutItemCurrentVisitors.Size = new Size( 633, 558 );
      layoutItemCurrentVisitors.Text = TS.Translate("Current Visitors");
      layoutItemCurrentVisitors.TextLocation = DevExpress.Utils.Locations.Top;
      layoutItemCurrentVisitors.TextSize = new Size( 365, 35 );

      layoutItemVisitHistory.AppearanceItemCaption.Font = new Font( "Tahoma", 14.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0 );
      layoutItemVisitHistory.AppearanceItemCaption.Options.UseFont = true;
      layoutItemVisitHistory.Control = visitHistoryControl;
      layoutItemVisitHistory.Location = new Point( 0, 360 );
      layoutItemVisitHistory.Name = "layoutItemVisitHistory";
      layoutItemVisitHistory.Size = new Size( 490, 313 );
      layoutItemVisitHistory.Text = TS.Translate("Visit History");
      layoutItemVisitHistory.TextLocation = DevExpress.Utils.Locations.Top;
      layoutItemVisitHistory.TextSize = new Size( 365, 35 );

      splitterItem1.AllowHotTrack = true;
      splitterItem1.Location = new Point( 490, 47 );
      splitterItem1.Name = "splitterItem1";
      splitterItem1.Size = new Size( 15, 626 );

      splitterItem2.AllowHotTrack = true;
      splitterItem2.Location = new Point( 0, 345 );
      splitterItem2.Name = "splitterItem2";
      splitterItem2.Size = new Size( 490, 15 );

      dockManager.Form = this;
      dockManager.TopZIndexControls.AddRange( new string[] { "DevExpress.XtraBars.BarDockControl", "DevExpress.XtraBars.StandaloneBarDockControl", "System.Windows.Forms.MenuStrip", "System.Windows.Forms.StatusStrip", "System.Windows.Forms.StatusBar", "DevExpress.XtraBars.Ribbon.RibbonStatusBar", "DevExpress.XtraBars.Ribbon.RibbonControl", "DevExpress.XtraBars.Navigation.OfficeNavigationBar", "DevExpress.XtraBars.Navigation.TileNavPane", "DevExpress.XtraBars.TabFormControl", "DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl", "DevExpress.XtraBars.ToolbarForm.ToolbarFormControl" } );

      AutoScaleDimensions = new SizeF( 9F, 19F );
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add( layoutControl );
      Margin = new Padding( 4 );
      Name = "ctlVisitorManagementOverview";
      Size = new Size( 1158, 693 );
      ( (ISupportInitialize)layoutControl ).EndInit();
      layoutControl.ResumeLayout( false );
      ( (ISupportInitialize)rootGroup ).EndInit();
      ( (ISupportInitialize)layoutItemExpectedVisits ).EndInit();
      ( (ISupportInitialize)lblConfigurationName ).EndInit();
      ( (ISupportInitialize)layoutItemEndVisit ).EndInit();
      ( (ISupportInitialize)layoutItemCurrentVisitors ).EndInit();
      ( (ISupportInitialize)layoutItemVisitHistory ).EndInit();
      ( (ISupportInitialize)splitterItem1 ).EndInit();
      ( (ISupportInitialize)splitterItem2 ).EndInit();
      ( (ISupportInitialize)dockManager ).EndInit();
      ( (ISupportInitialize)bindingSource ).EndInit();
      ResumeLayout( false );
   }
}
