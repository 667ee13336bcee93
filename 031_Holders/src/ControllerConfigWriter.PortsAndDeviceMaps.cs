/*
 * Converts configuration between Integriti objects and the controller's fixed-layout structs for
 * modems, reader and door device maps, RS-232 serial settings, TCP options and EN32 pin groups.
 * Most settings have a pair of methods, one building a struct from an object and one filling an
 * object from a struct, and every pair goes through the shared converter field for enum and entity
 * translation. Device addresses are packed into one byte: the upper field shifted into the high
 * nibble and the lower field kept in the low nibble. The write methods walk the incoming map by
 * index and address the module's existing Readers or DoorHoles slot with the same index.
 */
using System;
using System.Linq;
using System.Text;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        /// <summary>
        /// Translates an Integriti modem to the controller's modem parameters.
        /// </summary>
        /// <param name="modem">Modem instance from the Integriti system.</param>
        /// <param name="SerialPortName">Name reported when the modem has no phone number.</param>
        private IMODEMP_T BuildModemParameters(IModem modem, string SerialPortName)
        {
            // Starts from the default struct, so a null modem yields a struct whose fields are all
            // zero and no warning is raised.
            IMODEMP_T modem_t_var = default;

            if (modem == null)
            {
                return modem_t_var;
            }

            // A modem with no phone numbers only raises a warning; the dial limits and options
            // below are still copied.
            if (modem.PhoneNumber1 == null && modem.PhoneNumber2 == null)
            {
                ReportAlert(ErrorType.Warning, string.Format(ResourceStrings.GetString(5890), SerialPortName));
            }

            if (modem.PhoneNumber1 != null)
            {
                // Phone number 1 goes into slot 0 of m_tel_num and phone number 2 into slot 1,
                // each converted to the controller's pair format.
                SingletonHolder80.Apply(ref modem_t_var.m_tel_num, 0, QPairConverter.ToQPairT(modem.PhoneNumber1));
            }

            if (modem.PhoneNumber2 != null)
            {
                SingletonHolder80.Apply(ref modem_t_var.m_tel_num, 1, QPairConverter.ToQPairT(modem.PhoneNumber2));
            }

            // The byte casts keep only the low 8 bits in an unchecked context, so values above 255
            // wrap.
            modem_t_var.m_max_online_time = (byte)modem.MaxOnlineTime;
            modem_t_var.m_max_attempts = (byte)modem.MaxDialAttempts;
            modem_t_var.m_dial_options.BlindDial = modem.DumbDial;
            modem_t_var.m_dial_options.PulseDial = modem.Decadic;
            modem_t_var.m_dial_options.SpeakerEnabled = modem.LongPace;

            return modem_t_var;
        }

        /// <summary>
        /// Translates the door module's readers to a reader device map.
        /// </summary>
        private TArray ReadReaderMap<TArray>(IDoorAccessModule ddm) where TArray : IMatrixComplexArray<READER_DEVICE_MAP_T>, new()
        {
            // The array's size comes from its own constructor, so it must hold at least as many
            // entries as the module has readers.
            TArray result = new TArray();

            for (int i = 0; i < ddm.Readers.Count; i++)
            {
                READER_DEVICE_MAP_T newReader = new READER_DEVICE_MAP_T();
                Reader reader = ddm.Readers[i];

                // The reader type is translated to the controller enum before the address, which
                // depends on the concrete reader class.
                newReader.m_type = converter.GetEnumValue<READER_DEVICES_T>(reader.ReaderType);

                NumberedReaderBase numbered = reader as NumberedReaderBase;
                UnibusReader unibus = reader as UnibusReader;
                SiferReader sifer = reader as SiferReader;

                // Numbered readers store their reader number directly, Unibus readers pack two
                // fields, and Sifer readers are written with address 0.
                if (numbered != null)
                {
                    newReader.m_address = (byte)numbered.ReaderNumber;
                }
                else if (unibus != null)
                {
                    // Example: AddressUpper 2 and AddressLower 5 give (2 << 4) + 5 = 37 (0x25); an
                    // upper value above 15 is lost when cast to byte.
                    newReader.m_address = (byte)((unibus.AddressUpper << 4) + unibus.AddressLower);
                }
                else if (sifer != null)
                {
                    newReader.m_address = 0;
                }

                result[i] = newReader;
            }

            return result;
        }

        /// <summary>
        /// Translates the door module's door hardware to a door device map.
        /// </summary>
        private TArray ReadDoorMap<TArray>(IDoorAccessModule ddm) where TArray : IMatrixComplexArray<DOOR_DEVICE_MAP_T>, new()
        {
            TArray result = new TArray();

            // One map entry is written per door hardware slot, in the same order as DoorHoles.
            for (int i = 0; i < ddm.DoorHoles.Count; i++)
            {
                DOOR_DEVICE_MAP_T newDoor = new DOOR_DEVICE_MAP_T();
                DoorHardwareOptions doorHardware = ddm.DoorHoles[i];

                newDoor.m_type = converter.GetEnumValue<DOOR_DEVICES_T>(doorHardware.DoorHardwareType);

                // Only Unibus door modules pack AddressUpper into the high nibble; every other
                // hardware type stores DeviceAddress as the whole byte.
                if (doorHardware.DoorHardwareType == DoorHardwareType.UnibusDoorModule)
                {
                    newDoor.m_address = (byte)((doorHardware.AddressUpper << 4) + doorHardware.DeviceAddress);
                }
                else
                {
                    newDoor.m_address = (byte)doorHardware.DeviceAddress;
                }

                result[i] = newDoor;
            }

            return result;
        }

        /// <summary>
        /// Loads reader types onto the door module.
        /// </summary>
        private void WriteReaderMap(IMatrixComplexArray<READER_DEVICE_MAP_T> modules, IDoorAccessModule ddm)
        {            
            // Loops over the incoming map and indexes ddm.Readers with the same i, so the module
            // needs at least modules.Count readers.
            for (int i = 0; i < modules.Count; i++)
            {
                var conversionTables = converter;
                READER_DEVICE_MAP_T reader = modules[i];
                ReaderHardwareType reader_type = conversionTables.GetEnumValue<ReaderHardwareType>(reader.m_type);
                Reader dest_reader = ddm.Readers[i];

                // A reader is replaced only when its type differs; a matching reader keeps its
                // other settings and just gets its address updated.
                if (dest_reader.ReaderType != reader_type)
                {
                    dest_reader = Reader.CreateReader(reader_type);

                    ddm.Readers[i] = dest_reader;
                }

                // Readers that are neither numbered nor Unibus, such as Sifer readers, get no
                // address written back.
                if (dest_reader is NumberedReaderBase numberedReaderBase)
                {
                    numberedReaderBase.ReaderNumber = reader.m_address;
                }
                else if (dest_reader is UnibusReader unibusROB)
                {
                    // Reverses the packing in ReadReaderMap: 0x25 gives AddressUpper 2 and
                    // AddressLower 5.
                    unibusROB.AddressUpper = (reader.m_address & 0xF0) >> 4;
                    unibusROB.AddressLower = reader.m_address & 0x0F;
                }
            }
        }

        /// <summary>
        /// Loads door types onto the door module.
        /// </summary>
        private void WriteDoorMap(IMatrixComplexArray<DOOR_DEVICE_MAP_T> modules, IDoorAccessModule ddm)
        {
            for (int i = 0; i < modules.Count; i++)
            {
                // Door slots are never replaced; the existing DoorHardwareOptions object has its
                // type and address changed in place.
                DoorHardwareOptions dest_door = ddm.DoorHoles[i];
                dest_door.DoorHardwareType = converter.GetEnumValue<DoorHardwareType>(modules[i].m_type);

                //Dual Drop door ex need address upper and lower, all other hardware will use a different method
                if(modules[i].m_type == DOOR_DEVICES_T.DOOREXDUALDROP)
                {
                    dest_door.AddressUpper = (modules[i].m_address & 0xF0) >> 4;
                    dest_door.DeviceAddress = modules[i].m_address & 0x0F;
                }
                else
                {
                    dest_door.DeviceAddress = modules[i].m_address;
                }
            }
        }

        /// <summary>
        /// Fills destinationObject when one is given, keeping any properties not set here, and
        /// otherwise creates a new Rs232.
        /// </summary>
        private Rs232 ApplyRs232Settings(RS232P_T rs_serial, Rs232 destinationObject)
        {
            Rs232 targetArg = destinationObject ?? new Rs232();
            targetArg.Channel = converter.GetEnumValue<SerialChannel>(rs_serial.m_port);
            targetArg.BaudRate = converter.GetEnumValue<BaudRate>(rs_serial.m_baud_rate);
            targetArg.SerialDataBits = converter.GetEnumValue<SerialDataBits>((RS232_DATA_BITS_T)Memory.Get<byte>(ref rs_serial.m_rsp.m_opts));
            // Stop bits come from flag 16 of m_opts: set means two stop bits, clear means one.
            targetArg.SerialStopBits = Memory.CheckFlag(ref rs_serial.m_rsp.m_opts, 16) ? SerialStopBits.Bits2 : SerialStopBits.Bits1;

            // Flag 32 of m_opts marks parity as enabled; when it is clear the parity value in
            // m_opts is ignored and None is used.
            if (Memory.CheckFlag(ref rs_serial.m_rsp.m_opts, 32))
            {
                targetArg.SerialParity = converter.GetEnumValue<SerialParity>((RS232_PARITY_T)Memory.Get<byte>(ref rs_serial.m_rsp.m_opts));
            }
            else
            {
                targetArg.SerialParity = SerialParity.None;
            }

            return targetArg;
        }

        /// <summary>
        /// Builds the serial struct from an Rs232 object, starting from a zeroed struct so unset
        /// option bits stay clear.
        /// </summary>
        private RS232P_T ToRs232Parameters(Rs232 sdso)
        {
            RS232P_T result = default;

            result.m_baud_rate = converter.GetEnumValue<BAUD_RATES_T>(sdso.BaudRate);
            result.m_port = converter.GetEnumValue<CHANNELS_T>(sdso.Channel);
            Memory.Set(ref result.m_rsp.m_opts, (ushort)converter.GetEnumValue<RS232_DATA_BITS_T>(sdso.SerialDataBits));
            // Any stop-bit value other than 0 sets the stop-bit option.
            Memory.Set(ref result.m_rsp.m_opts, (uint)sdso.SerialStopBits != 0);

            // Parity None only writes the enable option as false; any other parity also writes the
            // converted parity value.
            if (sdso.SerialParity == SerialParity.None)
            {
                Memory.Set(ref result.m_rsp.m_opts, value: false);
            }
            else
            {
                Memory.Set(ref result.m_rsp.m_opts, value: true);
                Memory.Set(ref result.m_rsp.m_opts, (ushort)converter.GetEnumValue<RS232_PARITY_T>(sdso.SerialParity));
            }

            return result;
        }

        /// <summary>
        /// Fills destinationObject when one is given, otherwise a new TCPOptions, so a reused
        /// object keeps properties not listed here.
        /// </summary>
        private TCPOptions ApplyTcpOptions(TCP_OPTS_T tcp_serial, Controller controller, TCPOptions destinationObject)
        {
            TCPOptions newDestination = destinationObject ?? new TCPOptions();

            // The stored 32-bit address is converted to bytes and then to a string before
            // TranslateIPAddressFrom turns it into the IP address.
            newDestination.IPAddress = TranslateIPAddressFrom(Memory.ToString(Memory.Convert32To8(tcp_serial.m_address)));
            newDestination.Port = tcp_serial.m_port;
            // The DNS record is read as a 32-bit number and resolved to a global DNSName entity
            // through the converter.
            newDestination.DnsName = converter.CreateGlobalEntity<DNSName>(Memory.ToUInt32(tcp_serial.m_dns_record));
            newDestination.TcpMode = converter.GetEnumValue<TcpMode>(tcp_serial.m_mode);
            newDestination.Retries = tcp_serial.m_retries;
            // Both timeouts are stored in the controller's time format and turned into TimeSpan
            // values here; ToTcpOptionsStruct writes them back with Set.
            newDestination.ConnectionTimeout = tcp_serial.m_connect_timeout.ToTimeSpan();
            newDestination.ConnectAttemptTimeout = tcp_serial.m_timeout.ToTimeSpan();

            return newDestination;
        }

        private TCP_OPTS_T ToTcpOptionsStruct(TCPOptions sdso)
        {
            TCP_OPTS_T result = default;

            result.m_address = GetCrc(sdso.IPAddress);
            // The DNS name's global entity number is cast to a byte before the record is created,
            // so numbers above 255 wrap.
            result.m_dns_record = Memory.CreateRecord((byte)converter.GetGlobalEntityNumber(sdso.DnsName));
            result.m_port = sdso.Port;
            result.m_mode = converter.GetEnumValue<TCP_MODE_T>(sdso.TcpMode);
            result.m_retries = sdso.Retries;
            result.m_connect_timeout.Set(sdso.ConnectionTimeout);
            result.m_timeout.Set(sdso.ConnectAttemptTimeout);

            return result;
        }

        private EN32PinGroup ApplyEn32PinGroup(EN32PIN_GROUP_T en32pg_core, Controller controller, EN32PinGroup destinationObject)
        {
            // Fills destinationObject when one is given, otherwise a new EN32PinGroup.
            EN32PinGroup group = destinationObject ?? new EN32PinGroup();

            // The pin map is filled through group.PinMap rather than assigned, so the group's
            // existing PinMap object receives the unpacked bits.
            StateBitMapping.UnpackCommsTaskPinMap(group.PinMap, en32pg_core.m_pin_map);
            group.VerifyGroup = en32pg_core.m_verify_group;
            // Auxiliary and input references are resolved against the given controller, turning
            // the struct's numbers into entity objects.
            group.StartAux = converter.CreateEntity<AUX_T, Auxiliary>(controller, en32pg_core.m_start_aux);
            group.TestAux = converter.CreateEntity<AUX_T, Auxiliary>(controller, en32pg_core.m_ATS_test);
            group.StatusInput = converter.CreateEntity<INPUT_T, Input>(controller, en32pg_core.m_line_fault);
            group.SinglePathFault = converter.CreateEntity<INPUT_T, Input>(controller, en32pg_core.m_single_path_fault);
            group.DualPathFault = converter.CreateEntity<INPUT_T, Input>(controller, en32pg_core.m_dual_path_fault);

            return group;
        }

        private EN32PIN_GROUP_T ToEn32PinGroupStruct(EN32PinGroup sdso)
        {
            EN32PIN_GROUP_T result = default;

            // Packs the pin map and converts each entity reference back to its controller number,
            // mirroring ApplyEn32PinGroup field by field.
            StateBitMapping.PackCommsTaskPinMap(ref result.m_pin_map, sdso.PinMap);
            result.m_verify_group = sdso.VerifyGroup;
            result.m_start_aux = converter.ConvertEntity<AUX_T, Auxiliary>(sdso.StartAux);
            result.m_ATS_test = converter.ConvertEntity<AUX_T, Auxiliary>(sdso.TestAux);
            result.m_line_fault = converter.ConvertEntity<INPUT_T, Input>(sdso.StatusInput);
            result.m_single_path_fault = converter.ConvertEntity<INPUT_T, Input>(sdso.SinglePathFault);
            result.m_dual_path_fault = converter.ConvertEntity<INPUT_T, Input>(sdso.DualPathFault);

            return result;
        }
    }
}
