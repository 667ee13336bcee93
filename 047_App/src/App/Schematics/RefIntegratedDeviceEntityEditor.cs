/*
 * Edits a list of RefCCTVCameraEntity associations that are bound through m_entityBindingSource to
 * the grid. The two Associate buttons open FindEntityForm to pick entities or integrated devices.
 * Picks that are already in the list are skipped, and each new pick is appended as a Manual
 * association owned by Device. Remove deletes grid rows, while Move Up and Move Down reorder the
 * items in the binding source itself. Editing a cell while several rows are selected copies the
 * new value to every selected row.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
	/// <summary>
	/// Data User Control for editing the entity and camera associations of an integrated device
	/// </summary>
	public partial class RefIntegratedDeviceEntityEditor : DevExpress.XtraEditors.XtraUserControl
	{
		private IntegratedDeviceEndpoint _integratedDevice;

		public RefIntegratedDeviceEntityEditor()
		{

			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the data source.
		/// </summary>
		/// <value>The data source.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[IXLAVO.Util.Translation.IRCategory("Data")]
		[Bindable(true)]
		[RefreshProperties(RefreshProperties.All)]
		public object DataSource
		{
			get { return m_entityBindingSource.DataSource; }
			set { m_entityBindingSource.DataSource = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IntegratedDeviceEndpoint Device
		{
			get { return _integratedDevice; }
			set
			{
				_integratedDevice = value;
				// The Associate Camera button is hidden only when the device is a CCTVCamera that
				// supports video streaming. Any other device, including null, shows it.
				btnAssociateDevice.Visibility = 
					value is CCTVCamera && value.VideoStreamingSupported ? 
					BarItemVisibility.Never : 
					BarItemVisibility.Always;
			}
		}

		/// <summary>
		/// Set while CellValueChanged is copying a value to the other selected rows. Each
		/// SetRowCellValue raises CellValueChanged again, and this flag stops that nested call from
		/// fanning out a second time.
		/// </summary>
		private bool _ignoreDataChange;

		private void btnAdd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// showMessage becomes true once anything is added. The already-associated message
			// appears only when nothing was added and at least one pick was a duplicate. Picking
			// three existing entities gives the plural message, and picking one existing entity
			// gives the message with its name.
			bool showMessage = false;
			int nCountNotAdded = 0;
			string strEntityName = null;

			object[] tmpEntities;
			// Show Browser for Associations
			if (
				FindEntityForm.SelectObjects(
					TypeDescriptor.GetProperties(typeof(RefCCTVCameraEntity))["Entity"],
					out tmpEntities,
					_integratedDevice,
					null,
					FindEntityForm.CategoryLoadMode.Combined))
			{

				foreach (Entity entity in tmpEntities.OfType<Entity>())
				{
					// Check For Existing Entity first
					if (m_entityBindingSource.OfType<RefCCTVCameraEntity>().Any(x => x.Entity?.ID == entity.ID))
					{
						++nCountNotAdded;
						strEntityName = entity.Name;
						continue;
					}

					// Add Target if Not Exists
					m_entityBindingSource.Add(new RefCCTVCameraEntity(_integratedDevice, entity)
					{ AssociationSource = RefCCTVCameraEntity.AssociationSourceType.Manual });

					showMessage = true;
				}


				if (!showMessage && strEntityName != null)
				{
					string strMessage = nCountNotAdded == 1 ?
								TS.TranslateFS("{0} is already associated with this device.", strEntityName) :
								TS.Translate("The selected entities are already associated with this device.");

					DevExpress.XtraEditors.XtraMessageBox.Show(this, strMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		private void btnAssociateDevice_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			bool showMessage = false;
			int nCountNotAdded = 0;
			string strEntityName = null;

			object[] tmpEntities;
			// Show Browser for Associations
			if (
				FindEntityForm.SelectObjects(
					TypeDescriptor.GetProperties(typeof(RefCCTVCameraEntity))["ReferencedIntegratedDevice"],
					out tmpEntities,
					_integratedDevice,
					null,
					FindEntityForm.CategoryLoadMode.Combined))
			{

				foreach (IntegratedDeviceEndpoint device in tmpEntities.OfType<IntegratedDeviceEndpoint>())
				{
					// Check For Existing Entity first
					if (m_entityBindingSource.OfType<RefCCTVCameraEntity>().Any(
						x =>
							x.IntegratedDevice?.ID == _integratedDevice.ID &&
							x.ReferencedIntegratedDevice?.ID == device.ID))
					{
						++nCountNotAdded;
						strEntityName = device.Name;
						continue;
					}

					// Add Target if Not Exists
					m_entityBindingSource.Add(new RefCCTVCameraEntity(_integratedDevice, device)
					{ AssociationSource = RefCCTVCameraEntity.AssociationSourceType.Manual });

					showMessage = true;
				}


				if (!showMessage && strEntityName != null)
				{
					string strMessage = nCountNotAdded == 1 ?
								TS.TranslateFS("{0} is already associated with this device.", strEntityName) :
								TS.Translate("The selected entities are already associated with this device.");

					DevExpress.XtraEditors.XtraMessageBox.Show(this, strMessage, null, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		private void repositoryItemHyperLinkEdit1_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
		{
			// The trashcan link deletes the focused row. Marking the event handled stops the
			// editor from processing the link any further.
			m_gridView.DeleteRow(m_gridView.FocusedRowHandle);
			e.Handled = true;
		}

		private void btnRemove_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			m_gridView.DeleteSelectedRows();
			m_gridView.CloseEditor();
		}


		private void m_gridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			if (_ignoreDataChange) return;

			// The selected rows include the row that was just edited. With fewer than two selected
			// rows there is nothing to copy.
			int[] nRows = m_gridView.GetSelectedRows();

			if (nRows.Length < 2) return;

			_ignoreDataChange = true;
			foreach (int nRowIndex in nRows)
			{
				m_gridView.SetRowCellValue(nRowIndex, e.Column, e.Value);
			}
			_ignoreDataChange = false;

		}

		private void m_gridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			// Opening the editor after each selection change lets the focused cell be typed into
			// at once.
			if (!m_gridView.IsEditing)
				m_gridView.ShowEditor();
		}

		// Moves a row up
		private void btnMoveUp_ItemClick(object sender, EventArgs e)
		{
			// This takes the data source index rather than the row handle, because MoveRow works
			// on binding source positions. When the grid is sorted or filtered, the visible order
			// can differ from the data source order.
			int sourceRow = this.m_gridView.GetFocusedDataSourceRowIndex();

			if (sourceRow > 0)
				MoveRow(sourceRow, sourceRow - 1);
		}

		// Moves a row down
		private void btnMoveDown_ItemClick(object sender, EventArgs e)
		{
			int sourceRow = this.m_gridView.GetFocusedDataSourceRowIndex();

			// With four items, index 3 is the last one, and 3 < 3 fails, so nothing moves. With no
			// focused row the index is negative, and the guard in MoveRow turns MoveRow(-1, 0)
			// into a no-op.
			if (sourceRow < this.m_entityBindingSource.Count - 1)
				MoveRow(sourceRow, sourceRow + 1);
		}

		// Move a row
		private void MoveRow(int scourceRow, int destRow)
		{
			if ((scourceRow < 0) || (destRow < 0))
				return;

			// The item is removed before it is inserted. Because the destination is always next to
			// the source, the destination index still points to the right slot after the removal.
			// Setting Position afterwards makes the selection follow the moved item.
			object sourceItem = this.m_entityBindingSource[scourceRow];
			this.m_entityBindingSource.RemoveAt(scourceRow);
			this.m_entityBindingSource.Insert(destRow, sourceItem);
			this.m_entityBindingSource.Position = destRow;
		}
	}
}
