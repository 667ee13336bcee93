/*
 * A DevExpress form lists card assignment history rows for the credentials among a set of database
 * objects. ShowCardAssignmentHistory builds the form, limits the list query to those card IDs,
 * sorts rows newest first, and shows the form non-modally. The toolbar's print/export button hands
 * the grid and ReportTitle to ActionHelpers.ResetGridView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

using IXLAVO.Util;
using DevExpress.XtraGrid.Columns;

namespace App.Schematics
{
	public class CardAssignmentHistoryForm : XtraForm
	{
		private IContainer components;
		private BarManager barManager;
		private Bar barTools;
		private RepositoryItemComboBox m_editReviewPeriod;
		private RepositoryItemDateEdit m_editFromDate;
		private RepositoryItemDateEdit m_editToDate;
		private RepositoryItemSpinEdit m_editRecentValue;
		private RepositoryItemComboBox m_editRecentUnits;
		private BarButtonItem btnPrintExport;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private CardHistoryList m_list;

		/// <summary>
		/// Falls back to "Report" unless ShowCardAssignmentHistory replaces it; the print/export
		/// handler uses this value.
		/// </summary>
		string ReportTitle = TS.Translate( "Report" );
		public CardAssignmentHistoryForm()
		{
			InitializeComponent();
		}

		public static void ShowCardAssignmentHistory( IEnumerable<IXLAVO.ORM.DBObject> tables )
		{
			CardAssignmentHistoryForm c = new CardAssignmentHistoryForm();
			c.ReportTitle = TS.Translate( "Card Assignment History" );
			c.Text = c.ReportTitle;

			// Objects that are not CredentialBase are skipped, and Distinct counts a repeated card
			// once. The query is lazy, so it runs again when counted below.
			IEnumerable<Guid> cardIDs = tables.OfType<CredentialBase>().Select( a => a.ID ).Distinct();
			c.m_list.SetFilters( new App.Grid.ListQuery( typeof( CardAssignmentHistory ), Filter.AnyOf( "CardID", cardIDs ) ) );

			c.m_list.gridView1.SortInfo.AddRange( new GridColumnSortInfo[] { 
		new GridColumnSortInfo(c.m_list.gridView1.Columns["LocalTime"], DevExpress.Data.ColumnSortOrder.Descending)
		} );

			// Two entries for the same card give a count of 1, which hides CardNumber; two
			// different cards show it.
			c.m_list.gridView1.Columns["CardNumber"].Visible = cardIDs.Count() > 1;
			// Show returns at once with the main form as owner.
			c.Show( ClientMetadataHolder.Instance.MainForm );
		}

		public CardHistoryList HistoryList
		{
			get { return m_list; }
		}

		private void btnPrintExport_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
		{
			ActionHelpers.ResetGridView( m_list.gridView1.GridControl, LookAndFeel.ActiveLookAndFeel, ReportTitle );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new Container();
			barManager = new BarManager( components );
			barTools = new Bar();
			btnPrintExport = new BarButtonItem();
			barDockControlTop = new BarDockControl();
			barDockControlBottom = new BarDockControl();
			barDockControlLeft = new BarDockControl();
			barDockControlRight = new BarDockControl();
			m_editReviewPeriod = new RepositoryItemComboBox();
			m_editFromDate = new RepositoryItemDateEdit();
			m_editToDate = new RepositoryItemDateEdit();
			m_editRecentValue = new RepositoryItemSpinEdit();
			m_editRecentUnits = new RepositoryItemComboBox();
			m_list = new CardHistoryList();
			( (ISupportInitialize)barManager ).BeginInit();
			( (ISupportInitialize)m_editReviewPeriod ).BeginInit();
			( (ISupportInitialize)m_editFromDate ).BeginInit();
			( (ISupportInitialize)m_editFromDate.VistaTimeProperties ).BeginInit();
			( (ISupportInitialize)m_editToDate ).BeginInit();
			( (ISupportInitialize)m_editToDate.VistaTimeProperties ).BeginInit();
			( (ISupportInitialize)m_editRecentValue ).BeginInit();
			( (ISupportInitialize)m_editRecentUnits ).BeginInit();
			SuspendLayout();
			// 
			// barManager
			// 
			barManager.Bars.AddRange( new Bar[] { barTools } );
			barManager.DockControls.Add( barDockControlTop );
			barManager.DockControls.Add( barDockControlBottom );
			barManager.DockControls.Add( barDockControlLeft );
			barManager.DockControls.Add( barDockControlRight );
			barManager.Form = this;
			barManager.Items.AddRange( new BarItem[] { btnPrintExport } );
			barManager.MaxItemId = 8;
			barManager.RepositoryItems.AddRange( new RepositoryItem[] { m_editReviewPeriod, m_editFromDate, m_editToDate, m_editRecentValue, m_editRecentUnits } );
			// 
			// barTools
			// 
			barTools.BarName = "Custom 3";
			barTools.DockCol = 0;
			barTools.DockRow = 0;
			barTools.DockStyle = BarDockStyle.Top;
			barTools.LinksPersistInfo.AddRange( new LinkPersistInfo[] { new LinkPersistInfo( BarLinkUserDefines.PaintStyle, btnPrintExport, "", true, true, true, 0, null, BarItemPaintStyle.CaptionGlyph ) } );
			barTools.OptionsBar.AllowQuickCustomization = false;
			barTools.OptionsBar.DisableCustomization = true;
			barTools.OptionsBar.DrawDragBorder = false;
			barTools.OptionsBar.UseWholeRow = true;
			barTools.Text = TS.Translate( "Custom 3" );
			// 
			// btnPrintExport
			// 
			btnPrintExport.Alignment = BarItemLinkAlignment.Right;
			btnPrintExport.Caption = TS.Translate( "Print / Export" );
			btnPrintExport.Glyph = ImageResources.DBEdit_Print_16x16;
			btnPrintExport.Id = 7;
			btnPrintExport.Name = "btnPrintExport";
			btnPrintExport.ItemClick += new ItemClickEventHandler( btnPrintExport_ItemClick );
			// 
			// barDockControlTop
			// 
			barDockControlTop.CausesValidation = false;
			barDockControlTop.Dock = DockStyle.Top;
			barDockControlTop.Location = new System.Drawing.Point( 0, 0 );
			barDockControlTop.Size = new System.Drawing.Size( 562, 31 );
			// 
			// barDockControlBottom
			// 
			barDockControlBottom.CausesValidation = false;
			barDockControlBottom.Dock = DockStyle.Bottom;
			barDockControlBottom.Location = new System.Drawing.Point( 0, 257 );
			barDockControlBottom.Size = new System.Drawing.Size( 562, 0 );
			// 
			// barDockControlLeft
			// 
			barDockControlLeft.CausesValidation = false;
			barDockControlLeft.Dock = DockStyle.Left;
			barDockControlLeft.Location = new System.Drawing.Point( 0, 31 );
			barDockControlLeft.Size = new System.Drawing.Size( 0, 226 );
			// 
			// barDockControlRight
			// 
			barDockControlRight.CausesValidation = false;
			barDockControlRight.Dock = DockStyle.Right;
			barDockControlRight.Location = new System.Drawing.Point( 562, 31 );
			barDockControlRight.Size = new System.Drawing.Size( 0, 226 );
			// 
			// m_editReviewPeriod
			// 
			m_editReviewPeriod.AutoHeight = false;
			m_editReviewPeriod.Buttons.AddRange( new EditorButton[] { new EditorButton( ButtonPredefines.Combo ) } );
			m_editReviewPeriod.Items.AddRange( new object[] { "Recent History", "Date Range" } );
			m_editReviewPeriod.Name = "m_editReviewPeriod";
			// 
			// m_editFromDate
			// 
			m_editFromDate.AutoHeight = false;
			m_editFromDate.Buttons.AddRange( new EditorButton[] { new EditorButton( ButtonPredefines.Combo ) } );
			m_editFromDate.DisplayFormat.FormatString = "g";
			m_editFromDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			m_editFromDate.EditFormat.FormatString = "g";
			m_editFromDate.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			m_editFromDate.Name = "m_editFromDate";
			m_editFromDate.VistaTimeProperties.Buttons.AddRange( new EditorButton[] { new EditorButton() } );
			// 
			// m_editToDate
			// 
			m_editToDate.AutoHeight = false;
			m_editToDate.Buttons.AddRange( new EditorButton[] { new EditorButton( ButtonPredefines.Combo ) } );
			m_editToDate.DisplayFormat.FormatString = "g";
			m_editToDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			m_editToDate.EditFormat.FormatString = "g";
			m_editToDate.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			m_editToDate.Name = "m_editToDate";
			m_editToDate.VistaTimeProperties.Buttons.AddRange( new EditorButton[] { new EditorButton() } );
			// 
			// m_editRecentValue
			// 
			m_editRecentValue.AutoHeight = false;
			m_editRecentValue.Buttons.AddRange( new EditorButton[] { new EditorButton() } );
			m_editRecentValue.Mask.EditMask = "N00";
			m_editRecentValue.Name = "m_editRecentValue";
			// 
			// m_editRecentUnits
			// 
			m_editRecentUnits.AutoHeight = false;
			m_editRecentUnits.Buttons.AddRange( new EditorButton[] { new EditorButton( ButtonPredefines.Combo ) } );
			m_editRecentUnits.Items.AddRange( new object[] { "Minutes", "Hours", "Days", "Weeks" } );
			m_editRecentUnits.Name = "m_editRecentUnits";
			// 
			// m_list
			// 
			m_list.RefreshTypes = EntityRefreshTypes.None;
			m_list.Dock = DockStyle.Fill;
			m_list.ListEmptyText = null;
			m_list.Location = new System.Drawing.Point( 0, 31 );
			m_list.Name = "m_list";
			m_list.Size = new System.Drawing.Size( 562, 226 );
			m_list.TabIndex = 5;
			// 
			// CardAssignmentHistoryForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size( 562, 257 );
			Controls.Add( m_list );
			Controls.Add( barDockControlLeft );
			Controls.Add( barDockControlRight );
			Controls.Add( barDockControlBottom );
			Controls.Add( barDockControlTop );
			Name = "frmFilteredListReport";
			StartPosition = FormStartPosition.CenterParent;
			Text = TS.Translate( "frmFilteredListReport" );
			( (ISupportInitialize)barManager ).EndInit();
			( (ISupportInitialize)m_editReviewPeriod ).EndInit();
			( (ISupportInitialize)m_editFromDate.VistaTimeProperties ).EndInit();
			( (ISupportInitialize)m_editFromDate ).EndInit();
			( (ISupportInitialize)m_editToDate.VistaTimeProperties ).EndInit();
			( (ISupportInitialize)m_editToDate ).EndInit();
			( (ISupportInitialize)m_editRecentValue ).EndInit();
			( (ISupportInitialize)m_editRecentUnits ).EndInit();
			ResumeLayout( false );
		}
	}

}
