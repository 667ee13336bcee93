/*
 * Converts door lists, auxiliary lists, telephone numbers and telephone number lists between
 * database entities and controller byte records. Push methods read converter.CurrentEntity and
 * build one default record for each controller in converter.ControllersToWriteTo. Each record is
 * serialized with CommonCodebase.ToBytes onto a job from CreateJob and queued with
 * converter.AddPendingItem. Load methods deserialize request.Data, find or create the matching
 * entity, copy the record into it, add it to changedObjects and return Success. List pushes first
 * group members by the controller ID taken from each member's key, so each controller receives
 * only its own members.
 */
using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;
using IXLAVO.Util;
using System.Collections.Generic;
using System.Linq;

namespace Holders
{
	public sealed partial class ControllerConfigWriter
	{

		#region DLIST

		private void PushDoorLists()
		{
			var dlist = (DoorList)converter.CurrentEntity;

			var doorsIndexedByAddress = new Dictionary<int, List<Door>>();

			//BUILD UP INDEX BECAUSE THE DATABASE DOESNT HAVE ONE
			foreach (var con in converter.ControllersToWriteTo)
			{
				doorsIndexedByAddress[con.ID] = new List<Door>();
			}

			//CALCULATE WHAT DOORS BELONG TO WHICH CONTROLLER
			foreach (var door in dlist.Doors)
			{
				List<Door> doors;
				// Doors whose key points at a controller not being written fall through
				// TryGetValue and are left out of every record.
				if (doorsIndexedByAddress.TryGetValue(NaturalKey.GetPartitionOrControllerID(door.ID), out doors))
				{
					doors.Add(door);
				}
			}

			//SEND OUT INDEXES FOR EACH CONTROLLER
			foreach (var con in converter.ControllersToWriteTo)
			{
				ControllerWriteRequest job = CreateJob(con);

				DLISTP_T dlistp = CreateDefault<DLISTP_T>((byte[])null);
				dlistp.Name = GetTruncatedName(dlist, 32u);
				dlistp.m_dlist = BuildEntityMask(doorsIndexedByAddress[con.ID]);

				job.Data = CommonCodebase.ToBytes<DLISTP_T>(dlistp);
				converter.AddPendingItem(job);
			}
		}

		#endregion

		#region AUXLIST

		/// <summary>
		/// Merges rather than replaces: only the sending controller's auxiliaries are dropped and
		/// rebuilt, and auxiliaries of other controllers in the same list are kept.
		/// </summary>
		private SyncResult LoadAuxiliaryList(ControllerWriteBase request, List<DBObject> changedObjects)
		{
			XLISTP_T xlistp = CommonCodebase.FromBytes<XLISTP_T>(request.Data, 0);
			AuxiliaryList list = FindOrCreate<AuxiliaryList>(request);
			SetTruncatedName(list, xlistp.Name, 32u);

			//REMOVE THE AUXILIARIES THAT BELONG TO THIS CONTROLLER
			for (int i = list.Auxiliaries.Count - 1; i >= 0; i--)
			{
				if (list.Auxiliaries[i].Controller.ID == request.Controller.ID)
				{
					list.Auxiliaries.RemoveAt(i);
				}
			}

			HashSet<long> addresses = new HashSet<long>();

			// Both arrays are read as one sequence. A slot is skipped as empty if its module type
			// resolves to the default ModuleType, or if its module number or auxiliary number is
			// zero.
			foreach (AUX_T aux_t in xlistp.m_aux.Concat(xlistp.m_aux2))
			{
				if (EntityStructMap.Resolve(aux_t.m_mod_type).ModuleType != default(ModuleType))
				{
					if ((int)aux_t.m_mod_num != 0)
					{
						if ((int)aux_t.m_aux_num != 0)
						{
							Auxiliary aux = Auxiliary.Lookup(request.Controller, EntityStructMap.Resolve(aux_t.m_mod_type).ModuleType, (int)aux_t.m_mod_num, (int)aux_t.m_aux_num);
							// Uses the auxiliary's ID to add each auxiliary only once when it
							// appears in several slots.
							if (addresses.Add(aux.ID))
							{
								list.Auxiliaries.Add(aux);
							}
						}
					}
				}
			}

			changedObjects.Add(list);
			return SyncResult.Success;
		}

