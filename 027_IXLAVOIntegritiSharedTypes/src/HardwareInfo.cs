/*
 * Describes one piece of hardware (a controller, a LAN module or a Unibus module) and turns its
 * typed ID into a controller number, module type and number, parent, database identity and
 * address. What the numeric ID means depends on its type: a controller ID is the controller number
 * itself, a LAN module ID is a natural key, and a Unibus module ID is a UnibusKey value. Each
 * derived property therefore switches on the type and calls the matching key helper. A missing
 * parent is derived from the ID on first read and cached.
 */
using System;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.SharedTypes
{
	public class HardwareInfo
	{
		/// <summary>
		/// Its Type decides how every derived property below decodes the numeric part.
		/// </summary>
		private HardwareInfoID _InfoID;

		private HardwareInfoID _ParentID;

		private int? _SiteID;

		private NavigationGroup.Types _GroupType;

		private string _Name;

		private string _SerialNumber;

		private string _FirmwareVersion;

		private int _FirmwareStream;

		private string _MacAddress;

		private HardwareStatus _Status;

		public HardwareInfoID ID
		{
			get
			{
				return this._InfoID;
			}
			set
			{
				this._InfoID = value;
			}
		}

		/// <summary>
		/// If no parent was set (type None), the getter derives one from this item's ID on first
		/// read and stores it, so later reads and Equals see that value. A controller or an untyped
		/// item keeps a None parent.
		/// </summary>
		public HardwareInfoID ParentID
		{
			get
			{
				if (this._ParentID.Type == IXLAVO.Integriti.SharedTypes.HardwareInfoType.None)
				{
					switch (this._Type)
					{
						case IXLAVO.Integriti.SharedTypes.HardwareInfoType.LANModule:
						{
							// A LAN module's parent is the controller whose number is the natural
							// key's partition.
							this._ParentID = new HardwareInfoID(IXLAVO.Integriti.SharedTypes.HardwareInfoType.Controller, IXLAVO.Integriti.DbObjects.NaturalKey.GetPartition(this._ID));
							break;
						}
						case IXLAVO.Integriti.SharedTypes.HardwareInfoType.UnibusModule:
						{
							// A Unibus module on a control module hangs directly under the
							// controller, whose parent ID is then a plain controller number. On
							// any other module type, its parent is the LAN module key built from
							// the same controller number, module type and module number.
							if (UnibusKey.GetModuleType(this._ID) != ModuleType.ControlModule)
							{
								this._ParentID = new HardwareInfoID(IXLAVO.Integriti.SharedTypes.HardwareInfoType.LANModule, IXLAVO.Integriti.DbObjects.NaturalKey.Create((ushort)UnibusKey.GetControllerID(this._ID), UnibusKey.GetModuleType(this._ID), UnibusKey.GetModuleNumber(this._ID)));
								break;
							}
							else
							{
								this._ParentID = new HardwareInfoID(IXLAVO.Integriti.SharedTypes.HardwareInfoType.Controller, UnibusKey.GetControllerID(this._ID));
								break;
							}
						}
					}
				}
				return this._ParentID;
			}
			set
			{
				this._ParentID = value;
			}
		}

		public int? SiteID
		{
			get
			{
				return this._SiteID;
			}
			set
			{
				this._SiteID = value;
			}
		}

		public NavigationGroup.Types GroupType
		{
			get
			{
				return this._GroupType;
			}
			set
			{
				this._GroupType = value;
			}
		}

		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this._Name = value;
			}
		}

		public string SerialNumber
		{
			get
			{
				return this._SerialNumber;
			}
			set
			{
				this._SerialNumber = value;
			}
		}

		public string FirmwareVersion
		{
			get
			{
				return this._FirmwareVersion;
			}
			set
			{
				this._FirmwareVersion = value;
			}
		}

		public int FirmwareStream
		{
			get
			{
				return this._FirmwareStream;
			}
			set
			{
				this._FirmwareStream = value;
			}
		}

		public string MacAddress
		{
			get
			{
				return this._MacAddress;
			}
			set
			{
				this._MacAddress = value;
			}
		}

		public HardwareStatus Status
		{
			get
			{
				return this._Status;
			}
			set
			{
				this._Status = value;
			}
		}

		/// <summary>
		/// Unibus modules map straight to the UnibusModule entity. Other types resolve their entity
		/// class from the natural key's entity type through EntityManager.
		/// </summary>
		public TypedIdentifier DatabaseID
		{
			get
			{
				if (this.ID.Type == IXLAVO.Integriti.SharedTypes.HardwareInfoType.UnibusModule)
				{
					return new TypedIdentifier(typeof(UnibusModule), this.NaturalKey);
				}
				EntityType entityType = IXLAVO.Integriti.DbObjects.NaturalKey.GetEntityType(this.NaturalKey);
				return new TypedIdentifier(EntityManager.GetEntityInfo(entityType).Type, this.NaturalKey);
			}
		}

		public IXLAVO.Integriti.SharedTypes.HardwareInfoType _Type
		{
			get
			{
				return this.ID.Type;
			}
		}

		public long _ID
		{
			get
			{
				return this.ID.ID;
			}
		}

		public IXLAVO.Integriti.SharedTypes.HardwareInfoType ParentType
		{
			get
			{
				return this.ParentID.Type;
			}
		}

		public long Parent_ID
		{
			get
			{
				return this.ParentID.ID;
			}
		}

		public string Address
		{
			get
			{
				IXLAVO.Integriti.SharedTypes.HardwareInfoType _Type = this._Type;
				switch (_Type)
				{
					case IXLAVO.Integriti.SharedTypes.HardwareInfoType.Controller:
					{
						return EntityManager.GetEntityAddress(EntityType.Controller, 1);
					}
					case IXLAVO.Integriti.SharedTypes.HardwareInfoType.LANModule:
					{
						return EntityManager.GetAddress(this._ID, "");
					}
					case IXLAVO.Integriti.SharedTypes.HardwareInfoType.UnibusModule:
					{
						// A controller parent holds a bare controller number, so it is first
						// turned into that controller's natural key with module 1. This is the
						// same form the NaturalKey property builds.
						long parentID = this.Parent_ID;
						if (this.ParentType == IXLAVO.Integriti.SharedTypes.HardwareInfoType.Controller)
						{
							parentID = IXLAVO.Integriti.DbObjects.NaturalKey.Create((ushort)this.Parent_ID, EntityType.Controller, 1U);
						}
						return EntityManager.GetUnibusModuleAddress(parentID, this.UnibusType, this.UnibusID);
					}
				}
				return "";
			}
		}

		public int ControllerID
		{
			get
			{
				IXLAVO.Integriti.SharedTypes.HardwareInfoType _Type = this._Type;
				switch (_Type)
				{
					case IXLAVO.Integriti.SharedTypes.HardwareInfoType.Controller:
					{
						return (int)this._ID;
					}
					case IXLAVO.Integriti.SharedTypes.HardwareInfoType.LANModule:
					{
						return IXLAVO.Integriti.DbObjects.NaturalKey.GetPartition(this._ID);
					}
					case IXLAVO.Integriti.SharedTypes.HardwareInfoType.UnibusModule:
					{
						return UnibusKey.GetControllerID(this._ID);
					}
				}
				return 0;
			}
		}

		public ModuleType LANModuleType
		{
			get
			{
				IXLAVO.Integriti.SharedTypes.HardwareInfoType _Type = this._Type;
				switch (_Type)
				{
					case IXLAVO.Integriti.SharedTypes.HardwareInfoType.Controller:
					{
						return ModuleType.ControlModule;
					}
					case IXLAVO.Integriti.SharedTypes.HardwareInfoType.LANModule:
					{
						return IXLAVO.Integriti.DbObjects.NaturalKey.GetModuleType(this._ID);
					}
					case IXLAVO.Integriti.SharedTypes.HardwareInfoType.UnibusModule:
					{
						return UnibusKey.GetModuleType(this._ID);
					}
				}
				return ModuleType.None;
			}
		}

		public int ModuleID
		{
			get
			{
				IXLAVO.Integriti.SharedTypes.HardwareInfoType _Type = this._Type;
				switch (_Type)
				{
					// A controller counts as module 1, the same number used when its natural key
					// is built.
					case IXLAVO.Integriti.SharedTypes.HardwareInfoType.Controller:
					{
						return 1;
					}
					case IXLAVO.Integriti.SharedTypes.HardwareInfoType.LANModule:
					{
						return IXLAVO.Integriti.DbObjects.NaturalKey.GetModuleNumber(this._ID);
					}
					case IXLAVO.Integriti.SharedTypes.HardwareInfoType.UnibusModule:
					{
						return UnibusKey.GetModuleNumber(this._ID);
					}
				}
				return 0;
			}
		}

		public UnibusType UnibusType
		{
			get
			{
				// Non-Unibus items report Input here and 0 from UnibusID, so both values carry
				// meaning only for Unibus modules.
				if (this._Type != IXLAVO.Integriti.SharedTypes.HardwareInfoType.UnibusModule)
				{
					return UnibusType.Input;
				}
				return UnibusKey.GetUnibusType(this._ID);
			}
		}

		public int UnibusID
		{
			get
			{
				if (this._Type != IXLAVO.Integriti.SharedTypes.HardwareInfoType.UnibusModule)
				{
					return 0;
				}
				return UnibusKey.GetUnibusNumber(this._ID);
			}
		}

		/// <summary>
		/// For a controller, the key is built from its number, entity type Controller and module 1;
		/// for example, controller 3 gives Create(3, Controller, 1). The ushort cast keeps only the
		/// low 16 bits. LAN and Unibus module IDs already are keys and pass through unchanged, and
		/// any other type gives 0.
		/// </summary>
		public long NaturalKey
		{
			get
			{
				IXLAVO.Integriti.SharedTypes.HardwareInfoType _Type = this._Type;
				if (_Type == IXLAVO.Integriti.SharedTypes.HardwareInfoType.Controller)
				{
					return IXLAVO.Integriti.DbObjects.NaturalKey.Create((ushort)this._ID, EntityType.Controller, 1U);
				}
				if (_Type == IXLAVO.Integriti.SharedTypes.HardwareInfoType.LANModule || _Type == IXLAVO.Integriti.SharedTypes.HardwareInfoType.UnibusModule)
				{
					return this._ID;
				}
				return 0L;
			}
		}

		/// <summary>
		/// Both IDs start as type None with value 0; a None parent is what lets ParentID derive
		/// itself once a real ID is assigned.
		/// </summary>
		public HardwareInfo()
		{
			this.ID = new HardwareInfoID(IXLAVO.Integriti.SharedTypes.HardwareInfoType.None, (long)0);
			this.ParentID = new HardwareInfoID(IXLAVO.Integriti.SharedTypes.HardwareInfoType.None, (long)0);
		}

		public override bool Equals(object obj)
		{
			HardwareInfo hardwareInfo = obj as HardwareInfo;
			if (hardwareInfo == null)
			{
				return false;
			}
			// Compares the descriptive fields and SiteID, but not GroupType. ParentID is read
			// through the property, so a missing parent is derived on both sides before comparing.
			if (!Misc.NullSafeEquals(this.Name, hardwareInfo.Name) || !Misc.NullSafeEquals(this.ID, hardwareInfo.ID) || !Misc.NullSafeEquals(this.ParentID, hardwareInfo.ParentID) || !Misc.NullSafeEquals(this.SerialNumber, hardwareInfo.SerialNumber) || !Misc.NullSafeEquals(this.MacAddress, hardwareInfo.MacAddress) || !Misc.NullSafeEquals(this.FirmwareVersion, hardwareInfo.FirmwareVersion) || !this.FirmwareStream.Equals(hardwareInfo.FirmwareStream) || !this.Status.Equals(hardwareInfo.Status))
			{
				return false;
			}
			return this.SiteID.Equals(hardwareInfo.SiteID);
		}

		public override int GetHashCode()
		{
			// Uses only ID and Status, both of which Equals compares, so equal objects hash alike.
			return ((this.ID == null ? 0 : this.ID.GetHashCode())) ^ this.Status.GetHashCode();
		}
	}
}
