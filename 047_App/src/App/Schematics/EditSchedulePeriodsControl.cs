/*
 * Shows a list of time periods in four stacked period editors, with a row of day labels above
 * them. Setting DataSource hands each of the first four list elements to its own editor, and a
 * null list clears all four editors.
 */
using System.Collections.Generic;
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
  public partial class EditSchedulePeriodsControl : DevExpress.XtraEditors.XtraUserControl
  {
    private List<TimePeriodElement> m_dataSource;

    public EditSchedulePeriodsControl()
    {
      InitializeComponent();
    }

    [Bindable(true)]
    [RefreshProperties(RefreshProperties.All)]
    [IRCategory("Data")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<TimePeriodElement> DataSource
    {
      get
      {
        return m_dataSource;
      }
      set
      {
        // The caller's own list is stored and then padded in place below, so the caller's list
        // gains the added empty periods.
        m_dataSource = value;
        if (m_dataSource == null)
        {
          m_period1.DataSource = null;
          m_period2.DataSource = null;
          m_period3.DataSource = null;
          m_period4.DataSource = null;
          return;
        }

        // Always edit four periods, padding the list with empty ones.
        while (m_dataSource.Count < 4)
          m_dataSource.Add(new TimePeriodElement());

        // Entries past index 3 stay in the list, but no editor shows them; a list of 6 binds
        // elements 0 to 3 only.
        m_period1.DataSource = m_dataSource[0];
        m_period2.DataSource = m_dataSource[1];
        m_period3.DataSource = m_dataSource[2];
        m_period4.DataSource = m_dataSource[3];
      }
    }
  }
}