		private void PushAuxiliaryLists()
		{
			var list = (AuxiliaryList)converter.CurrentEntity;

			var indexedByAddress = new Dictionary<int, List<Auxiliary>>();

			//BUILD UP INDEX BECAUSE THE DATABASE DOESNT HAVE ONE
			foreach (var con in converter.ControllersToWriteTo)
			{
				indexedByAddress[con.ID] = new List<Auxiliary>();
			}

			//CALCULATE WHAT AUXILIARIES BELONG TO WHICH CONTROLLER
			foreach (var aux in list.Auxiliaries)
			{
				List<Auxiliary> indexes;
				if (indexedByAddress.TryGetValue(NaturalKey.GetPartitionOrControllerID(aux.ID), out indexes))
				{
					indexes.Add(aux);
				}
			}

			//SEND OUT INDEXES FOR EACH CONTROLLER
			foreach (var con in converter.ControllersToWriteTo)
			{
				ControllerWriteRequest job = CreateJob(con);

				XLISTP_T xlistp = CreateDefault<XLISTP_T>((byte[])null);
				xlistp.Name = GetTruncatedName(list, 32u);

				var indexes = indexedByAddress[con.ID];
				xlistp.m_aux = default(AUX_T_dbstruc__COMPLEXARRAY_16);
				xlistp.m_aux2 = default(AUX_T_dbstruc__COMPLEXARRAY_16);

				// The two arrays form one capacity. If each held 16 slots, max would be 32 and
				// list index 20 would be written to m_aux2[4].
				var max = xlistp.m_aux.Length + xlistp.m_aux2.Length;
				for (int i = 0; i < indexes.Count.CountToMaxOrDefault(max); i++)
				{
					var aux = indexes[i];
					AUX_T aux_t = new AUX_T();
					aux_t.m_mod_type = EntityStructMap.Resolve(aux.ModuleType).ModType;
					aux_t.m_mod_num = aux.ModuleNumber;
					aux_t.m_aux_num = aux.PointNumber;

					var reserved = default(ENTITY_TYPE_T);
					reserved.Set((ENTITY_ENUM_T)24);
					aux_t.m_etf = reserved;

					if (i < xlistp.m_aux.Length)
					{
						xlistp.m_aux[i] = aux_t;
					}
					else
					{
						xlistp.m_aux2[i - xlistp.m_aux.Length] = aux_t;
					}
				}

				// Auxiliaries past max are not sent, and the alert reports how many were dropped
				// with the list and controller names. For example, 35 entries against max 32
				// report 3.
				if (indexes.Count > max)
				{
					ReportAlert((ErrorType)13, string.Format(ResourceStrings.GetString(10086), indexes.Count - max, list.Name, con.Name));
				}

				job.Data = CommonCodebase.ToBytes<XLISTP_T>(xlistp);
				converter.AddPendingItem(job);
			}
		}

		#endregion

		#region TELNUM

		/// <summary>
		/// Name and number are copied as they are, with no truncation, unlike the list loaders.
		/// </summary>
		private SyncResult LoadTelephoneNumber(ControllerWriteBase request, List<DBObject> changedObjects)
		{
			TNUMP_T tnump = CommonCodebase.FromBytes<TNUMP_T>(request.Data, 0);
			TelephoneNumber telephoneNumber = FindOrCreate<TelephoneNumber>(request);
			telephoneNumber.Name = tnump.Name;
			telephoneNumber.DialNumber = tnump.Number;

			changedObjects.Add(telephoneNumber);
			return SyncResult.Success;
		}

		/// <summary>
		/// The same record goes to every target controller because no per-controller grouping is
		/// done.
		/// </summary>
		private void PushTelephoneNumbers()
		{
			var telephoneNumber = (TelephoneNumber)converter.CurrentEntity;

			//BROADCAST TO ALL CONTROLLERS
			foreach (var con in converter.ControllersToWriteTo)
			{
				ControllerWriteRequest job = CreateJob(con);

				TNUMP_T tnump = CreateDefault<TNUMP_T>((byte[])null);
				tnump.Name = GetTruncatedName(telephoneNumber, 32u);
				tnump.Number = telephoneNumber.DialNumber;

				job.Data = CommonCodebase.ToBytes<TNUMP_T>(tnump);
				converter.AddPendingItem(job);
			}
		}

		#endregion

		#region TLIST

		private SyncResult LoadTelephoneNumberList(ControllerWriteBase request, List<DBObject> changedObjects)
		{
			TLISTP_T tlistp = CommonCodebase.FromBytes<TLISTP_T>(request.Data, 0);
			TelephoneNumberList tlist = FindOrCreate<TelephoneNumberList>(request);
			SetTruncatedName(tlist, tlistp.Name, 32u);
			// Unlike the auxiliary loader, the member collection is cleared in full, so this
			// controller's record becomes the list's entire set of numbers.
			tlist.m_EntityReference = request.EntityReference.EntityData;
			tlist.TelephoneNumbers.Clear();

			HashSet<uint> entityIds = new HashSet<uint>();

			foreach (TELEPHONE_RECORD_T entity in tlistp.m_telnum)
			{
				// A zero reference marks an empty slot. Repeated references are added once, in
				// first-seen order, as global TelephoneNumber entities.
				if (entity.m_telnum_ref > 0)
				{
					if (entityIds.Add(entity.m_telnum_ref))
					{
						tlist.TelephoneNumbers.Add(converter.CreateGlobalEntity<TelephoneNumber>(entity.m_telnum_ref));
					}
				}
			}

			changedObjects.Add(tlist);
			return SyncResult.Success;
		}

		#endregion

	}
}
