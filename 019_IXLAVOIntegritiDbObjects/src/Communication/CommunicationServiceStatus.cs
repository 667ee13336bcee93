/*
 * Stores the live status of a communication service and turns its per-server status rows into a
 * display string and a colour hint. Which rows count depends on the service's run mode: none when
 * the service is disabled or missing, every row whose server is not offline in all-servers mode,
 * and otherwise only rows for the service's own server. ToString and ComputeStatusDisplayHint both
 * read that filtered set, so changing the filter changes both outputs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using JetBrains.Annotations;

namespace IXLAVO.Integriti.DbObjects.Communication
{
    [Table]
    public class CommunicationServiceStatus : DBObject
    {
        [PrimaryKey] [NotNull] public Guid ID { get; set; }

        protected override void Preconstructor()
        {
            base.Preconstructor();
            // ServerStatuses starts as an empty list here, so the filters below can call Where on
            // it.
            ServerStatuses = new List<CommunicationServiceServerStatus>();
        }

        public CommunicationServiceStatus()
        {
        }

        public CommunicationServiceStatus(CommunicationService communicationService)
        {
            // The status takes the service's ID as its own key, matching the one-to-one link.
            ID = communicationService.ID;
            CommunicationService = communicationService;
        }

        [OneToOne(Inverse = true)]
        public CommunicationService CommunicationService { get; set; }


        public override string ToString()
        {
            var displayStates = OnlineRelevantStatuses.Select(c => c.Status).Distinct();
            // When disabled, the filtered set is empty, so this check must come before the empty
            // check below or "Offline" would be shown instead.
            if (CommunicationService?.RunMode == CommsServiceRunMode.Disabled)
            {
                return TS.Translate("Disabled");
            }

            if (!displayStates.Any())
            {
                return TS.Translate("Offline");
            }

            // Distinct merges servers that report the same status, so two servers both in one
            // state show it once.
            return string.Join(", ", displayStates);
        }



        [Column(FieldType = DbType.Xml)] public string ServiceData { get; set; }

        [Composition]
        [OneToMany]
        public List<CommunicationServiceServerStatus> ServerStatuses { get; set; }

        internal StatusDisplayHint ComputeStatusDisplayHint()
        {
            var hint = new StatusDisplayHint { Intensity = StatusIntensity.Normal };

            var states = OnlineRelevantStatuses
                .Select(c => RunningStateToDisplayState(c.RunningState))
                .Distinct()
                .ToList();

            if (!states.Any()) hint.Intensity = StatusIntensity.Red;

            // For example, Running and Running gives Green, Running and Warning gives Yellow, and
            // Stopped and Error both map to Red, so they give Red.
            if (states.Count == 1)
                hint.Intensity = states.First();
            else if (states.Count > 1)
                hint.Intensity = StatusIntensity.Yellow;


            return hint;
        }

        private StatusIntensity RunningStateToDisplayState(RunningStates runningState)
        {
            switch (runningState)
            {
                case RunningStates.Running:
                    return StatusIntensity.Green;
                case RunningStates.Stopped:
                case RunningStates.FeatureUnlicensed:
                case RunningStates.Error:
                case RunningStates.FatalError:
                    return StatusIntensity.Red;
                case RunningStates.Warning:
                    return StatusIntensity.Yellow;
                default:
                    // Any running state not listed above gives Normal.
                    return StatusIntensity.Normal;
            }
        }

        private List<CommunicationServiceServerStatus> OnlineRelevantStatuses
        {
            get
            {
                if (CommunicationService == null || CommunicationService.RunMode == CommsServiceRunMode.Disabled)
                    return new List<CommunicationServiceServerStatus>();

                if (CommunicationService.RunMode == CommsServiceRunMode.AllServers)
                    return ServerStatuses.Where(c => c.Server?.IsOffline() == false).ToList();

                // If the service has no server, rows with no server match as well, because both
                // sides are null.
                return ServerStatuses.Where(c => c.Server?.ID == CommunicationService?.Server?.ID).ToList();
            }
        }
    }
}
