/*
 * Converts network, DNS, foreign-entity, apartment and action-list data between database entities
 * and the controller's binary records. Each Push method casts converter.CurrentEntity to its type,
 * fills a record struct, serializes it with CommonCodebase.ToBytes and queues the job through
 * converter.AddPendingItem. Each Add method does the reverse: it decodes request.Data from offset
 * 0, finds or creates the matching entity, copies the fields across, appends it to results and
 * reports success. DNS names and foreign entities are queued once per controller in
 * converter.ControllersToWriteTo, while the other records use a single default job.
 */
using System;
using System.Collections.Generic;

using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        private void PushNetworkInterface()
        {
            // The cast throws if the converter's current entity is not a NetworkInterface, so this
            // must only run while one is being converted.
            NetworkInterface networkInterface = (NetworkInterface)converter.CurrentEntity;
            ControllerWriteRequest job = CreateDefaultJob();
            NICP_T nicP = CreateDefault<NICP_T>((ControllerEntity)networkInterface);

            // Each address string is passed through GetCrc before being stored in the record,
            // rather than written as text.
            nicP.m_local_ip_address = GetCrc(networkInterface.LocalIpAddress);
            nicP.m_gateway_address = GetCrc(networkInterface.GatewayAddress);
            nicP.m_subnet_mask = GetCrc(networkInterface.SubnetMask);
            nicP.m_dns1 = GetCrc(networkInterface.PrimaryDNS);
            nicP.m_dns2 = GetCrc(networkInterface.BackupDNS);
            nicP.m_flags.CopyToArray(networkInterface.NicOptions);

            job.Data = CommonCodebase.ToBytes<NICP_T>(nicP);

            converter.AddPendingItem(job);
        }

        private SyncResult AddDnsName(ControllerWriteBase request, List<DBObject> results)
        {
            DNSP_T dnsP = CommonCodebase.FromBytes<DNSP_T>(request.Data, 0);
            DNSName dnsName = FindOrCreate<DNSName>(request);
            // Names are copied with a limit of 32, the same limit PushDnsNames uses, so a name
            // read back matches what was written.
            SetTruncatedName(dnsName, dnsP.Name, 32u);
            dnsName.Number = dnsP.EntityId;
            results.Add(dnsName);

            return SyncResult.Success;
        }

        private void PushDnsNames()
        {
            DNSName dnsName = (DNSName)converter.CurrentEntity;

            // A DNS name is not tied to one controller, so a separate job carrying the same name
            // and number is queued for every target controller.
            foreach (Controller controller in converter.ControllersToWriteTo)
            {
                ControllerWriteRequest job = CreateJob(controller);
                DNSP_T dnsP = CreateDefault<DNSP_T>((byte[])null);
                dnsP.Name = GetTruncatedName(dnsName, 32u);
                dnsP.EntityId = dnsName.Number;
                job.Data = CommonCodebase.ToBytes<DNSP_T>(dnsP);

                converter.AddPendingItem(job);
            }
        }

        private void PushForeignEntities()
        {
            ForeignEntity foreignEntity = (ForeignEntity)converter.CurrentEntity;
            IControllerEntity controllerEntity = foreignEntity.Target as IControllerEntity;
            if (controllerEntity == null || controllerEntity.Controller == null)
                return;

            // Collects the IDs of the controllers that should receive this record, starting with
            // the controller that hosts the target.
            HashSet<Int32> controllerIds = new HashSet<Int32>();
            bool added = controllerIds.Add(controllerEntity.Controller.ID); //add the module that hosts this as well

            foreach (XRef xref in session.CreateQuery<XRef>()
                                        .Where(FilterExpression.And(new FilterExpression[]
                                        {
                                            FilterExpression.Equal(ResourceStrings.GetString(7360), EntityManager.GetEntityType(typeof(ForeignEntity))),
                                            FilterExpression.Equal(ResourceStrings.GetString(7373), (object)foreignEntity.ID)
                                        }))
                                        .List())
            {
                // Each cross-reference from this foreign entity points at a parent entity, and
                // that parent's controller is added to the set.
                Entity parentEntity = EntityGlobal.FindEntity((long)xref.IdTo, ControllerType.Generic);
                if (parentEntity is GlobalEntity)
                {
                    // A global parent means every controller needs the record, so the set is
                    // dropped and null stands for "no filter". For example, with a target on
                    // controller 5 and a parent on controller 7, only 5 and 7 get jobs, but one
                    // global parent sends it to all of them.
                    controllerIds = null;
                    break;
                }
                else
                {
                    var ic = parentEntity as IControllerEntity;
                    if (ic != null && ic.Controller != null)
                        controllerIds.Add(ic.Controller.ID);
                }
            }

            // The record is built once, outside the loop, so every selected controller gets
            // identical bytes.
            FOREIGNP_T iorP = BuildForeignRecord(foreignEntity);

            foreach (Controller controller in converter.ControllersToWriteTo)
            {
                if (controllerIds == null || controllerIds.Contains(controller.ID))
                {
                    ControllerWriteRequest job = CreateJob(controller);
                    job.Data = CommonCodebase.ToBytes<FOREIGNP_T>(iorP);

                    converter.AddPendingItem(job);
                }
            }
        }

        private FOREIGNP_T BuildForeignRecord(ForeignEntity foreignEntity)
        {
            // The cast is unchecked, so callers must first confirm that Target is an
            // IControllerEntity with a non-null Controller, as PushForeignEntities does.
            IControllerEntity controllerEntity = (IControllerEntity)foreignEntity.Target;
            ushort controllerId = (ushort)controllerEntity.Controller.ID;

            //check for a controlmodule override
            ControlModule controlModule = session.GetObject<ControlModule>((object)NaturalKey.Create((ushort)controllerEntity.Controller.ID, EntityType.ControlModule, 1u));
            // If a control module exists under the hosting controller's natural key, its
            // ControllerId replaces the plain ID in the record.
            if (controlModule != null)
            {
                controllerId = controlModule.ControllerId;
            }
            FOREIGNP_T iorP = CreateDefault<FOREIGNP_T>((byte[])null);
            iorP.Name = GetTruncatedName(foreignEntity, 32u);
            iorP.m_controller_id = controllerId;
            iorP.m_entity = EntityAddressing.CreateAddress(foreignEntity.Target).EntityData;

            return iorP;
        }

        private SyncResult AddApartment(ControllerWriteBase request, List<DBObject> results)
        {
            APARTMENTP_T apartmentP = CommonCodebase.FromBytes<APARTMENTP_T>(request.Data, 0);
            Apartment apartment = FindOrCreate<Apartment>(request);
            SetTruncatedName(apartment, apartmentP.Name, 32u);
            // Convert.ToByte throws OverflowException if the stored floor is outside 0 to 255, for
            // example a negative value. Otherwise the floor is resolved into a LiftFloor on the
            // request's controller.
            apartment.Floor = converter.CreateControllerEntity<LiftFloor>(request.Controller, Convert.ToByte(apartmentP.m_integriti_floor));
            apartment.IntercomSystemFloor = apartmentP.m_kenwei_floor;
            apartment.IntercomSystemUnit = apartmentP.m_kenwei_unit;
            apartment.IntercomSystemTenantID = apartmentP.m_aiphone_tenant_id;

            results.Add(apartment);

            return SyncResult.Success;
        }

        private void PushApartment()
        {
            Apartment apartment = (Apartment)converter.CurrentEntity;
            ControllerWriteRequest job = CreateDefaultJob();
            APARTMENTP_T av = CreateDefault<APARTMENTP_T>((ControllerEntity)apartment);
            av.Name = GetTruncatedName(apartment, 32u);
            // This is the reverse of the read in AddApartment: the floor's byte ID is widened to
            // Int16 for the record field.
            av.m_integriti_floor = Convert.ToInt16(converter.ToByteId(apartment.Floor));
            av.m_kenwei_floor = apartment.IntercomSystemFloor;
            av.m_kenwei_unit = apartment.IntercomSystemUnit;
            av.m_aiphone_tenant_id = apartment.IntercomSystemTenantID;
            job.Data = CommonCodebase.ToBytes<APARTMENTP_T>(av);

            converter.AddPendingItem(job);
        }

        private SyncResult AddActionList(ControllerWriteBase request, List<DBObject> results)
        {
            ACTIONLISTP_T al = CommonCodebase.FromBytes<ACTIONLISTP_T>(request.Data, 0);
            ActionList actionList = FindOrCreate<ActionList>(request);
            SetTruncatedName(actionList, al.Name, 32u);

            // The record holds eight action slots at fixed indices 0 to 7. Each slot is converted
            // with its own resource label, and the entity's current action is passed in alongside
            // it.
            actionList.Action1 = ToAction(al.m_action[0], request.Controller, ResourceStrings.GetString(7382).Trim(), actionList.Action1);
            actionList.Action2 = ToAction(al.m_action[1], request.Controller, ResourceStrings.GetString(7399).Trim(), actionList.Action2);
            actionList.Action3 = ToAction(al.m_action[2], request.Controller, ResourceStrings.GetString(7416).Trim(), actionList.Action3);
            actionList.Action4 = ToAction(al.m_action[3], request.Controller, ResourceStrings.GetString(7433).Trim(), actionList.Action4);
            actionList.Action5 = ToAction(al.m_action[4], request.Controller, ResourceStrings.GetString(7450).Trim(), actionList.Action5);
            actionList.Action6 = ToAction(al.m_action[5], request.Controller, ResourceStrings.GetString(7467).Trim(), actionList.Action6);
            actionList.Action7 = ToAction(al.m_action[6], request.Controller, ResourceStrings.GetString(7484).Trim(), actionList.Action7);
            actionList.Action8 = ToAction(al.m_action[7], request.Controller, ResourceStrings.GetString(7501).Trim(), actionList.Action8);

            results.Add(actionList);

            return SyncResult.Success;
        }
    }
}
