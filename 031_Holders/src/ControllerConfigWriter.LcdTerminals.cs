/*
 * Translates LCD terminal programming between the packed LT_MODP_T structure and the LCDTerminal
 * database object, in both directions. ApplyProgramBlocks decodes the structure from the request's
 * bytes, finds or creates the terminal, copies each block (q-pairs, LLF and LGF soft keys,
 * lockout, display modes, reader, door, areas, broadcast messages, bank EOL) onto it and appends
 * it to the caller's list. BuildProgramBlocks reads the current terminal from the shared
 * converter, fills a default structure from the same properties in roughly the same order,
 * serializes it into a new job and queues that job on the converter. Both methods rely on the
 * converter field.
 */
#pragma warning restore SA1402
namespace Holders
{
    #pragma warning disable 168

    using System;
    
    public sealed partial class ControllerConfigWriter
    {
        #region Private Methods
        /// <summary>
        /// Translate HostObject format into the ModelFormat LCDTerminal
        /// </summary>
        /// <param name="request">The ControllerWriteBase containing the binary of the Terminal Configuration.</param>
        /// <param name="objects">The list that receives the translated objects.</param>
        /// <returns>
        /// The result of the translation
        /// </returns>
        private ControllerConfigWriter.SyncResult ApplyProgramBlocks(ControllerWriteBase request, System.Collections.Generic.List<IXLAVO.ORM.DBObject> objects)
        {
            // The structure is decoded from offset 0 of the buffer that Sentinel0362 returns for
            // the request, so that buffer must hold a full LT_MODP_T.
            IXLAVO.Integriti.IntegritiPlatformDefinitions.LT_MODP_T modp = IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.FromBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.LT_MODP_T>(Sentinel0362.Invoke(request), 0);
            // This automatically creates the OSL object from the NM
            IXLAVO.Integriti.DbObjects.LCDTerminal terminal = this.FindOrCreate<IXLAVO.Integriti.DbObjects.LCDTerminal>(request);

            // Property Mapping
            ApplyLanModuleSettings(modp.m_np, terminal);
            // UpdateQPairs merges the fixed m_lcd_qpair array into the terminal's existing q-pair
            // list, using the value InstanceHolder0772 gives for the request, and the result
            // replaces the list; BuildProgramBlocks walks this same list back into the array.
            Sentinel1252.Invoke(terminal, QPairConverter.UpdateQPairs<IXLAVO.Integriti.DbObjects.TerminalQPair>(SingletonHolder1312.Invoke(terminal), (System.Collections.Generic.IEnumerable<IXLAVO.Integriti.IntegritiPlatformDefinitions.QPAIR_T>)modp.m_lcd_qpair, InstanceHolder0772.Invoke(request), converter));
            // Each of these five calls reads one value out of the m_llf block and passes it to a
            // terminal setter; BuildProgramBlocks writes the same block back with five matching
            // calls.
            SingletonHolder47.Invoke(terminal, LlfAccessor1.Apply(ref modp.m_llf));
            ProtectedSingleton068.Invoke(terminal, SelfHolder0492.Apply(ref modp.m_llf));
            InstanceHolder0635.Invoke(terminal, StaticSelfHolder009.Apply(ref modp.m_llf));
            InstanceHolder1216.Invoke(terminal, SingletonHolder0112.Apply(ref modp.m_llf));
            TerminalAccessor1.Invoke(terminal, InstanceHolder10111.Apply(ref modp.m_llf));
            // Fourteen values come from the m_lgf block here, matching the fourteen writes into
            // m_lgf in BuildProgramBlocks.
            Sentinel0143.Invoke(terminal, CedarCrest.Apply(ref modp.m_lgf));
            SelfHolder1072.Invoke(terminal, Holder080.Apply(ref modp.m_lgf));
            InstanceHolder081.Invoke(terminal, Sentinel1012.Apply(ref modp.m_lgf));
            TerminalAccessor2.Invoke(terminal, InstanceHolder0473.Apply(ref modp.m_lgf));
            TerminalAccessor3.Invoke(terminal, StaticHolder1113.Apply(ref modp.m_lgf));
            Sentinel0683.Invoke(terminal, InstanceHolder1206.Apply(ref modp.m_lgf));
            Sentinel1102.Invoke(terminal, StaticHolder1013.Apply(ref modp.m_lgf));
            InstanceHolder252.Invoke(terminal, InstanceHolder0934.Apply(ref modp.m_lgf));
            SingletonHolder1322.Invoke(terminal, InstanceHolder0996.Apply(ref modp.m_lgf));
            SingletonHolder1005.Invoke(terminal, StaticHolder0403.Apply(ref modp.m_lgf));
            InstanceHolder0459.Invoke(terminal, SelfHolder1062.Apply(ref modp.m_lgf));
            SelfHolder004.Invoke(terminal, SharedSingletonHolder67.Apply(ref modp.m_lgf));
            InstanceHolder0089.Invoke(terminal, Singleton091.Apply(ref modp.m_lgf));
            InstanceHolder0279.Invoke(terminal, SelfHolder33.Apply(ref modp.m_lgf));
            // The attempt count is copied as is, but the lockout time goes through Sentinel0962;
            // the reverse path uses SingletonHolder0993 for this time field and for the obsolete
            // attempt-time field.
            InstanceHolder1029.Invoke(terminal, modp.m_lockout_attempts);
            StaticHolder018.Invoke(terminal, Sentinel0962.Apply(ref modp.m_lockout_time));

            // converter.GetEnumValue maps the platform enum to the database enum;
            // BuildProgramBlocks maps it back with the same method and the platform type
            // LT_IDLE_DISPLAY_T.
            SelfHolder106.Invoke(terminal, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.LCDTerminal.LCDTerminalIdleDisplay>((System.Enum)modp.m_idle_mode));

            // Same enum mapping as above, for the programmed LED mode; the reverse uses
            // LT_LED_PROG_T.
            UmberRelay.Invoke(terminal, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.LCDTerminal.LCDTerminalLEDMode>((System.Enum)modp.m_led_mode_prog));

            // EXT_READER
            Holder087.Invoke(terminal, BuildReader(InstanceHolder0772.Invoke(request), modp.m_rdr, default(System.Nullable<IXLAVO.Integriti.IntegritiPlatformDefinitions.EXT_READER_PROG_T>), IXLAVO.Integriti.IntegritiPlatformDefinitions.READER_DEVICES_T.LT_ON_LT, session, SingletonHolder992.Invoke(terminal)));

            // DOOR
            TerminalAccessor4.Invoke(terminal, converter.CreateControllerEntity<IXLAVO.Integriti.DbObjects.Door>(InstanceHolder0772.Invoke(request), SingletonHolder0510.Apply(modp.m_door_prog.m_door)));
            // Both calls target the object EmberRidge returns for the terminal, each with a
            // different value taken from the door program's m_dpg block.
            InstanceHolder04810.Invoke(EmberRidge.Invoke(terminal), Sentinel1193.Apply(ref modp.m_door_prog.m_dpg));
            InstanceHolder04810.Invoke(EmberRidge.Invoke(terminal), InstanceHolder0475.Apply(ref modp.m_door_prog.m_dpg));

            // A third value from m_dpg is set on the terminal itself rather than on the EmberRidge
            // object; BuildProgramBlocks writes it back into m_dpg after BuildDoorProgram has
            // filled the door program.
            InstanceHolder0912.Invoke(terminal, Sentinel53.Apply(ref modp.m_door_prog.m_dpg));

            // AALIST
            TerminalAccessor5.Invoke(terminal, converter.CreateGlobalEntity<IXLAVO.Integriti.DbObjects.AreaList>(InstanceHolder0188.Apply(modp.m_aalist.m_num)));

            // AAREA
            SingletonHolder383.Invoke(terminal, converter.CreateControllerEntity<IXLAVO.Integriti.DbObjects.Area>(InstanceHolder0772.Invoke(request), AlderAnchor.Apply(modp.m_aarea)));

            // Arrow mode uses the same enum mapping; the reverse uses LT_ARROW_MODE_T.
            ProtectedSingleton144.Invoke(terminal, converter.GetEnumValue<IXLAVO.Integriti.DbObjects.LCDTerminal.ArrowMode>((System.Enum)modp.m_arrow_mode));

            // Five values are read from the broadcast display block; BuildProgramBlocks writes
            // five back with matching calls.
            InstanceHolder0882.Invoke(terminal, SingletonHolder017.Apply(ref modp.m_bcast_display));
            InstanceHolder132.Invoke(terminal, StaticHolder1192.Apply(ref modp.m_bcast_display));
            InstanceHolder0302.Invoke(terminal, Holder062.Apply(ref modp.m_bcast_display));
            ProtectedSingleton100.Invoke(terminal, InstanceHolder0849.Apply(ref modp.m_bcast_display));
            SingletonHolder0123.Invoke(terminal, BroadcastAccessor1.Apply(ref modp.m_bcast_display));

            // Message categories are unpacked into the object Sentinel059 returns for the terminal
            // instead of being assigned, and PackMessageCategory reverses this from the same
            // object.
            StateBitMapping.UnpackMessageCategory(Sentinel059.Invoke(terminal), modp.m_msg_category);

            // The obsolete attempt-time field is still read, through the same Sentinel0962
            // conversion as the lockout time.
            SingletonHolder1362.Invoke(terminal, Sentinel0962.Apply(ref modp.m_attempt_time_OBSOLETE_V_4_0_1));

            // The bank EOL number taken from m_bank_eol is resolved as a global entity, not one
            // scoped to the controller.
            StaticHolder068.Invoke(terminal, converter.CreateGlobalEntity<IXLAVO.Integriti.DbObjects.EndOfLine>(BankEolAccessor.Apply(modp.m_bank_eol)));

            // Default objects
            SingletonHolder993.Invoke(objects, terminal);

            // Success is returned on every path through this method.
            return ControllerConfigWriter.SyncResult.Success;
        }

