/*
 * Edits an IntruderEventAlertSource. The designer binds the filter and grouping controls through
 * m_bindingSource, while review categories are copied between the record and the category editor
 * by hand. Assigning DataSource rebinds both.
 */
using System;
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;

namespace App.Schematics;

public partial class IntruderAlertSourceEditor : AlertSourceView
{
	private IntruderEventAlertSource m_AlertSource;

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public override object DataSource
	{
		get
		{
			return m_AlertSource;
		}
		set
		{
			m_AlertSource = value as IntruderEventAlertSource;
			// Every bound control reads the new record here. A value that is not an
			// IntruderEventAlertSource becomes null, and RefreshDataSource then shows a blank record.
			RefreshDataSource();
		}
	}

	public IntruderAlertSourceEditor()
	{
		InitializeComponent();
		// Limits the category picker to intruder event review transitions.
		ctlEditIntruderAlertSource.EditorSettings.Criteria = Filter.Equal("Type", IXLAVO.Integriti.DbObjects.ReviewBase.ReviewTypes.Intruder_EventReviewed);
		m_bindingSource.DataSource = new IntruderEventAlertSource();
	}

	private void RefreshDataSource()
	{
		// With no record set, a new empty one is bound so the controls always have an object to
		// bind to.
		m_bindingSource.DataSource = m_AlertSource ?? new IntruderEventAlertSource();
		((DevExpress.XtraEditors.BaseEdit)ctlEditIntruderAlertSource).EditValue = m_AlertSource?.ValidReviewCategories;
	}

	private void ctlEditIntruderAlertSource_EditValueChanged(object sender, EventArgs e)
	{
		// With no record, category edits go nowhere. An edit value that is not a List of
		// Transitions is stored as null.
		if (m_AlertSource == null)
			return;
		m_AlertSource.ValidReviewCategories = ((DevExpress.XtraEditors.BaseEdit)ctlEditIntruderAlertSource).EditValue as System.Collections.Generic.List<IXLAVO.Integriti.DbObjects.ReviewBase.Transitions>;
	}
}
