/*
 * Shows a TimePeriod's overrides in a read-only grid after a synthetic default row, and adds,
 * removes or edits them through TimePeriodOverrideEditor dialogs. Add and remove change both the
 * source's Overrides and the grid's list so they stay in step; focus changes raise
 * SelectedOverrideChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
	public partial class TimePeriodOverrideControl : XtraUserControl
	{
		private TimePeriod _source;
		/// <summary>
		/// Grid-bound copy of the rows: the default row followed by the source's overrides. It is
		/// replaced each time DataSource is set.
		/// </summary>
		private System.Collections.Generic.List<TimePeriodOverride> _itemList;


		public TimePeriodOverrideControl()
		{
			InitializeComponent();
		}

		public TimePeriod DataSource
		{
			get
			{
				return _source;
			}

			set
			{
				_source = value;
				UpdateDisplay();
			}
		}

		private void barButtonItemAdd_ItemClick(object sender, ItemClickEventArgs e)
		{
			DateTime now = DateTime.Today;
			DateTime firstOfDay = new DateTime(now.Year, now.Month, now.Day,0,0,0);
			// Defaults span today, 00:00:00 to 23:59:59.
			DateTime lastOfDay = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59);
			var item = new TimePeriodOverride();
			//Set the default
			item.StartDateTime = firstOfDay;
			item.EndDateTime = lastOfDay;
			using (var form = new TimePeriodOverrideEditor(item))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					// Assumes DataSource was set, since _source and _itemList are null before
					// that.
					_source.Overrides.Add(form.DataSource);
					_itemList.Add(form.DataSource);
					m_grid.RefreshDataSource();
				}
			}
		}

		private void barButtonItemRemove_ItemClick(object sender, ItemClickEventArgs e)
		{
			var item = SelectedOverride;
			// Clicks with no focused row do nothing, and rows with a StartDateTime of
			// DateTime.MinValue are left in place.
			if (item == null || item.StartDateTime.Equals(DateTime.MinValue))
				return;

			_itemList.Remove(item);
			_source.Overrides.Remove(item);
			m_grid.RefreshDataSource();
		}

		void UpdateDisplay()
		{
			if (_source == null)
				return;

			_itemList = new System.Collections.Generic.List<TimePeriodOverride>();
			//Add our base 
			_itemList.Add(new TimePeriodOverride() { Description = TS.Translate("Default Behaviour"),Periods = _source.Periods,ID = Guid.Empty});
			_itemList.AddRange(_source.Overrides);

			m_grid.DataSource = _itemList;
		}

		private void m_gridView_FocusedRowObjectChanged(object sender, FocusedRowObjectChangedEventArgs e)
		{
			SelectedOverrideChanged?.Invoke(this, new EventArgs());

		}

		public event EventHandler SelectedOverrideChanged;

		public TimePeriodOverride SelectedOverride
		{
			get
			{
				var item = m_gridView.GetRow(m_gridView.FocusedRowHandle) as TimePeriodOverride;
				return item;
			}
		}

		private void m_gridView_DoubleClick(object sender, EventArgs e)
		{
			TimePeriodOverride item = SelectedOverride;
			if (item == null)
				return;

			using (var frm = new TimePeriodOverrideEditor(item))
			{
				// The editor works on the row object itself, and the dialog result is ignored.
				frm.ShowDialog();
			}
		}

		private void m_gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			try
			{
				var dispVal = Convert.ToDateTime(e.CellValue);
				// MinValue dates draw as empty text.
				if (dispVal == DateTime.MinValue)
				{
					e.DisplayText = "";
				}
			} 
			catch
			{
				//Must catch situations where we have no data source
				if (e.RowHandle == 0)
				{
					e.DisplayText = "";
				}
			}
		}
	}
}
