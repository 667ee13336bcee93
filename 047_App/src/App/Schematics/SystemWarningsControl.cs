using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// The system warnings that affect one entity; reports how many there are.
    /// </summary>
    public class SystemWarningsControl : XtraUserControl
    {
        private readonly ListBoxControl m_warningsList = new ListBoxControl { Dock = DockStyle.Fill };

        public SystemWarningsControl()
        {
            Controls.Add(m_warningsList);
        }

        /// <summary>Raised with the number of warnings shown, after they are loaded.</summary>
        public event EventHandler<EventArgs<long>> SelectedRecordChanged;

        /// <summary>Shows the warnings whose affected entity is this entity.</summary>
        public void SetAffectedEntity(Entity entity)
        {
            var warnings = entity == null
                ? new System.Collections.Generic.List<SystemWarningSlim>()
                : ClientContext.ClientSession.DataServices.Query<SystemWarningSlim>().ToList()
                    .Where(w => w.AffectedEntity_ID == entity.ID).ToList();
            m_warningsList.Items.Clear();
            foreach (var warning in warnings)
                m_warningsList.Items.Add(EnumDescriptionTypeConverter.GetEnumDescription(warning.WarningType));
            SelectedRecordChanged?.Invoke(this, new EventArgs<long>(warnings.Count));
        }
    }
}
