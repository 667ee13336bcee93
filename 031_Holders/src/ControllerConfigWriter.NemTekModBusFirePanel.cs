/*
 * Moves programming settings between configuration objects and controller task structures for
 * serial ARC links and for NemTek, ModBus and fire panel interfaces. Each Read or Build method
 * starts from the matching member of task.m_prog, overwrites the fields it handles from the
 * programming object and returns the result to the caller. Each Write method goes the other way,
 * pushing a controller structure's values into the programming object. On the way in, entities
 * become INPUT_T values or byte ids through the shared converter. On the way out, they are
 * recreated against the request.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;
using System;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {

        /// <summary>
        /// Starts from the task's existing ARC program, so any field not assigned below keeps the
        /// value the task already held.
        /// </summary>
        private CT_ARCP_T BuildArcpProgram(SerialInterfaceCTProgramming programming, ref CTASKP_T task)
        {
            CT_ARCP_T program = task.m_prog.m_arc_prog;
            program.m_rs232 = ToRs232Parameters(SingletonHolder1106.Invoke(programming));
            program.m_arc_online_input = converter.ConvertEntity<INPUT_T, Input>(InstanceHolder05710.Invoke(programming));
            program.m_arc_fail_input = converter.ConvertEntity<INPUT_T, Input>(InstanceHolder061.Invoke(programming));
            program.m_arc_backup_input = converter.ConvertEntity<INPUT_T, Input>(InstanceHolder051.Invoke(programming));
            program.m_format = converter.GetEnumValue<DIGI_FORMAT_T>(InstanceHolder0938.Invoke(programming));
            program.m_reviewFilter = ConvertReviewFilter(InstanceHolder0395.Invoke(programming));
            // Four settings are applied in turn to the single m_flags field, each call receiving
            // it by ref, so every call sees what the previous ones wrote.
            SingletonHolder0303.Call(ref program.m_flags, InstanceHolder0149.Invoke(programming));
            Singleton101.Call(ref program.m_flags, InstanceHolder11610.Invoke(programming));
            Holder108.Call(ref program.m_flags, InstanceHolder0308.Invoke(programming));
            SingletonHolder0333.Call(ref program.m_flags, InstanceHolder00710.Invoke(programming));
            program.m_cid_map = converter.GetEnumValue<CID_MAP_T>(Sentinel0442.Invoke(programming));
            // Seven option settings are applied one after another to the same
            // m_irfast_options.m_bits field by ref.
            InstanceHolder342.Call(ref program.m_irfast_options.m_bits, StaticHolder092.Invoke(programming));
            Sentinel131.Call(ref program.m_irfast_options.m_bits, SingletonHolder1196.Invoke(programming));
            InstanceHolder105.Call(ref program.m_irfast_options.m_bits, InstanceHolder0907.Invoke(programming));
            Marker145.Call(ref program.m_irfast_options.m_bits, InstanceHolder1294.Invoke(programming));
            StaticHolder1112.Call(ref program.m_irfast_options.m_bits, InstanceHolder1221.Invoke(programming));
            InstanceHolder0509.Call(ref program.m_irfast_options.m_bits, InstanceHolder0484.Invoke(programming));
            SelfHolder37.Call(ref program.m_irfast_options.m_bits, SingletonHolder0602.Invoke(programming));
            SingletonHolder0993.Call(ref program.m_poll_time, Marker006.Invoke(programming));
            // When this check returns true, the client code is set to 0 and the conversion is
            // never attempted.
            if (SingletonHolder054.Call(InstanceHolder0904.Invoke(programming)))
            {
                program.m_client_code = 0u;
            }
            else
            {
                // The conversion is called with a second argument of 16. Any exception it throws
                // is swallowed and the code falls back to 0, so a value the call rejects does not
                // stop the program from being returned.
                try
                {
                    program.m_client_code = StaticHolder1343.Call(InstanceHolder0904.Invoke(programming), 16);
                }
                catch (Exception)
                {
                    program.m_client_code = 0u;
                }
            }
            return program;
        }

        /// <summary>
        /// Writes a NemTek controller program into the programming object. The request supplies the
        /// context that input and module entities are recreated against.
        /// </summary>
        private void WriteNemTekProgram(ref CT_NEMTEKP_T program, NemTekCTProgramming programming, ControllerWriteBase request)
        {
            // The stored m_ip_address passes through a chain of conversions before assignment;
            // ReadNemTekProgram fills that field with GetCrc.
            BasaltTrellis.Invoke(programming, StringBuilderReader.Invoke(InstanceHolder13411.Call(Singleton022.Call(program.m_ip_address))));
            StaticSelfHolder119.Invoke(programming, program.m_port);
            ProtectedSingleton031.Invoke(programming, converter.CreateEntity<INPUT_T, Input>(InstanceHolder0772.Invoke(request), program.m_online_input));
            // Writes one setting per energizer map slot, up to the count the map reports. The
            // property name is the resource prefix plus a 1-based number, so slot 0 is written
            // under number 1 and slot 3 under number 4.
            int i = 0;
            int num;
            while (i < StaticHolder087.Call(ref program.m_energizer_map))
            {
                var target = programming;
                string prefix = ResourceStrings.GetString(6485);
                // num is a separate variable because it is passed by ref to the numbering call.
                num = i + 1;
                SingletonHolder114.Call(target, SingletonHolder0342.Call(prefix, Sentinel1062.Call(ref num)), converter.CreateControllerEntity<VirtualModule>(InstanceHolder0772.Invoke(request), Holder086.Call(StaticHolder037.Call(ref program.m_energizer_map, i))));
                i++;
            }
            // Same pattern for the I/O card map with its own resource prefix. The num variable
            // from the first loop is reused.
            int j = 0;
            while (j < StaticHolder087.Call(ref program.m_iocard_map))
            {
                var target2 = programming;
                string prefix2 = ResourceStrings.GetString(6504);
                num = j + 1;
                SingletonHolder114.Call(target2, SingletonHolder0342.Call(prefix2, Sentinel1062.Call(ref num)), converter.CreateControllerEntity<VirtualModule>(InstanceHolder0772.Invoke(request), Holder086.Call(StaticHolder037.Call(ref program.m_iocard_map, j))));
                j++;
            }
        }

        /// <summary>
        /// Counterpart of WriteNemTekProgram: builds the NemTek program from the programming
        /// object, starting from the task's existing value.
        /// </summary>
        private CT_NEMTEKP_T ReadNemTekProgram(NemTekCTProgramming programming, ref CTASKP_T task)
        {
            CT_NEMTEKP_T program = task.m_prog.m_nemtek_prog;
            program.m_ip_address = GetCrc(ProtectedSingleton092.Invoke(programming));
            program.m_port = Sentinel0723.Invoke(programming);
            program.m_online_input = converter.ConvertEntity<INPUT_T, Input>(Sentinel0832.Invoke(programming));
            int i = 0;
            int num;
            while (i < StaticHolder087.Call(ref program.m_energizer_map))
            {
                // Each slot receives the byte id of the module stored under the 1-based property
                // name, so property number i+1 lands at map index i; for example, the module under
                // number 2 goes into slot 1.
                ref MOD_RECORD_T_ctask__COMPLEXARRAY_32 reference = ref program.m_energizer_map;
                int index = i;
                var session = converter;
                var source = programming;
                string prefix = ResourceStrings.GetString(6485);
                num = i + 1;
                InstanceHolder11711.Call(ref reference, index, InstanceHolder0735.Call(session.ToByteId(PropertyUtil.GetDynamic<VirtualModule>(source, SingletonHolder0342.Call(prefix, Sentinel1062.Call(ref num))))));
                i++;
            }
            int j = 0;
            while (j < StaticHolder087.Call(ref program.m_iocard_map))
            {
                // Mirrors the energizer loop for the I/O card map, using the same property
                // numbering.
                ref MOD_RECORD_T_ctask__COMPLEXARRAY_32 reference2 = ref program.m_iocard_map;
                int index2 = j;
                var session2 = converter;
                var source2 = programming;
                string prefix2 = ResourceStrings.GetString(6504);
                num = j + 1;
                InstanceHolder11711.Call(ref reference2, index2, InstanceHolder0735.Call(session2.ToByteId(PropertyUtil.GetDynamic<VirtualModule>(source2, SingletonHolder0342.Call(prefix2, Sentinel1062.Call(ref num))))));
                j++;
            }
            return program;
        }


        /// <summary>
        /// Writes a ModBus controller program into the programming object. The serial settings are
        /// passed to ApplyRs232Settings together with the programming object's current serial
        /// value, and the result is assigned back.
        /// </summary>
        private void WriteModBusProgram(ref CT_MODBUSP_T program, ModBusCTProgramming programming, ControllerWriteBase request)
        {
            SingletonHolder101.Invoke(programming, StringBuilderReader.Invoke(InstanceHolder13411.Call(Singleton022.Call(program.m_ip_address))));
            Sentinel0503.Invoke(programming, program.m_port);
            SingletonHolder06.Invoke(programming, converter.CreateEntity<INPUT_T, Input>(InstanceHolder0772.Invoke(request), program.m_online_input));
            StaticHolder0632.Invoke(programming, ApplyRs232Settings(program.m_rs232, InstanceHolder0454.Invoke(programming)));
            StaticHolder1213.Invoke(programming, Sentinel0542.Call(ref program.m_poll_time));
            StaticSelfHolder105.Invoke(programming, Sentinel0542.Call(ref program.m_slave_timeout));
            // m_mode is cast to Enum so it can be handed to the converter's generic GetEnumValue
            // for the CommsMode type.
            ValueHolder113.Invoke(programming, converter.GetEnumValue<ModBusCTProgramming.CommsMode>((Enum)program.m_mode));
        }

        /// <summary>
        /// Builds the ModBus program from the task's existing value. Poll time and slave timeout go
        /// through the same ref setter, which pairs with the Sentinel0542 getter used in
        /// WriteModBusProgram.
        /// </summary>
        private CT_MODBUSP_T ReadModBusProgram(ModBusCTProgramming programming, ref CTASKP_T task)
        {
            CT_MODBUSP_T program = task.m_prog.m_modbus_prog;
            program.m_ip_address = GetCrc(InstanceHolder0238.Invoke(programming));
            program.m_port = InstanceHolder0762.Invoke(programming);
            program.m_online_input = converter.ConvertEntity<INPUT_T, Input>(BasaltCrest.Invoke(programming));
            program.m_rs232 = ToRs232Parameters(InstanceHolder0454.Invoke(programming));
            SingletonHolder1352.Call(ref program.m_poll_time, Sentinel015.Invoke(programming));
            SingletonHolder1352.Call(ref program.m_slave_timeout, Sentinel0553.Invoke(programming));
            program.m_mode = converter.GetEnumValue<MODBUS_MODE_T>(SingletonHolder303.Invoke(programming));
            return program;
        }

        /// <summary>
        /// Writes a fire panel program: online input, serial settings, heartbeat timeout and panel
        /// type. It has no address or port, unlike the NemTek and ModBus writers.
        /// </summary>
        private void WriteFirePanelProgram(ref CT_FIREPANELP_T program, FirePanelCTProgramming programming, ControllerWriteBase request)
        {
            SingletonHolder0673.Invoke(programming, converter.CreateEntity<INPUT_T, Input>(InstanceHolder0772.Invoke(request), program.m_online_input));
            SingletonHolder0273.Invoke(programming, ApplyRs232Settings(program.m_rs232, Marker044.Invoke(programming)));
            SingletonHolder1126.Invoke(programming, Sentinel0542.Call(ref program.m_heartbeat_timeout));
            // m_type is cast to Enum for the same generic conversion used for the ModBus mode.
            InstanceHolder0549.Invoke(programming, converter.GetEnumValue<FirePanelCTProgramming.FirePanelType>((Enum)program.m_type));
        }

        /// <summary>
        /// Builds the fire panel program from the task's existing value, reading the same four
        /// settings that WriteFirePanelProgram writes.
        /// </summary>
        private CT_FIREPANELP_T ReadFirePanelProgram(FirePanelCTProgramming programming, ref CTASKP_T task)
        {
            CT_FIREPANELP_T program = task.m_prog.m_firepanel_prog;
            program.m_online_input = converter.ConvertEntity<INPUT_T, Input>(StaticHolder0842.Invoke(programming));
            // Both this method and WriteFirePanelProgram read the serial settings through
            // Marker044.
            program.m_rs232 = ToRs232Parameters(Marker044.Invoke(programming));
            SingletonHolder1352.Call(ref program.m_heartbeat_timeout, StaticHolder139.Invoke(programming));
            program.m_type = converter.GetEnumValue<FIREPANEL_TYPE_T>(SelfHolder048.Invoke(programming));
            return program;
        }

    }
}
