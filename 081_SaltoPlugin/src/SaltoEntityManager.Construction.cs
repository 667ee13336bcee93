/*
 * Builds a SaltoEntityManager by registering, for each of five entity types, the custom field
 * descriptors it handles, then storing the device, API, host, status and connection objects it is
 * given. Internal fields are tagged with a delete style through WithDeleteStyle. Mapped fields are
 * paired with a source name through WithSource. Both helpers return the same descriptor they
 * receive, so they can be used inline inside the collection initialisers. The descriptor table is
 * created before any of the instance state is assigned.
 */
using System;
using System.Collections.Generic;

using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects;

using App.Instances;
using SaltoPluginDescription;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager
    {
        /// <summary>
        /// The constructor only assigns state and builds lookup tables; it makes no calls through
        /// api, hostInterface or connection apart from handing hostInterface to the logger.
        /// </summary>
        public SaltoEntityManager(Guid deviceId, SaltoGenericDeviceData deviceData, IApi api,
                                   IHostInterface hostInterface, ConnectionStatus status, SaltoConnection connection,
                                   int maxNoOfDoors)
        {
            // Keys are CLR types (User, DoorList, PermissionGroup, Door, TimePeriod). User has
            // eleven descriptors and Door has seven; the others have one or two. Every Internal
            // descriptor here goes through WithDeleteStyle, and every Mapped one goes through
            // WithSource. The TimePeriod fields use DeleteStyle.Remove, while every other delete
            // style in this table is Keep.
            HandlersByType = new Dictionary<Type, EntityCollectionHolder>()
            {
                {typeof(User), new EntityCollectionHolder(new List<CustomFieldDescriptor>()
                {
                    WithDeleteStyle(new CustomFieldDescriptor("PartialAccessParentId", "Salto PartialAccessParentId", FieldKind.Internal, SaltoEntityType.User, (CustomFieldEditorType)9), DeleteStyle.Keep),
                    WithSource(new CustomFieldDescriptor("SiteData.LGNB_SITENAMEN", "Salto SiteData.LGNB_SITENAMEN", FieldKind.Mapped, SaltoEntityType.User, (CustomFieldEditorType)11)
                    {
                        Attributes = StatusCodes
                    }, "Site Code"),
                    WithSource(new CustomFieldDescriptor("SITE_Name", "Salto SITE_Name", FieldKind.Mapped, SaltoEntityType.User, (CustomFieldEditorType)0), "VisitorHost"),
                    WithSource(new CustomFieldDescriptor("AusState", "Salto AusState", FieldKind.Mapped, SaltoEntityType.User, (CustomFieldEditorType)2), "AusState"),
                    WithSource(new CustomFieldDescriptor("AusWorkState", "Salto AusWorkState", FieldKind.Mapped, SaltoEntityType.User, (CustomFieldEditorType)9), "AcDateFromTheme"),
                    WithSource(new CustomFieldDescriptor("AusBadge", "Salto AusBadge", FieldKind.Mapped, SaltoEntityType.User, (CustomFieldEditorType)9), "AcDateTilTheme"),
                    WithSource(new CustomFieldDescriptor("AusPad", "Salto AusPad", FieldKind.Mapped, SaltoEntityType.User, (CustomFieldEditorType)9), "AcUseExDate"),
                    WithSource(new CustomFieldDescriptor("AusKey", "Salto AusKey", FieldKind.Mapped, SaltoEntityType.User, (CustomFieldEditorType)5), "AcAvRestrTimetable"),
                    WithSource(new CustomFieldDescriptor("AusMI", "Salto AusMI", FieldKind.Mapped, SaltoEntityType.User, (CustomFieldEditorType)9), "AcTimeValidations"),
                    WithSource(new CustomFieldDescriptor("AcUseOfflineLock", "Salto AcUseOfflineLock", FieldKind.Mapped, SaltoEntityType.User, (CustomFieldEditorType)2), "AcUseEncryption"),
                    WithSource(new CustomFieldDescriptor("AcUseOPEN", "Salto AcUseOPEN", FieldKind.Mapped, SaltoEntityType.User, (CustomFieldEditorType)11)
                    {
                        Attributes = DirectionCodes
                    }, "AcCreationData")
                })
                },
                { typeof(DoorList), new EntityCollectionHolder(new List<CustomFieldDescriptor>()
                    {
                        WithDeleteStyle(new CustomFieldDescriptor("SiteId", "Salto SiteId", FieldKind.Internal, SaltoEntityType.Zone, (CustomFieldEditorType)9), DeleteStyle.Keep)
                    })
                },
                { typeof(PermissionGroup), new EntityCollectionHolder(new List<CustomFieldDescriptor>()
                    {
                        WithDeleteStyle(new CustomFieldDescriptor("SiteId", "Salto SiteId", FieldKind.Internal, SaltoEntityType.Group, (CustomFieldEditorType)9), DeleteStyle.Keep)
                    })
                },
                { typeof(Door), new EntityCollectionHolder(new List<CustomFieldDescriptor>()
                    {
                        WithDeleteStyle(new CustomFieldDescriptor("LGDO_DoorId", "Salto LGDO_DoorId", FieldKind.Internal, SaltoEntityType.Door, (CustomFieldEditorType)11)
                        {
                            Attributes = new Dictionary<string, object>
                            {
                                {
                                    "#", ""
                                }
                            }
                        }, DeleteStyle.Keep),
                        WithSource(new CustomFieldDescriptor("LGDO_LocationId", "Salto LGDO_LocationId", FieldKind.Mapped, SaltoEntityType.Door, (CustomFieldEditorType)11)
                        {
                            Attributes = AllowedCodes
                        }, "LGDO_DoorId"),
                        WithSource(new CustomFieldDescriptor("LGDO_OfflineLock", "Salto LGDO_OfflineLock", FieldKind.Mapped, SaltoEntityType.Door, (CustomFieldEditorType)9), "LGDO_LocationId"),
                        WithSource(new CustomFieldDescriptor("LGDO_GrantTime", "Salto LGDO_GrantTime", FieldKind.Mapped, SaltoEntityType.Door, (CustomFieldEditorType)11)
                        {
                            Attributes = AccessCodes
                        }, "LGDO_OfflineLock"),
                        WithSource(new CustomFieldDescriptor("LGDO_OPENTimeout", "Salto LGDO_OPENTimeout", FieldKind.Mapped, SaltoEntityType.Door, (CustomFieldEditorType)0), "LGDO_GrantTime"),
                        WithSource(new CustomFieldDescriptor("LGDO_DoorRelay", "Salto LGDO_DoorRelay", FieldKind.Mapped, SaltoEntityType.Door, (CustomFieldEditorType)2), "LGDO_OPENTimeout"),
                        WithSource(new CustomFieldDescriptor("LGDO_DoorModelId", "Salto LGDO_DoorModelId", FieldKind.Mapped, SaltoEntityType.Door, (CustomFieldEditorType)2), "LGDO_DoorRelay")
                    })
                },
                { typeof(TimePeriod), new EntityCollectionHolder(new List<CustomFieldDescriptor>()
                    {
                        WithDeleteStyle(new CustomFieldDescriptor("SiteId", "Salto SiteId", FieldKind.Internal, SaltoEntityType.TimezoneTable, (CustomFieldEditorType)9), DeleteStyle.Remove),
                        WithDeleteStyle(new CustomFieldDescriptor("PlanningGroup", "Salto PlanningGroup", FieldKind.Internal, SaltoEntityType.TimedPeriodTable, (CustomFieldEditorType)9), DeleteStyle.Remove)
                    })
                }
            };
            // A fresh lock object per instance, so each manager only serialises access against
            // itself.
            syncLock = new object();

            this.deviceId = deviceId;
            this.deviceData = deviceData;
            this.api = api;
            this.hostInterface = hostInterface;
            this.connectionStatus = status;
            this.connection = connection;
            // failureCount starts at the maxNoOfDoors argument rather than at zero.
            this.failureCount = maxNoOfDoors;
            // The logger is created after hostInterface is assigned and receives the same host
            // instance.
            logger = new LoggingOracle("SaltoEntityManager", hostInterface);

            // The dictionary is allocated only when it is unset, so an existing map and its
            // entries are kept. Constructing a second manager therefore does not clear names
            // recorded earlier.
            if(DeviceGuidsByName == null)
            {
                DeviceGuidsByName = new Dictionary<string, Guid>();
            }
        }

        /// <summary>
        /// Passes the descriptor and its source name to SelfInstanceHolder072.Set, then returns the
        /// same descriptor object so it can be placed directly in a list initialiser. The name is
        /// handed over exactly as the caller wrote it, for example "VisitorHost" for the SITE_Name
        /// field.
        /// </summary>
        private static CustomFieldDescriptor WithSource(CustomFieldDescriptor field, string sourceName)
        {
            SelfInstanceHolder072.Set(field, sourceName);
            return field;
        }

        /// <summary>
        /// Works like WithSource but passes a DeleteStyle to ReadOnlyMarker.Set instead of a name.
        /// It returns the unchanged descriptor reference so the call nests inside the table in the
        /// constructor.
        /// </summary>
        private static CustomFieldDescriptor WithDeleteStyle(CustomFieldDescriptor field, DeleteStyle style)
        {
            ReadOnlyMarker.Set(field, style);
            return field;
        }
    }
}
