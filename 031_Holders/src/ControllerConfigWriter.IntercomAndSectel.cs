/*
 * Converts intercom and Securitel comms-task settings between the database programming objects and
 * the controller's task structures. BuildIntercomProgram starts from the intercom record in the
 * task program, fills in serial, timing and online-input settings, and fills the door table and
 * four lift tables from the lift/door mappings. BuildSectelProgram fills the Securitel record from
 * a SecuritelCTProgramming object. WriteSectelProgram does the reverse, reading the record's
 * fields back into the programming object through setters that each take the target and a value.
 * Both Securitel directions handle the same fields: serial settings, aux action, hard id, two
 * inputs, three option values and the review filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// The result is returned and not written back into taskProgram here, so the caller decides
        /// where the built record goes.
        /// </summary>
        IXLAVO.Integriti.IntegritiPlatformDefinitions.CT_ICOMP_T BuildIntercomProgram(IXLAVO.Integriti.DbObjects.IntercomCTProgramming programming, ref IXLAVO.Integriti.IntegritiPlatformDefinitions.CTASKP_T taskProgram)
        {
            // The record is held on a LiftDoorClosure so that its ExceedsDoorCount and
            // WithinDoorCount members can be passed to Where as filters over the mappings.
            LiftDoorClosure closure = new LiftDoorClosure();
            closure.ComponentInfo = taskProgram.m_prog.m_icom_prog;

            closure.ComponentInfo.m_rs232 = ToRs232Parameters(InstanceHolder0872.Invoke(programming));
            closure.ComponentInfo.m_icom_type = converter.GetEnumValue<IXLAVO.Integriti.IntegritiPlatformDefinitions.ICOM_INTERFACE_TYPE_T>(InstanceHolder0045.Invoke(programming));
            GarnetBeacon.Call(ref closure.ComponentInfo.m_door_time, InstanceHolder67.Invoke(programming));
            SingletonHolder0993.Call(ref closure.ComponentInfo.m_floor_time, StaticHolder0253.Invoke(programming));
            GarnetBeacon.Call(ref closure.ComponentInfo.m_heartbeat_timeout, StaticHolder067.Invoke(programming));

            // Each mapping loop writes into these five tables by index, so they are replaced with
            // fresh instances first rather than reusing whatever the task program already held.
            closure.ComponentInfo.m_doors = new IXLAVO.Integriti.IntegritiPlatformDefinitions.DOOR_RECORD_T_ctask__COMPLEXARRAY_32();
            closure.ComponentInfo.m_lifts1 = new IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_RECORD_T_ctask__COMPLEXARRAY_32();
            closure.ComponentInfo.m_lifts2 = new IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_RECORD_T_ctask__COMPLEXARRAY_32();
            closure.ComponentInfo.m_lifts3 = new IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_RECORD_T_ctask__COMPLEXARRAY_32();
            closure.ComponentInfo.m_lifts4 = new IXLAVO.Integriti.IntegritiPlatformDefinitions.LIFT_RECORD_T_ctask__COMPLEXARRAY_32();
            // doorIds is taken for slots 0 to 32 here, edited in memory by the mapping loop, and
            // written back in one call after the loop.
            ushort[] doorIds = Singleton038.Call(ref closure.ComponentInfo, 0, 32);

            // This first pass over the mappings only reports ElementsWontFit alerts for those the
            // ExceedsDoorCount filter accepts. The second pass, over the WithinDoorCount ones,
            // does the writing.
            List<IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping> invalidMappings = InstanceHolder21.Invoke(programming);
            var enumerator = SelfHolder26.Invoke(invalidMappings.Where(closure.ExceedsDoorCount));

            // The hand-driven enumerator is released in finally, as a foreach would do, so an
            // exception from ReportAlert still releases it.
            try
            {
                while (InstanceHolder038.Invoke(enumerator))
                {
                    IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping invalidMapping = Sentinel0472.Invoke(enumerator);
                    ReportAlert(IXLAVO.Integriti.DbObjects.ErrorType.ElementsWontFit, SelfHolder108.Call(ResourceStrings.GetString(5975), Sentinel023.Invoke(invalidMapping)));
                }
            }
            finally
            {
                if (enumerator != null)
                    GarnetPylon.Invoke(enumerator);
            }

            // The mapping list is fetched again for the writing pass, and only mappings the
            // WithinDoorCount filter accepts are visited.
            List<IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping> mappings = InstanceHolder21.Invoke(programming);
            var enumerator2 = SelfHolder26.Invoke(mappings.Where(closure.WithinDoorCount));

            try
            {
                while (InstanceHolder038.Invoke(enumerator2))
                {
                    IXLAVO.Integriti.DbObjects.IntercomLiftDoorMapping mapping = Sentinel0472.Invoke(enumerator2);
                    // Mapping numbers are one-based: number 1 gives index 0, and number 32 gives
                    // index 31.
                    int index = Sentinel023.Invoke(mapping) - 1;
                    {
                        // The bounds check guards only the doorIds write. For example, number 0
                        // gives index -1, and that doorIds update is skipped.
                        if (index >= 0 && index < doorIds.Count())
                            doorIds[index] = Holder092.Invoke(mapping);
                    }
                    // Each of the five tables uses the same rule. A nonzero value read from slot
                    // index raises InvalidValue and leaves the slot unchanged. Only a zero reading
                    // lets the mapping's value be written.
                    if (InstanceHolder1103.Invoke(mapping) != null)
                    {
                        // In the default unchecked context the explicit byte cast keeps only the
                        // low 8 bits, so a value of 300 would be stored as 44.
                        if (SingletonHolder0510.Call(BasaltIsland.Call(ref closure.ComponentInfo.m_doors, index)) != 0)
                            ReportAlert(IXLAVO.Integriti.DbObjects.ErrorType.InvalidValue, SelfHolder108.Call(ResourceStrings.GetString(6032), Sentinel023.Invoke(mapping)));
                        else
                            Sentinel1463.Call(ref closure.ComponentInfo.m_doors, index, Marker014.Call((byte)StaticHolder0223.Invoke(InstanceHolder1103.Invoke(mapping))));
                    }

                    // Lift tables one to four are each filled only when the mapping has a value
                    // for that lift. They share alert string 6131, whereas the door table uses
                    // 6032.
                    if (Lift1Holder.Invoke(mapping) != null)
                    {
                        if (InstanceHolder1343.Call(InstanceHolder10910.Call(ref closure.ComponentInfo.m_lifts1, index)) != 0)
                            ReportAlert(IXLAVO.Integriti.DbObjects.ErrorType.InvalidValue, SelfHolder108.Call(ResourceStrings.GetString(6131), Sentinel023.Invoke(mapping)));
                        else
                            AmberHarbor.Call(ref closure.ComponentInfo.m_lifts1, index, LiftFloorMarker.Call((byte)StaticHolder0223.Invoke(Lift1Holder.Invoke(mapping))));
                    }

                    if (InstanceHolder1394.Invoke(mapping) != null)
                    {
                        if (InstanceHolder1343.Call(InstanceHolder10910.Call(ref closure.ComponentInfo.m_lifts2, index)) != 0)
                            ReportAlert(IXLAVO.Integriti.DbObjects.ErrorType.InvalidValue, SelfHolder108.Call(ResourceStrings.GetString(6131), Sentinel023.Invoke(mapping)));
                        else
                            AmberHarbor.Call(ref closure.ComponentInfo.m_lifts2, index, LiftFloorMarker.Call((byte)StaticHolder0223.Invoke(InstanceHolder1394.Invoke(mapping))));
                    }

                    if (SingletonHolder0862.Invoke(mapping) != null)
                    {
                        if (InstanceHolder1343.Call(InstanceHolder10910.Call(ref closure.ComponentInfo.m_lifts3, index)) != 0)
                            ReportAlert(IXLAVO.Integriti.DbObjects.ErrorType.InvalidValue, SelfHolder108.Call(ResourceStrings.GetString(6131), Sentinel023.Invoke(mapping)));
                        else
                            AmberHarbor.Call(ref closure.ComponentInfo.m_lifts3, index, LiftFloorMarker.Call((byte)StaticHolder0223.Invoke(SingletonHolder0862.Invoke(mapping))));
                    }

                    if (AlderRelay.Invoke(mapping) != null)
                    {
                        if (InstanceHolder1343.Call(InstanceHolder10910.Call(ref closure.ComponentInfo.m_lifts4, index)) != 0)
                            ReportAlert(IXLAVO.Integriti.DbObjects.ErrorType.InvalidValue, SelfHolder108.Call(ResourceStrings.GetString(6131), Sentinel023.Invoke(mapping)));
                        else
                            AmberHarbor.Call(ref closure.ComponentInfo.m_lifts4, index, LiftFloorMarker.Call((byte)StaticHolder0223.Invoke(AlderRelay.Invoke(mapping))));
                    }
                }
            }
            finally
            {
                // Same release pattern as the first pass, applied to the writing enumerator.
                if (enumerator2 != null)
                    GarnetPylon.Invoke(enumerator2);
            }

            // The door ids edited in the loop are stored back into the record only here, after
            // every mapping has been processed.
            EmberEmblem.Call(ref closure.ComponentInfo, doorIds);
            closure.ComponentInfo.m_icom_online_input = converter.ConvertEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(SingletonHolder0782.Invoke(programming));
            // The online input is converted last, and the whole record is then returned by value.
            return closure.ComponentInfo;
        }

        /// <summary>
        /// Reads a Securitel record into the programming object. Inputs and the aux action are
        /// resolved to database entities through the writer, so each needs the writer and not just
        /// the raw structure value.
        /// </summary>
        void WriteSectelProgram(ref IXLAVO.Integriti.IntegritiPlatformDefinitions.CT_SECTELP_T sectel, IXLAVO.Integriti.DbObjects.SecuritelCTProgramming programming, ControllerWriteBase writer)
        {
            // ApplyRs232Settings combines the record's serial settings with the programming
            // object's current value, and the result is stored back through the setter.
            SingletonHolder833.Invoke(programming,
                ApplyRs232Settings(sectel.m_rs232, StaticHolder138.Invoke(programming)));

            // The aux action is converted with a resource string and the object's current aux
            // value, and the result is stored back on the object.
            InstanceHolder0822.Invoke(programming,
                ToAction(sectel.m_aux_action, InstanceHolder0772.Invoke(writer),
                    EmberJunction.Call(ResourceStrings.GetString(6232)), InstanceHolder1047.Invoke(programming)));
            SingletonHolder33.Invoke(programming, sectel.m_hard_id);

            // The online and backup inputs each get a database Input entity created through the
            // writer from the corresponding structure field.
            InstanceHolder0174.Invoke(programming,
                converter.CreateEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(
                    InstanceHolder0772.Invoke(writer), sectel.m_sectel_online_input));

            Sentinel0632.Invoke(programming,
                converter.CreateEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(
                    InstanceHolder0772.Invoke(writer), sectel.m_sectel_backup_input));

            // Each of the three option values is read from m_sectel_options by ref and stored on
            // the object. BuildSectelProgram writes these same three values in the same order.
            BirchCache.Invoke(programming, InstanceHolder292.Call(ref sectel.m_sectel_options));
            InstanceHolder1049.Invoke(programming, InstanceHolder0233.Call(ref sectel.m_sectel_options));
            InstanceHolder0497.Invoke(programming, SectelOptionHolder.Call(ref sectel.m_sectel_options));

            // The review filter is converted with the writer and the object's current review
            // filter, and the result replaces that filter.
            ProtectedSingleton030.Invoke(programming, ConvertReviewFilter(sectel.m_reviewFilter, writer,
                StaticHolder1362.Invoke(programming)));
        }
        /// <summary>
        /// Takes the Securitel record from the task program, overwrites its fields from the
        /// programming object, and returns it. As with the intercom, taskProgram is not updated
        /// here.
        /// </summary>
        IXLAVO.Integriti.IntegritiPlatformDefinitions.CT_SECTELP_T BuildSectelProgram(IXLAVO.Integriti.DbObjects.SecuritelCTProgramming programming, ref IXLAVO.Integriti.IntegritiPlatformDefinitions.CTASKP_T taskProgram, IXLAVO.Integriti.DbObjects.Controller controller)
        {
            var sectel = taskProgram.m_prog.m_sectel_prog;

            // The obsolete group field is packed from a value taken from the programming object's
            // review filter, the same source later converted at the end of this method.
            StateBitMapping.PackCommsTaskGroup(ref sectel.m_group_OBSOLETE_V_2_5_3,
                InstanceHolder03510.Invoke(StaticHolder1362.Invoke(programming)));

            sectel.m_rs232 = ToRs232Parameters(StaticHolder138.Invoke(programming));
            // The aux action is resolved against the controller, which is why this builder, unlike
            // the intercom one, needs the controller.
            sectel.m_aux_action = ToActionType(controller, InstanceHolder1047.Invoke(programming));
            sectel.m_hard_id = InstanceHolder0843.Invoke(programming);
            sectel.m_sectel_online_input =
                converter.ConvertEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(SingletonHolder252.Invoke(programming));
            sectel.m_sectel_backup_input =
                converter.ConvertEntity<IXLAVO.Integriti.IntegritiPlatformDefinitions.INPUT_T, IXLAVO.Integriti.DbObjects.Input>(BackupInputHolder.Invoke(programming));

            // These three calls set the option values one by one on m_sectel_options, each taking
            // the record by ref so the change stays in sectel.
            InstanceHolder1337.Call(ref sectel.m_sectel_options, InstanceHolder0179.Invoke(programming));
            Sentinel74.Call(ref sectel.m_sectel_options, Marker010.Invoke(programming));
            InstanceHolder0706.Call(ref sectel.m_sectel_options, SelfHolder1322.Invoke(programming));

            sectel.m_reviewFilter = ConvertReviewFilter(StaticHolder1362.Invoke(programming));

            return sectel;
        }
    }
}
