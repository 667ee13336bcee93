/*
 * Maps comms-task programming between database entities and controller task structures for three
 * link types: peer-to-peer, Intrepid and serial interface. Load methods start from the block
 * already held in task.m_prog, overwrite its fields from the programming entity and return it.
 * Save methods go the other way: they read a controller block and push converted values into the
 * entity's properties. Inputs pass through the shared converter field, and the request supplies a
 * value used by every entity-creating conversion. Intrepid load and save must keep the same
 * index-to-property pairing for the 17 module-map slots.
 */
using System;
using System.Collections.Concurrent;

using IXLAVO.ORM;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;




namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Builds the peer-to-peer block from the programming entity; task is passed by ref only to
        /// reach m_prog, and the filled block is returned for the caller to store.
        /// </summary>
        private CT_PEERP_T LoadPeerToPeerProgram(IXLAVO.Integriti.DbObjects.PeerToPeerCTProgramming programming, ref CTASKP_T task)
        {
            // Starting from the task's current peer block means any field not assigned below keeps
            // whatever value the task already had.
            CT_PEERP_T peer = task.m_prog.m_peer_prog;                    
            // When this check on the stored client-code value is true, the code becomes 0 and no
            // conversion is attempted.
            if (SingletonHolder054.Call(SingletonHolder552.Invoke(programming)))
            {
                peer.m_client_code = 0;
            }
            else
            {
                // Any exception from the conversion is caught and the code falls back to 0, so a
                // bad value never aborts the whole load.
                try
                {
                    peer.m_client_code = StaticHolder1343.Call(SingletonHolder552.Invoke(programming), 16);
                }
                catch (Exception)
                {
                    peer.m_client_code = 0;
                }
            }
            // Both flags go into the same m_flags field through separate ref setters, so each call
            // must change only its own bit or bits.
            ValueHolder143.Call(ref peer.m_flags, InstanceHolder0986.Invoke(programming));
            Sentinel0622.Call(ref peer.m_flags, InstanceHolder1412.Invoke(programming));
            // The cast narrows to 16 bits; if the source is an integer in an unchecked context,
            // larger values wrap, e.g. 65536 becomes 0.
            peer.m_dest_controller = (ushort)InstanceHolder0145.Invoke(programming);            
            peer.m_reviewFilter = ConvertReviewFilter(Holder106.Invoke(programming));
            // Backup and fail inputs are converted independently; neither depends on the other.
            peer.m_peer_backup_input = converter.ConvertEntity<INPUT_T, Input>(ProtectedSingleton076.Invoke(programming));
            peer.m_peer_fail_input = converter.ConvertEntity<INPUT_T, Input>(SelfHolder1042.Invoke(programming));
            return peer;
        }

        /// <summary>
        /// Writes an Intrepid block back into the programming entity. The block is passed by ref
        /// only for the ref-based accessors and is not assigned here.
        /// </summary>
        private void SaveIntrepidProgram(ref CT_INTREPIDP_T intrepid, IXLAVO.Integriti.DbObjects.IntrepidCTProgramming programming, ControllerWriteBase request)
        {            
            // The address field is not written directly; it passes through three nested
            // conversions before reaching the entity, in contrast to the single GetCrc step used
            // when loading.
            MapperSignal.Invoke(programming, StringBuilderReader.Invoke(InstanceHolder13411.Call(Singleton022.Call(intrepid.m_ip_address))));
            ProtectedSingleton126.Invoke(programming, intrepid.m_port);
            OnlineInputWriter.Invoke(programming, InstanceHolder0132.Call(ref intrepid));
            SelfHolder1013.Invoke(programming, InstanceHolder0703.Call(ref intrepid));
            // CreateEntity receives the request-derived value along with the stored input, so
            // building the entity depends on the request being written.
            CedarAnchor.Invoke(programming, converter.CreateEntity<INPUT_T, Input>(InstanceHolder0772.Invoke(request), intrepid.m_online_input));
            // Each of slots 0 to 16 pairs one module-map index with the same entity property that
            // LoadIntrepidProgram reads for that index. The property's current value is passed in
            // as well, so the converter can work from the existing entity. Reordering either list
            // would swap modules between load and save.
            Marker142.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 0), InstanceHolder0772.Invoke(request), StaticHolder003.Invoke(programming)));
            InstanceHolder0259.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 1), InstanceHolder0772.Invoke(request), SingletonHolder1222.Invoke(programming)));
            InstanceHolder0479.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 2), InstanceHolder0772.Invoke(request), SelfHolder123.Invoke(programming)));
            ModWriter3.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 3), InstanceHolder0772.Invoke(request), Sentinel1194.Invoke(programming)));
            Holder029.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 4), InstanceHolder0772.Invoke(request), Sentinel0743.Invoke(programming)));
            StaticHolder054.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 5), InstanceHolder0772.Invoke(request), InstanceHolder0414.Invoke(programming)));
            ModWriter6.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 6), InstanceHolder0772.Invoke(request), Holder137.Invoke(programming)));
            InstanceHolder0804.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 7), InstanceHolder0772.Invoke(request), InstanceHolder0184.Invoke(programming)));
            ModWriter8.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 8), InstanceHolder0772.Invoke(request), Sentinel127.Invoke(programming)));
            StaticHolder0102.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 9), InstanceHolder0772.Invoke(request), Sentinel1164.Invoke(programming)));
            SingletonHolder1314.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 10), InstanceHolder0772.Invoke(request), Marker080.Invoke(programming)));
            InstanceHolder0058.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 11), InstanceHolder0772.Invoke(request), ModuleMap11Holder.Invoke(programming)));
            InstanceHolder0999.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 12), InstanceHolder0772.Invoke(request), InstanceHolder1438.Invoke(programming)));
            SelfHolder05.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 13), InstanceHolder0772.Invoke(request), InstanceHolder1039.Invoke(programming)));
            ValueHolder093.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 14), InstanceHolder0772.Invoke(request), SelfHolder0702.Invoke(programming)));
            StaticHolder050.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 15), InstanceHolder0772.Invoke(request), BrarozoGate.Invoke(programming)));
            UmberAnchor.Invoke(programming, ConvertToFenceModuleMap(GarnetCrest.Call(ref intrepid.m_mod_map, 16), InstanceHolder0772.Invoke(request), Sentinel0223.Invoke(programming)));
        }

        /// <summary>
        /// Mirror of SaveIntrepidProgram: fills the task's Intrepid block from the entity and
        /// returns it.
        /// </summary>
        private CT_INTREPIDP_T LoadIntrepidProgram(IXLAVO.Integriti.DbObjects.IntrepidCTProgramming programming, ref CTASKP_T task)
        {
            CT_INTREPIDP_T intrepid = task.m_prog.m_intrepid_prog;

            // The address stored in the block is GetCrc of the entity value, not a direct copy.
            intrepid.m_ip_address = GetCrc(SingletonHolder1356.Invoke(programming));
            intrepid.m_port = ProtectedSingleton025.Invoke(programming);
            // These two ref setters pair with the two ref getters used on save, so the block field
            // names stay hidden behind the accessors.
            SelfHolder089.Call(ref intrepid, ValueHolder065.Invoke(programming));
            InstanceHolder119.Call(ref intrepid, InstanceHolder1257.Invoke(programming));
            intrepid.m_online_input = converter.ConvertEntity<INPUT_T, Input>(SingletonHolder1293.Invoke(programming));
            // Slot indices 0 through 16 give 17 entries, and each is written by index through a
            // ref to m_mod_map. An entity property that is added or removed must be changed here
            // and in the save list at the same index.
            StaticHolder1242.Call(ref intrepid.m_mod_map, 0, ConvertToInprepidModMap(StaticHolder003.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 1, ConvertToInprepidModMap(SingletonHolder1222.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 2, ConvertToInprepidModMap(SelfHolder123.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 3, ConvertToInprepidModMap(Sentinel1194.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 4, ConvertToInprepidModMap(Sentinel0743.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 5, ConvertToInprepidModMap(InstanceHolder0414.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 6, ConvertToInprepidModMap(Holder137.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 7, ConvertToInprepidModMap(InstanceHolder0184.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 8, ConvertToInprepidModMap(Sentinel127.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 9, ConvertToInprepidModMap(Sentinel1164.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 10, ConvertToInprepidModMap(Marker080.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 11, ConvertToInprepidModMap(ModuleMap11Holder.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 12, ConvertToInprepidModMap(InstanceHolder1438.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 13, ConvertToInprepidModMap(InstanceHolder1039.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 14, ConvertToInprepidModMap(SelfHolder0702.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 15, ConvertToInprepidModMap(BrarozoGate.Invoke(programming)));
            StaticHolder1242.Call(ref intrepid.m_mod_map, 16, ConvertToInprepidModMap(Sentinel0223.Invoke(programming)));            
            return intrepid;
        }

        /// <summary>
        /// Converts a serial-interface block into entity properties. Every result is written to
        /// programming, and the block's fields are only passed to getters.
        /// </summary>
        private void SaveSerialInterfaceProgram(ref CT_ARCP_T arc, IXLAVO.Integriti.DbObjects.SerialInterfaceCTProgramming programming, ControllerWriteBase request)
        {
            // The RS-232 settings are applied on top of the entity's existing value rather than
            // replacing it, so unset parts of the current configuration can carry through.
            SelfHolder0362.Invoke(programming, ApplyRs232Settings(arc.m_rs232, SingletonHolder1106.Invoke(programming)));
            InstanceHolder32.Invoke(programming, converter.CreateEntity<INPUT_T, Input>(InstanceHolder0772.Invoke(request), arc.m_arc_online_input));
            InstanceHolder0142.Invoke(programming, converter.CreateEntity<INPUT_T, Input>(InstanceHolder0772.Invoke(request), arc.m_arc_fail_input));
            SelfHolder21.Invoke(programming, converter.CreateEntity<INPUT_T, Input>(InstanceHolder0772.Invoke(request), arc.m_arc_backup_input));
            // The raw format field is boxed to System.Enum so the converter can map it onto the
            // DbObjects dialler-format enum; the CID map type is handled the same way.
            InstanceHolder46.Invoke(programming, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.CommsTask.DiallerFormat>((System.Enum)arc.m_format));
            // This overload of ConvertReviewFilter also takes the request and a current entity
            // value, unlike the single-argument form used for peer-to-peer loading.
            SelfHolder01.Invoke(programming, ConvertReviewFilter(arc.m_reviewFilter, request, InstanceHolder0395.Invoke(programming)));
            // Four separate values are read from the one m_flags field, each written to its own
            // property.
            CedarRelay.Invoke(programming, ArcFlagSource.Call(ref arc.m_flags));
            ArcFlagWriter2.Invoke(programming, Marker087.Call(ref arc.m_flags));
            InstanceHolder56.Invoke(programming, InstanceHolder0385.Call(ref arc.m_flags));
            InstanceHolder0832.Invoke(programming, InstanceHolder0107.Call(ref arc.m_flags));
            InstanceHolder0293.Invoke(programming, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.CommsTask.CIDMapType>((System.Enum)arc.m_cid_map));
            // Seven option values are read from the same m_irfast_options.m_bits field through
            // separate ref getters.
            InstanceHolder0834.Invoke(programming, SingletonHolder1212.Call(ref arc.m_irfast_options.m_bits));
            InstanceHolder0437.Invoke(programming, InstanceHolder1462.Call(ref arc.m_irfast_options.m_bits));
            InstanceHolder0774.Invoke(programming, DuneGable.Call(ref arc.m_irfast_options.m_bits));
            SingletonHolder077.Invoke(programming, Singleton004.Call(ref arc.m_irfast_options.m_bits));
            SingletonHolder05.Invoke(programming, InstanceHolder0074.Call(ref arc.m_irfast_options.m_bits));
            SingletonHolder0682.Invoke(programming, InstanceHolder92.Call(ref arc.m_irfast_options.m_bits));
            InstanceHolder1397.Invoke(programming, IrfastBitsAccessor7.Call(ref arc.m_irfast_options.m_bits));
            SelfHolder041.Invoke(programming, Sentinel0962.Call(ref arc.m_poll_time));
            // The client code is combined with resource string 6482 before being stored, so its
            // format depends on that resource entry.
            StaticHolder0123.Invoke(programming, SelfHolder069.Call(ref arc.m_client_code, ResourceStrings.GetString(6482)));
        }
    }
}
