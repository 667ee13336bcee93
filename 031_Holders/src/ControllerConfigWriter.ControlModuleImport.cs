/*
 * Decodes a controller's raw configuration bytes into a ControlModule entity and queues it for
 * saving. BuildControlModule reads a CM_MODP_T record from cm.Data, finds or creates the module,
 * and copies LAN, end-of-line, OSDP, reader, door, lift, mapping, port, phone line, serial and
 * flag settings onto it before adding it to saveList. For CLS modules, LinkControllerToPartition
 * moves the controller between a partition and the root site keyword through the shared session,
 * saving those changes at once instead of through saveList.
 */
namespace Holders
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using IXLAVO.ORM;
	using IXLAVO.Integriti.DbObjects;
	using IXLAVO.Integriti.DbObjects.Doors;
	using IXLAVO.Integriti.IntegritiPlatformDefinitions;
	using static IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase;

	public sealed partial class ControllerConfigWriter
	{
		/// <summary>
		/// Creates the Controller module
		/// </summary>
		/// <param name="cm"> Controller data being written</param>
		/// <param name="saveList"> objects to be saved</param>
		/// <returns></returns>
		private SyncResult BuildControlModule(ControllerWriteBase cm, List<DBObject> saveList)
		{
			// The record is read from offset 0, so cm.Data must begin with the module structure.
			var data = FromBytes<CM_MODP_T>(cm.Data, 0);
			ControlModule ctrlModule = FindOrCreate<ControlModule>(cm);

			//standard properties
			ApplyLanModuleSettings(data.m_np, ctrlModule);
			ctrlModule.Name = cm.Controller.Name;

			//eols
			ctrlModule.EOLRange1 = converter.CreateGlobalEntity<EndOfLine>(data.m_bank_eol[0]);
			ctrlModule.EOLRange2 = converter.CreateGlobalEntity<EndOfLine>(data.m_bank_eol[1]);
			ctrlModule.EOLRange3 = converter.CreateGlobalEntity<EndOfLine>(data.m_bank_eol[2]);
			ctrlModule.EOLRange4 = converter.CreateGlobalEntity<EndOfLine>(data.m_bank_eol[3]);

			//Engineer On Site
			ctrlModule.EngineerOnSiteInput = converter.CreateEntity<INPUT_T, Input>((Controller)ctrlModule.Controller, data.m_engineer_on_site);

			//OSDP properties
			ctrlModule.OSDP2HzPolling = data.m_osdp_reader_common.m_options.Option2HzPolling;
			ctrlModule.OSDPAllowInstall = data.m_osdp_reader_common.m_options.OptionInstall;
			ctrlModule.OSDPHigherCommunicationSecurity = data.m_osdp_reader_common.m_options.OptionHigherComsSec;
			ctrlModule.OSDPRejectIncompatibleProducts = data.m_osdp_reader_common.m_options.OptionRejectProd;
			ctrlModule.OSDPAdditionalOption = data.m_osdp_reader_common.m_options.OptionAdditional;
			ctrlModule.OSDP_CryptMode = EnumMapper.ConvertEnumStrict<OSDPCryptMode>(data.m_osdp_reader_common.m_options.Crypt);

			//create doors and readers
			IDoorAccessModule doorModule = ctrlModule;
			for (int i = 0; i < data.m_rdr.Length; i++)
			{
				var controller = cm.Controller;
				var rdr = data.m_rdr[i];
				// The same index i reads m_ext_reader_prog and m_reader_map, so both arrays must
				// be at least as long as m_rdr.
				EXT_READER_PROG_T? extRdr = data.m_ext_reader_prog[i];
				var rdrDevice = data.m_reader_map[i];

				// The reader already held at slot i is passed in, so BuildReader can work from the
				// existing device.
				Reader reader = BuildReader(controller, rdr, extRdr, rdrDevice.m_type, session, doorModule.Readers.GetDevice(i));
				doorModule.SetReader(i, reader);
			}

			//add doors and associated readers
			for (int i = 0; i < data.m_door_prog.Length; i++)
			{
				doorModule.SetDoor(i, converter.CreateEntity<Door>(cm.Controller, data.m_door_prog[i].m_door));
				// DoorHoles[i] is read after SetDoor, so the DPG and DRE values go onto the
				// hardware options for the door just placed in slot i.
				DoorHardwareOptions doorOptions = doorModule.DoorHoles[i];
				doorOptions.DPG = data.m_door_prog[i].m_dpg.Dpg;
				doorOptions.DRE = data.m_door_prog[i].m_dpg.Dre;
			}

			//add create a reader for a lift
			for (int i = 0; i < data.m_lift_prog.Length; i++)
			{
				// Lift names are one-based: index 0 gives "LC1" and index 2 gives "LC3".
				var liftName = "LC" + (i + 1);
				ctrlModule.SetDevice(liftName, converter.CreateEntity<LiftCar>(cm.Controller, data.m_lift_prog[i].m_lift));
			}

			//mapping
			WriteDoorMap(data.m_door_map, ctrlModule);
			WriteReaderMap(data.m_reader_map, ctrlModule);

			//application port
			if (data.m_controller_id != 0)
			{
				ctrlModule.APIServerPortNumber = data.m_controller_id;
			}
			// If the incoming id was 0 and the module has no port yet, the port comes from the
			// controller's SortOrder cast to ushort.
			if (ctrlModule.APIServerPortNumber == 0)
			{
				ctrlModule.APIServerPortNumber = (ushort)cm.Controller.SortOrder;
			}
			ctrlModule.ReportingOffset = data.m_reporting_offset;
			ctrlModule.Country = EnumMapper.ConvertEnumStrict<CountryType>(data.m_country);

			//Salto account
			ctrlModule.SaltoCacheDays = data.m_salto_card_cache;

			//LDT
			ctrlModule.RingsToAnswer = data.m_rings_to_answer;
			ctrlModule.FaxBypassTimeSecs = data.m_fax_bypass_time.Value; //seconds
			ctrlModule.RingCadenceTimeD100mSecs = data.m_ring_cadence_time.Value;
			//protocol
			ctrlModule.RfDevice = ApplyRs232Settings(data.m_rfdevice, ctrlModule.RfDevice);
			ctrlModule.SerialReader = ApplyRs232Settings(data.m_serial_reader_port, ctrlModule.SerialReader);

			//Boolean Flags which are down in "byte" land
			ctrlModule.APBKeepProtected = data.m_cm_flags.APBNoShunt;
			ctrlModule.LancomReader = data.m_cm_flags.LancomReaders;
			ctrlModule.PortSharingEnabled = data.m_cm_flags.PortSharingEnabled;
			ctrlModule.ReportWiegandHEX = data.m_cm_flags.WiegandHexNotBCD;
			ctrlModule.S321DisableBADGE = data.m_cm_flags.S321DisableBadge;
			ctrlModule.S321DisableSRAC = data.m_cm_flags.S321DisableSerrac;
			// By default the flag is true when the module already belongs to a site with a
			// positive ID. CLS modules replace it with the CLS9Out bit.
			bool val = false;
			if (ctrlModule != null && ctrlModule.Site?.ID > 0)
			{
				val = true;
			}
			if (IsCLSModule())
			{
				LinkControllerToPartition(ctrlModule, data.m_cm_flags.CLS9Out);
				val = data.m_cm_flags.CLS9Out;
			}
			ctrlModule.SoloFirstInMaster = val;
			ctrlModule.ControlModuleReceived = true;

			// The module is only queued here. The partition link above has already been saved
			// directly through the session.
			saveList.Add(ctrlModule);

			return SyncResult.Success;
		}

		private void LinkControllerToPartition(ControlModule cm, bool CLS_9OUT)
		{
			// Whether the controller is already on a site is decided before anything is changed.
			// This value picks which branch runs.
			bool hasSite = cm != null && cm.Site?.ID > 0;

			Controller controller = session.CreateLinqQuery<Controller>()
				.Where(c => c.ID == cm.Controller.ID)
				.FirstOrDefault();
			// The root site keyword is the one with no parent. It becomes the parent of a new
			// partition or the controller's site when CLS9Out is cleared.
			SiteKeyword site = session.CreateLinqQuery<SiteKeyword>()
				.Where(s => s.Parent == null)
				.FirstOrDefault();

			if (CLS_9OUT && !hasSite)
			{
				// The first partition found is reused. A new one is created only when none exist.
				Partition partition = session.CreateLinqQuery<Partition>().FirstOrDefault();
				if (partition == null)
				{
					partition = new Partition();
					partition.Parent = site;
					partition.Name = ResourceStrings.GetString(10488);
					partition.Notes = ResourceStrings.GetString(10517);
					// The first save assigns the ID. SortOrder is then set from that ID and the
					// partition is saved again.
					session.Save(partition);
					partition.SortOrder = partition.ID;
					session.Save(partition);
				}
				controller.Site = partition;
				session.Save(controller);
				SetChanged(true);
				return;
			}

			// When CLS9Out is clear and the controller sits on a site, it moves back to the root
			// keyword. If neither branch applies, nothing is saved or marked changed.
			if (!CLS_9OUT && hasSite)
			{
				controller.Site = site;
				session.Save(controller);
				SetChanged(true);
			}
		}
	}
}