        /// <summary>
        /// Translate NM format into the HostObject format LCDTerminal
        /// </summary>
        private void BuildProgramBlocks()
        {
            // This gives us the current state of the object in the form of the actual type (subclass), rather than the generic parent system device.
            IXLAVO.Integriti.DbObjects.LCDTerminal terminal = (IXLAVO.Integriti.DbObjects.LCDTerminal)(object)EntityReader.Invoke(converter);

            // M3 System Class
            ControllerWriteRequest job = CreateDefaultJob();

            // M3 System Structure
            IXLAVO.Integriti.IntegritiPlatformDefinitions.LT_MODP_T modp = this.CreateDefault<IXLAVO.Integriti.IntegritiPlatformDefinitions.LT_MODP_T>((IXLAVO.Integriti.DbObjects.ControllerEntity)terminal);

            // Property Mapping
            modp.m_np = BuildModuleProgram(terminal);

            // READER_MAP
            modp.m_lcd_qpair = default(IXLAVO.Integriti.IntegritiPlatformDefinitions.QPAIR_T_modprog__COMPLEXARRAY_6);
            // The count is read again from the terminal's q-pair list on each pass, and entries
            // are copied in list order.
            for (int ind = 0; ind < DataMarker.Invoke(SingletonHolder1312.Invoke(terminal)); ind++)
            {
                IXLAVO.Integriti.DbObjects.QPair qp = StaticHolder058.Invoke(SingletonHolder1312.Invoke(terminal), ind);
                // SelfHolder067 gives the number of slots in the fixed array. If it reports 4 and
                // the terminal holds 6 q-pairs, indices 0 to 3 are copied, index 4 raises the
                // alert, and the last two pairs are left out of the job.
                if (ind >= SelfHolder067.Apply(ref modp.m_lcd_qpair))
                {
                    // The alert gives both the terminal's q-pair count and the array capacity, and
                    // is raised at most once because the loop stops right after it.
                    ReportAlert(IXLAVO.Integriti.DbObjects.ErrorType.LanguageDatabase, ExceptionMessageFactory.Format(ResourceStrings.GetString(10520), DataMarker.Invoke(SingletonHolder1312.Invoke(terminal)), SelfHolder067.Apply(ref modp.m_lcd_qpair)));
                    break;
                }

                // Each QPair is converted to the platform QPAIR_T and stored at the same index it
                // had in the list.
                IXLAVO.Integriti.IntegritiPlatformDefinitions.QPAIR_T qp_t = QPairConverter.ToQPairT(qp);
                SingletonHolder1285.Apply(ref modp.m_lcd_qpair, ind, qp_t);
            }

            // M3 LLF Soft Key Mappings
            SharedSingletonHolder115.Apply(ref modp.m_llf, Holder030.Invoke(terminal));
            // The LLF block starts from CreateDefault and then receives five soft key values, the
            // inverse of the five reads in ApplyProgramBlocks.
            Marker037.Apply(ref modp.m_llf, StaticSelfHolder134.Invoke(terminal));
            SharedSingletonHolder84.Apply(ref modp.m_llf, InstanceHolder0784.Invoke(terminal));
            StaticSelfHolder090.Apply(ref modp.m_llf, InstanceHolder1326.Invoke(terminal));
            InstanceHolder00910.Apply(ref modp.m_llf, StaticSelfHolder028.Invoke(terminal));

            // M3 LGF Soft Key Mappings
            SelfHolder141.Apply(ref modp.m_lgf, RouteToken.Invoke(terminal));
            // The LGF block receives fourteen soft key values, matching the fourteen reads in
            // ApplyProgramBlocks.
            SingletonHolder0653.Apply(ref modp.m_lgf, InstanceHolder10411.Invoke(terminal));
            Sentinel15.Apply(ref modp.m_lgf, InstanceHolder07110.Invoke(terminal));
            SelfHolder0342.Apply(ref modp.m_lgf, StaticSelfHolder051.Invoke(terminal));
            InstanceHolder1284.Apply(ref modp.m_lgf, SingletonHolder1056.Invoke(terminal));
            InstanceHolder097.Apply(ref modp.m_lgf, InstanceHolder1432.Invoke(terminal));
            Sentinel130.Apply(ref modp.m_lgf, Sentinel9.Invoke(terminal));
            Holder008.Apply(ref modp.m_lgf, SelfHolder0312.Invoke(terminal));
            LgfAccessor1.Apply(ref modp.m_lgf, InstanceHolder0315.Invoke(terminal));
            Sentinel59.Apply(ref modp.m_lgf, InstanceHolder0519.Invoke(terminal));
            SelfHolder0272.Apply(ref modp.m_lgf, Holder063.Invoke(terminal));
            LgfAccessor2.Apply(ref modp.m_lgf, Sentinel0783.Invoke(terminal));
            StaticHolder059.Apply(ref modp.m_lgf, StaticHolder0093.Invoke(terminal));
            SingletonHolder060.Apply(ref modp.m_lgf, Sentinel14.Invoke(terminal));

            // Badging Lockout
            modp.m_lockout_attempts = SingletonHolder0352.Invoke(terminal);
            // Lockout time is converted by SingletonHolder0993, the write-side partner of
            // Sentinel0962.
            SingletonHolder0993.Apply(ref modp.m_lockout_time, InstanceHolder0404.Invoke(terminal));
            modp.m_idle_mode = converter.GetEnumValue<IXLAVO.Integriti.IntegritiPlatformDefinitions.LT_IDLE_DISPLAY_T>((System.Enum)InstanceHolder12211.Invoke(terminal));

            modp.m_led_mode_prog = converter.GetEnumValue<IXLAVO.Integriti.IntegritiPlatformDefinitions.LT_LED_PROG_T>((System.Enum)SingletonHolder105.Invoke(terminal));

            // Ext Reader Component Programming
            SplitReaderProgram(SingletonHolder992.Invoke(terminal), out IXLAVO.Integriti.IntegritiPlatformDefinitions.RDR_T rdr, out IXLAVO.Integriti.IntegritiPlatformDefinitions.EXT_READER_PROG_T extReaderProg);
            // Of the two outputs from SplitReaderProgram, only rdr is stored in the structure.
            modp.m_rdr = rdr;

            // Door Stuff
            modp.m_door_prog = BuildDoorProgram(EmberRidge.Invoke(terminal), SingletonHolder17.Invoke(terminal));
            // This one m_dpg value comes from the terminal and is applied after BuildDoorProgram,
            // so it replaces whatever BuildDoorProgram put in that part of m_dpg.
            SharedSingletonHolder33.Apply(ref modp.m_door_prog.m_dpg, SingletonHolder1066.Invoke(terminal));

            // AAREA
            modp.m_aalist = EntityAddressing.CreateAddress(Sentinel71.Invoke(terminal)).EntityData.m_alist;
            // The area is turned into a byte id by the converter before Sentinel050 wraps it for
            // the structure.
            modp.m_aarea = Sentinel050.Apply(converter.ToByteId(SingletonHolder025.Invoke(terminal)));
            modp.m_arrow_mode = converter.GetEnumValue<IXLAVO.Integriti.IntegritiPlatformDefinitions.LT_ARROW_MODE_T>((System.Enum)Sentinel003.Invoke(terminal));

            //set messages
            ValueHolder145.Apply(ref modp.m_bcast_display, SelfHolder079.Invoke(terminal));
            BroadcastAccessor2.Apply(ref modp.m_bcast_display, InstanceHolder1197.Invoke(terminal));
            SelfHolder0922.Apply(ref modp.m_bcast_display, SingletonHolder129.Invoke(terminal));
            SingletonHolder1274.Apply(ref modp.m_bcast_display, SingletonHolder061.Invoke(terminal));
            InstanceHolder07510.Apply(ref modp.m_bcast_display, Marker113.Invoke(terminal));
            // Categories are packed into m_msg_category by ref from the same object used when
            // unpacking.
            StateBitMapping.PackMessageCategory(ref modp.m_msg_category, Sentinel059.Invoke(terminal));
            SingletonHolder0993.Apply(ref modp.m_attempt_time_OBSOLETE_V_4_0_1, InstanceHolder048.Invoke(terminal));

            // Bank EOL
            modp.m_bank_eol = Sentinel1453.Apply((byte)converter.GetGlobalEntityNumber(SingletonHolder1343.Invoke(terminal)));

            // Return Value
            InstanceHolder1355.Invoke(job, IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.ToBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.LT_MODP_T>(modp));
            // The job already carries the serialized bytes when it is queued, so the structure
            // must be complete before ToBytes is called.
            converter.AddPendingItem(job);
        }
        #endregion
    }
}
