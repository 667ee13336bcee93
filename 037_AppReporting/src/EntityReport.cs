using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Reporting
{
    /// <summary>
    /// Human-readable panel export: one row per entity programmed in one controller; users (global)
    /// only when the settings ask for them.
    /// </summary>
    internal sealed class EntityReport : ReportRunnerBase
    {
        private readonly HumanReadableReportSettings _settings;

        public EntityReport(HumanReadableReportSettings settings)
        {
            _settings = settings;
        }

        protected override ReportTypes ReportType => ReportTypes.None;

        internal override void ExecuteReport()
        {
            using (var session = CreateOperatorSession())
            {
                ReportProgressStep(1, 2, TS.Translate("Loading Controller"));
                var controller = session.GetObject<Controller>(_settings.ControllerID);

                ReportProgressStep(2, 2, TS.Translate("Loading Entities"));
                var entities = new List<object>(session.CreateQuery<ControllerEntity>()
                    .Where(Filter.Equal("Controller", controller)).List());
                // Users are global, not held by a controller: all of them when asked for.
                if (_settings.IncludeUsers)
                    entities.AddRange(session.CreateQuery<User>().List());

                ProcessResultsInBatches(entities, ClampBatchSize(0, entities.Count));
            }
        }
    }
}
