using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    // The Schindler PORT floor sync's first step, its well-known custom fields and the card exporter's
    // sync sets and call proxies. No source gives the well-known keys, the template names or the type
    // sets: they are taken from the members' names and the steps' log texts.
    public partial class LiftFloorSync
    {
        /// <summary>
        /// Makes this controller's lift floors from the lift system's elevator layouts: one floor per distinct
        /// layout (its floor id the layout's label and reference, as SyncControllerLifts matches them; its layout
        /// type and degree, as SyncLiftFloorLists matches them), each made once.
        /// </summary>
        private void SyncFloors(ISession session, SchindlerController controller, CommunicationService communicationService, SiteKeyword siteKeyword)
        {
            try
            {
                var elevators = elevatorClient.GetElevators();
                if (elevators == null)
                {
                    Log.Write(LogLevel.WARNING, "SchindlerLiftService", "Failed to get elevators from the BMS.");
                    return;
                }

                var floors = session.CreateLinqQuery<LiftFloor>().Where(f => f.Controller.ID == controller.ID).ToList();
                foreach (var layout in elevators.SelectMany(e => e.Layouts ?? new List<ElevatorLayout>()))
                {
                    var floorId = string.Concat(layout.Label ?? string.Empty, ResourceStrings.FromMilliseconds(163419), layout.Reference.ToString());
                    if (floors.Any(f => f.FloorId == floorId))
                        continue;

                    var floor = new LiftFloor
                    {
                        Name = layout.Label,
                        FloorId = floorId,
                        WKCDLayoutType = layout.LayoutType ?? string.Empty,
                        WKCDLayoutDegree = layout.Degree.ToString(),
                        Controller = controller,
                        SoftwareHLIHandler = communicationService,
                        Site = siteKeyword,
                        ID = FindFreeLiftFloorCode(session, (ushort)controller.ID)
                    };
                    session.Save(floor);
                    floors.Add(floor);
                    Log.Write(LogLevel.INFORMATION, "SchindlerLiftService", $"Created lift floor {floorId}.");
                }
            }
            catch (Exception ex)
            {
                Log.Write(LogLevel.ERROR, "SchindlerLiftService", ex, "Failed to process Floors from system.");
            }
        }
    }

    /// <summary>The lift systems' well-known custom field definitions, found by their key: system and field.</summary>
    internal static class Wkcd
    {
        internal const string Schindler = "Schindler";
        internal const string SchindlerLift = "SchindlerLift";
        internal const string LocalCarriage = "LocalCarriage";
        internal const string DigiCodeReader = "DigiCodeReader";
        internal const string DigiCarriage = "DigiCarriage";

        internal static FilterExpression ByWellKnownId(string system, string field) =>
            Filter.Equal(nameof(CustomFieldDefinition.KeyIdentifier), system + "_" + field);
    }

    /// <summary>The entity, state and model types the PORT card exporter synchronises, each read as a fresh set.</summary>
    internal static class DomainObjectsRequiredForSync
    {
        internal static HashSet<EntityType> Types() => new HashSet<EntityType>
        {
            EntityType.User, EntityType.Card, EntityType.CardType, EntityType.UserType, EntityType.Schedule,
            EntityType.TimePeriod, EntityType.Holiday, EntityType.Group, EntityType.AccessGroup, EntityType.Unknown
        };

        internal static HashSet<Type> TypesAsType() => new HashSet<Type>
        {
            typeof(User), typeof(Card), typeof(PermissionGroup), typeof(TimePeriod), typeof(Holiday), typeof(Schedule)
        };

        /// <summary>The exporter applies no state changes (ApplyChanges takes entity rows only).</summary>
        internal static HashSet<EntityStateType> StateTypes() => new HashSet<EntityStateType> { EntityStateType.None };

        /// <summary>The exporter serves no controller of its own (ControllerId 0), as the other lift workers.</summary>
        internal static HashSet<int> DESCarouselMap() => new HashSet<int>();
    }

    internal partial class CardCodeExporter
    {
        /// <summary>Asks the sync engine for a pass of this exporter (only 0, at once, is asked for).</summary>
        private void HeartBeat(int delayMs) => DeviceSyncManager.Instance.RequestSync(SourceId);

        /// <summary>A card code with something in it besides blanks.</summary>
        private static class SingletonHolder088 { internal static bool Invoke(string code) => !string.IsNullOrWhiteSpace(code); }

        /// <summary>
        /// The DESFire card number form (its last 16 characters), as SchindlerLiftCardSync sends it; only the
        /// lift settings that have the DESFire choice ask for it.
        /// </summary>
        private static class SingletonHolder149 { internal static bool IsRawFormat(SchindlerBaseLiftIntegrationServiceSettings settings) => (settings as SchindlerLiftIntegrationServiceSettings)?.ForDesFire() == true; }

        /// <summary>The codec's settings text, trimmed for the XML parser.</summary>
        private static class InstanceHolder10813 { internal static string Normalize(string xml) => xml.Trim(); }
    }

    public partial class DatabaseManager
    {
        /// <summary>Reloads the cached custom field definitions (as DefinitionCacheWatcher does on a change).</summary>
        public void Refresh()
        {
            using (var session = GetSession())
                DBObjectTypeInfo.UpdateCustomFields(session.CreateQuery<CustomFieldDefinition>().ToList());
        }
    }
}

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2
{
    /// <summary>The custom field and template names the access template migration (LiftFloorSync.SyncAccessTemplates) looks for.</summary>
    public static class Constants
    {
        public const string IdCustomFieldName = "API ID";
        public const string LiftEntriesCustomFieldName = "Schindler Lift Entries";
        public const string EmergencyAccessPrefix = "Emerg_";
        public const string EmergencyAccess = EmergencyAccessPrefix + "EmergencyAccess";
    }
}
