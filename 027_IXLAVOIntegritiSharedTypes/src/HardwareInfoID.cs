/*
 * Identifies a hardware item as a pair of kind and number, built from a HardwareItemAddress.
 * create picks the kind, and NaturalKey turns the pair into a single key. The equality overrides
 * let instances serve as dictionary keys.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using System;

namespace IXLAVO.Integriti.SharedTypes
{
	public class HardwareInfoID : Tuple<HardwareInfoType, long>
	{
		public HardwareInfoID(HardwareInfoType type, long id) : base(type, id)
		{
		}

		public static HardwareInfoID create(HardwareItemAddress address)
		{
			bool unibusType = address.UnibusType != 0;
			// A nonzero UnibusType wins and gives a Unibus module keyed by GetUnibusKey. Otherwise
			// a module type other than zero or ControlModule gives a LAN module keyed by its
			// natural key, and anything else is treated as the controller itself.
			return (!unibusType ? (address.ModuleType != 0 && address.ModuleType != ModuleType.ControlModule ? new HardwareInfoID(HardwareInfoType.LANModule, address.GetNaturalKey()) : new HardwareInfoID(HardwareInfoType.Controller, address.ControllerId)) : new HardwareInfoID(HardwareInfoType.UnibusModule, address.GetUnibusKey()));
		}

		public HardwareInfoType Type
		{
			get
			{
				return base.Item1;
			}
		}

		public long ID
		{
			get
			{
				return base.Item2;
			}
		}

		public long NaturalKey
		{
			get
			{
				// Module IDs are already natural keys. A controller ID is turned into one with
				// entity type Controller and number 1, and an unknown type gives 0.
				long result;
				switch (this.Type)
				{
					case HardwareInfoType.LANModule:
					case HardwareInfoType.UnibusModule:
						result = this.ID;
						break;
					case HardwareInfoType.Controller:
						result = IXLAVO.Integriti.DbObjects.NaturalKey.Create((ushort)this.ID, EntityType.Controller, 1U);
						break;
					default:
						result = 0L;
						break;
				}
				return result;
			}
		}

		public override bool Equals(object obj)
		{
			HardwareInfoID hardwareInfoID = obj as HardwareInfoID;
			return hardwareInfoID != null && this.Type == hardwareInfoID.Type && this.ID == hardwareInfoID.ID;
		}

		public override int GetHashCode()
		{
			// Hashes only ID, which stays consistent with Equals because equal instances share the
			// ID; items of different kinds with the same ID just share a bucket.
			return this.ID.GetHashCode();
		}
	}
}
