/*
 * Wraps a platform ENTITY_T record as a key that can be compared, hashed and sorted, reading its
 * entity type from the record and, per type, a module type, module number and item number from the
 * member that matches that type. Constructors fill the record directly or pass typed arguments to
 * Init. Serialize and Deserialize move the record to and from byte buffers through CommonCodebase.
 * Equality, hashing and ordering use only the four derived values, so records that differ in
 * fields those values ignore count as equal keys. The validity, range and wildcard checks consult
 * ModuleDimensions and PacketValidator, and ToString picks a per-type StringTable format.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.ServerCommon;



using IntegritiDefs = IXLAVO.Integriti.IntegritiPlatformDefinitions;


namespace IXLAVO.Integriti.WELLEVIO
{
	public sealed partial class EntityKey : IEquatable<EntityKey>, IComparable, IComparable<EntityKey>
	{
		/// <summary>
		/// The raw record behind every property; each getter re-reads it, so changing it after the
		/// key is stored in a hash-based collection changes the key's hash and equality.
		/// </summary>
		public IntegritiDefs.ENTITY_T EntityData;



		/// <summary>
		/// Result of GetValidity: Unsupported for entity type values past the supported range,
		/// Invalid for a module-addressed type whose module type fails PacketValidator, and Valid
		/// otherwise.
		/// </summary>
		public enum ValidityState { Valid, Unsupported, Invalid };
		/// <summary>
		/// Starts from a default-constructed record; the entity type it reports is whatever
		/// GetEntityType yields for that default.
		/// </summary>
		public EntityKey()
		{
			this.EntityData = new IntegritiDefs.ENTITY_T();
		}


		/// <summary>
		/// Takes the given record as is, with no validity or range check.
		/// </summary>
		public EntityKey(IntegritiDefs.ENTITY_T entity)
		{
			EntityData = entity;
		}



		/// <summary>
		/// Looks up the struct's table entry, then chooses one of three layouts by the entry's
		/// entity type before passing them to Init.
		/// </summary>
		public EntityKey(IntegritiDefs.STRUCT_TYPE_T structType, int number)                                        //special case for contructor if there is an item number that is always 0 in this entity structure (eg module number)
		{
			IntegritiDefs.StructInfo.Entry entry = IntegritiDefs.StructInfo.Get(structType);
			// For a module struct, number goes into both the module-number and item-number
			// arguments, matching GetModuleNumber and GetItemNumber, which both read m_mod_num for
			// module keys.
			if (IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODULE == entry.EntityType)
			{
				Init(IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODULE, entry.ModuleType, number, number);
				return;
			}
			// A struct with no entity of its own becomes a FILE key, with the struct type (as an
			// int) passed in the module-number slot and number as the item; StructType later reads
			// it back from m_fileid.m_file for FILE keys.
			if (entry.EntityType == IntegritiDefs.ENTITY_ENUM_T.ENTITY_NONENTITY)
			{
				Init(IntegritiDefs.ENTITY_ENUM_T.ENTITY_FILE, IntegritiDefs.MOD_TYPES_T.MOD_TYPE_INVALID, (int)structType, number);
				return;
			}
			// Any other entity type is keyed by item number alone, with module number 0 and an
			// invalid module type.
			Init(entry.EntityType, IntegritiDefs.MOD_TYPES_T.MOD_TYPE_INVALID, 0, number);
		}



		/// <summary>
		/// Passes the four values straight to Init, so the caller must supply a combination that
		/// suits the entity type.
		/// </summary>
		public EntityKey(IntegritiDefs.ENTITY_ENUM_T entityType, IntegritiDefs.MOD_TYPES_T modType, int moduleNumber, int itemNumber)
		{
			this.Init(entityType, modType, moduleNumber, itemNumber);
		}



		/// <summary>
		/// Reads an ENTITY_T from buffer starting at offset; if FromBytes throws, EntityData keeps
		/// its previous value because the assignment never runs.
		/// </summary>
		public void Deserialize(byte[] buffer, int offset)
		{
			try
			{
				this.EntityData = IntegritiDefs.CommonCodebase.FromBytes<IntegritiDefs.ENTITY_T>(buffer, offset);
			}
			catch (Exception ex)
			{
				// Any failure, such as a short buffer, is rethrown as a plain Exception with a
				// StringTable message and the original as its inner exception.
				throw new Exception(StringTable.GetString(14333), ex);
			}
		}
		/// <summary>
		/// Writes the record's byte form into buffer at offset; there is no wrapping of errors
		/// here, unlike Deserialize.
		/// </summary>
		public void Serialize(byte[] buffer, int offset)
		{
			byte[] array = IntegritiDefs.CommonCodebase.ToBytes<IntegritiDefs.ENTITY_T>(this.EntityData);
			// Array.Copy throws if fewer than array.Length bytes remain in buffer after offset,
			// and it overwrites whatever those bytes held.
			global::System.Array.Copy(array, 0, buffer, offset, array.Length);
		}


		public IntegritiDefs.ENTITY_ENUM_T EntityType
		{
			get
			{
				return this.EntityData.GetEntityType();
			}
		}



		public int ItemNumber
		{
			get
			{
				return this.GetItemNumber();
			}
		}



		/// <summary>
		/// Resolves the struct type in three ways: FILE keys store it directly, MODULE keys derive
		/// it from their module type, and every other type maps its entity type through StructInfo.
		/// </summary>
		public IntegritiDefs.STRUCT_TYPE_T StructType
		{
			get
			{
				if (IntegritiDefs.ENTITY_ENUM_T.ENTITY_FILE == this.EntityData.GetEntityType())
				{
					return this.EntityData.m_fileid.m_file;
				}
				if (IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODULE == this.EntityData.GetEntityType())
				{
					// Goes through ModuleType, so a module key whose stored module type is not in
					// StructInfo depends on how StructInfo.Get handles that value.
					return IntegritiDefs.StructInfo.Get(this.ModuleType).StructType;
				}
				return IntegritiDefs.StructInfo.Get(this.EntityData.GetEntityType()).StructType;
			}
		}



		/// <summary>
		/// Returns the module type stored in the member that matches the entity type; types without
		/// one fall through to MOD_TYPE_INVALID.
		/// </summary>
		public IntegritiDefs.MOD_TYPES_T ModuleType
		{
			get
			{
				switch (this.EntityData.GetEntityType())
				{
					// USER and GENERIC_MOD keys have no module type and leave the switch to return
					// MOD_TYPE_INVALID.
					case IntegritiDefs.ENTITY_ENUM_T.ENTITY_USER:
						break;
					case IntegritiDefs.ENTITY_ENUM_T.ENTITY_INPUT:
						return this.EntityData.m_input.m_mod_type;
					case IntegritiDefs.ENTITY_ENUM_T.ENTITY_AUX:
						return this.EntityData.m_aux.m_mod_type;
					case IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODULE:
						return this.EntityData.m_module.m_mod_type;
					case IntegritiDefs.ENTITY_ENUM_T.ENTITY_READER:
						return this.EntityData.m_reader.m_mod_type;
					case IntegritiDefs.ENTITY_ENUM_T.ENTITY_BUTTON:
						return this.EntityData.m_button.m_mod_type;
					case IntegritiDefs.ENTITY_ENUM_T.ENTITY_GENERIC_MOD:
						break;
					// Types not named in the case labels are tested one by one here; a type
					// matching none of these checks also ends as MOD_TYPE_INVALID.
					default:
						if (IntegritiDefs.ENTITY_ENUM_T.ENTITY_SIREN == this.EntityData.GetEntityType())
						{
							return this.EntityData.m_siren.m_mod_type;
						}
						if (IntegritiDefs.ENTITY_ENUM_T.ENTITY_COUNT == this.EntityData.GetEntityType())
						{
							return this.EntityData.m_count.m_mod_type;
						}
						if (IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOG == this.EntityData.GetEntityType())
						{
							return this.EntityData.m_alog.m_mod_type;
						}
						if (IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOGAUX == this.EntityData.GetEntityType())
						{
							return this.EntityData.m_alogaux.m_mod_type;
						}
						if (IntegritiDefs.ENTITY_ENUM_T.ENTITY_PROCESSID == this.EntityData.GetEntityType())
						{
							// For PROCESSID the type field, and for FATFILE the drive field, are
							// cast to MOD_TYPES_T, so these values take part in equality and
							// ordering as module types even though they are stored as other
							// fields.
							return (IntegritiDefs.MOD_TYPES_T)this.EntityData.m_processid.m_type;
						}
						if (IntegritiDefs.ENTITY_ENUM_T.ENTITY_FATFILE == this.EntityData.GetEntityType())
						{
							return (IntegritiDefs.MOD_TYPES_T)this.EntityData.m_fatfile.m_drive;
						}
						if (IntegritiDefs.ENTITY_ENUM_T.ENTITY_FILE == this.EntityData.GetEntityType())
						{
							// A FILE key has a module type only when its struct is a module
							// struct; for other FILE keys the result is MOD_TYPE_INVALID.
							if (IntegritiDefs.ModuleDimensions.IsModuleStruct(this.EntityData.m_fileid.m_file))
							{
								return IntegritiDefs.StructInfo.Get(this.EntityData.m_fileid.m_file).ModuleType;
							}
							return IntegritiDefs.MOD_TYPES_T.MOD_TYPE_INVALID;
						}
						break;
				}
				return IntegritiDefs.MOD_TYPES_T.MOD_TYPE_INVALID;
			}
		}



		public int ModuleNumber
		{
			get
			{
				return this.GetModuleNumber();
			}
		}



		/// <summary>
		/// Compares the four derived values, not the raw bytes; this method dereferences other, so
		/// it expects a non-null key.
		/// </summary>
		public bool Equals(EntityKey other)
		{
			return this.EntityType == other.EntityType && this.ItemNumber == other.ItemNumber && this.ModuleType == other.ModuleType && this.ModuleNumber == other.ModuleNumber;
		}


		public override bool Equals(object other)
		{
			// Rejects any object that is not an EntityKey, including null, before taking the typed
			// path.
			return other is EntityKey && this.Equals((EntityKey)other);
		}



		/// <summary>
		/// XORs the hashes of the same four values Equals compares, so equal keys always hash
		/// alike; different keys may still collide.
		/// </summary>
		public override int GetHashCode()
		{
			return this.EntityType.GetHashCode() ^ this.ItemNumber.GetHashCode() ^ this.ModuleType.GetHashCode() ^ this.ModuleNumber.GetHashCode();
		}


		/// <summary>
		/// Orders by entity type, then module type, then module number, then item number, returning
		/// the first non-zero difference. Example: two INPUT keys with the same module type on
		/// modules 3 and 5 return 3 - 5 = -2 before the item numbers are looked at.
		/// </summary>
		public int CompareTo(EntityKey other)
		{
			int num = (int)this.EntityType - (int)other.EntityType;
			if (num != 0)
			{
				return num;
			}
			num = (int)this.ModuleType - (int)other.ModuleType;
			if (num != 0)
			{
				return num;
			}
			num = this.ModuleNumber - other.ModuleNumber;
			if (num != 0)
			{
				return num;
			}
			// A zero result here means all four values match, so ordering agrees with Equals.
			return this.ItemNumber - other.ItemNumber;
		}


		/// <summary>
		/// A non-EntityKey argument, null included, yields -1, placing this key before it.
		/// </summary>
		public int CompareTo(object obj)
		{
			return (!(obj is EntityKey)) ? -1 : this.CompareTo((EntityKey)obj);
		}


		/// <summary>
		/// Only AUX and INPUT keys on module types known to ModuleDimensions are range-checked; all
		/// other keys, and keys of unknown module types, report true. The limit is inclusive: with
		/// NumAuxes of 8, aux 8 is in range and aux 9 is not.
		/// </summary>
		public bool IsIndexInRange()
		{
			return (IntegritiDefs.ENTITY_ENUM_T.ENTITY_AUX != this.EntityData.GetEntityType() || !IntegritiDefs.ModuleDimensions.s_ModuleDimensions.IsKnownModule(this.ModuleType) || IntegritiDefs.ModuleDimensions.s_ModuleDimensions.GetDimensions(this.ModuleType).NumAuxes >= this.ItemNumber) && (IntegritiDefs.ENTITY_ENUM_T.ENTITY_INPUT != this.EntityData.GetEntityType() || !IntegritiDefs.ModuleDimensions.s_ModuleDimensions.IsKnownModule(this.ModuleType) || IntegritiDefs.ModuleDimensions.s_ModuleDimensions.GetDimensions(this.ModuleType).NumInputs >= this.ItemNumber);
		}


		/// <summary>
		/// Checks run in order, so an unsupported entity type is reported before any module type
		/// check.
		/// </summary>
		public EntityKey.ValidityState GetValidity()
		{
			// Entity type values of 63 or higher are reported Unsupported without looking at the
			// rest of the record.
			if (63 <= (int)this.EntityData.GetEntityType())
			{
				return EntityKey.ValidityState.Unsupported;
			}
			// Only these seven module-addressed types have their module type checked; SIREN, COUNT
			// and all other types pass straight to Valid.
			if ((IntegritiDefs.ENTITY_ENUM_T.ENTITY_AUX == this.EntityData.GetEntityType() || IntegritiDefs.ENTITY_ENUM_T.ENTITY_INPUT == this.EntityData.GetEntityType() || IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODULE == this.EntityData.GetEntityType() || IntegritiDefs.ENTITY_ENUM_T.ENTITY_READER == this.EntityData.GetEntityType() || IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOG == this.EntityData.GetEntityType() || IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOGAUX == this.EntityData.GetEntityType() || IntegritiDefs.ENTITY_ENUM_T.ENTITY_BUTTON == this.EntityData.GetEntityType()) && !PacketValidator.IsModifierTypeValid(this.ModuleType))
			{
				return EntityKey.ValidityState.Invalid;
			}
			return EntityKey.ValidityState.Valid;
		}


		/// <summary>
		/// A key is a wildcard when it does not name one concrete item: NONENTITY always is,
		/// module-addressed types also count as wildcards for an invalid or unresolved module, and
		/// every type counts as one when its item number is 0.
		/// </summary>
		public bool IsWildcard()
		{
			switch (this.EntityType)
			{
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_NONENTITY:
					return true;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_INPUT:
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODULE:
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_READER:
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_BUTTON:
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_AUX:
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOG:
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOGAUX:
					// For the module-addressed types, any of the three module checks below makes
					// the key a wildcard before the item number is read.
					if (IntegritiDefs.MOD_TYPES_T.MOD_TYPE_INVALID == this.ModuleType)
					{
						return true;
					}
					// An undefined module type with module and item both 0 counts as a wildcard.
					if (this.ModuleType == IntegritiDefs.MOD_TYPES_T.MOD_TYPE_UNDEFINED && this.ModuleNumber == 0 && this.ItemNumber == 0)
					{
						return true;
					}
					// Module numbers outside 1 to 99 count as wildcards. Example: input 4 on
					// module 100 returns true here; input 4 on module 12 falls through to the item
					// check and returns false.
					if (this.ModuleNumber == 0 || this.ModuleNumber > 99)
					{
						return true;
					}
					break;
			}
			// The last test for every other entity type: the key is a wildcard only when its item
			// number is 0. Since GetItemNumber returns 0 for SIREN, every SIREN key ends here as a
			// wildcard.
			return this.ItemNumber == 0;
		}


		/// <summary>
		/// Builds a display string by choosing a StringTable format for the entity type and filling
		/// it with that type's raw fields, not always the derived properties.
		/// </summary>
		public override string ToString()
		{
			string text = "";
			switch (this.EntityData.GetEntityType())
			{
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_USER:
					text = string.Format(StringTable.GetString(14394), this.ItemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_INPUT:
					text = string.Format(StringTable.GetString(14411), new object[]
					{
						this.EntityData.m_input.m_input_num,
						this.EntityData.m_input.m_mod_type,
						this.EntityData.m_input.m_mod_num
					});
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_AUX:
					text = string.Format(StringTable.GetString(14452), this.EntityData.m_aux.m_aux_num, this.EntityData.m_aux.m_mod_type, this.EntityData.m_aux.m_mod_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODULE:
					text = string.Format(StringTable.GetString(14489), this.ModuleType, this.ModuleNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FILE:
					text = string.Format(StringTable.GetString(14520), this.EntityData.m_fileid.m_file, this.EntityData.m_fileid.m_item);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_DOORTYPE:
					text = string.Format(StringTable.GetString(14547), this.EntityData.m_dtype.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_QUALDOORTYPE:
					text = string.Format(StringTable.GetString(14574), this.EntityData.m_dtype.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODGROUP:
					text = string.Format(StringTable.GetString(14621), this.EntityData.m_mgrp.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PARTGROUP:
					text = string.Format(StringTable.GetString(14650), this.EntityData.m_pgrp.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_QUALGROUP:
					text = string.Format(StringTable.GetString(14685), this.EntityData.m_qgrp.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FPLATE:
					text = string.Format(StringTable.GetString(14726), this.EntityData.m_fplate.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_READER:
					text = string.Format(StringTable.GetString(14765), new object[]
					{
						this.EntityData.m_reader.m_rdr_head,
						this.EntityData.m_reader.m_mod_type,
						this.EntityData.m_reader.m_mod_num
					});
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_BUTTON:
					text = string.Format(StringTable.GetString(14808), this.EntityData.m_button.m_button, this.EntityData.m_button.m_mod_type, this.EntityData.m_button.m_mod_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_GENERIC_MOD:
				{
					// Generic module keys show the first three bytes of m_generic, the same bytes
					// GetItemNumber combines into one number.
					byte[] array = IntegritiDefs.CommonCodebase.GetBytes(ref this.EntityData.m_generic, 0, 3);
					text = string.Format(StringTable.GetString(14851), array[0], array[1], array[2]);
					break;
				}
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TPERIOD:
					text = string.Format(StringTable.GetString(14954), this.EntityData.m_tperiod.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LCDMSG:
					text = string.Format(StringTable.GetString(14985), this.EntityData.m_lcdmsg.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_SCHEDULE:
					text = string.Format(StringTable.GetString(15008), this.EntityData.m_schedule.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_GVAR:
					text = string.Format(StringTable.GetString(15033), this.EntityData.m_gvar.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_AREA:
					text = string.Format(StringTable.GetString(15050), this.EntityData.m_area.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALIST:
					text = string.Format(StringTable.GetString(15067), this.EntityData.m_alist.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_DOOR:
					text = string.Format(StringTable.GetString(15094), this.EntityData.m_door.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_DLIST:
					text = string.Format(StringTable.GetString(15111), this.EntityData.m_dlist.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FLOOR:
					text = string.Format(StringTable.GetString(15138), this.EntityData.m_floor.m_floor);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FLIST:
					text = string.Format(StringTable.GetString(15157), this.EntityData.m_flist.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LIFT:
					text = string.Format(StringTable.GetString(15186), this.EntityData.m_lift.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LGROUP:
					text = string.Format(StringTable.GetString(15203), this.EntityData.m_lgroup.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LLIST:
					text = string.Format(StringTable.GetString(15232), this.EntityData.m_llist.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_XLIST:
					text = string.Format(StringTable.GetString(15259), this.EntityData.m_xlist.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_SIREN:
					text = string.Format(StringTable.GetString(15296), this.EntityData.m_siren.m_mod_type, this.EntityData.m_siren.m_mod_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PSTATE:
					text = string.Format(StringTable.GetString(15329), this.EntityData.m_paction.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ILOCK:
					text = string.Format(StringTable.GetString(15372), this.EntityData.m_ilock.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_COUNT:
					text = string.Format(StringTable.GetString(15399), this.EntityData.m_count.m_input_num, this.EntityData.m_count.m_mod_type, this.EntityData.m_count.m_mod_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PRESET:
					text = string.Format(StringTable.GetString(15458), this.EntityData.m_preset.m_index, this.EntityData.m_preset.m_msg);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TIMER:
					text = string.Format(StringTable.GetString(15497), this.EntityData.m_atimer.m_type, this.EntityData.m_atimer.m_number);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TELNO:
					text = string.Format(StringTable.GetString(15512), this.EntityData.m_telnum.m_number);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TELLIST:
					text = string.Format(StringTable.GetString(15553), this.EntityData.m_tellist.m_number);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PROCESSID:
					text = string.Format(StringTable.GetString(15604), this.EntityData.m_processid.m_num, this.EntityData.m_processid.m_subtype);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CFORMAT:
					text = string.Format(StringTable.GetString(15647), this.EntityData.m_cformat.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_GTIMER:
					text = string.Format(StringTable.GetString(15678), this.EntityData.m_gtimer.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOG:
					text = string.Format(StringTable.GetString(15713), new object[]
					{
						this.EntityData.m_alog.m_input_num,
						this.EntityData.m_alog.m_mod_type,
						this.EntityData.m_alog.m_mod_num
					});
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOGAUX:
					text = string.Format(StringTable.GetString(15768), this.EntityData.m_alogaux.m_aux_num, this.EntityData.m_alogaux.m_mod_type, this.EntityData.m_alogaux.m_mod_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ACON:
					text = string.Format(StringTable.GetString(15819), this.EntityData.m_aircon.m_unit);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CONSTANT:
					text = string.Format(StringTable.GetString(15868), this.ItemNumber);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PROCEDURE:
					text = string.Format(StringTable.GetString(15893), this.EntityData.m_procedure.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_COMPARE:
					text = string.Format(StringTable.GetString(15932), this.EntityData.m_compare.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_EOL:
					text = string.Format(StringTable.GetString(15955), this.EntityData.m_eol.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CTEMP:
					text = string.Format(StringTable.GetString(15970), this.EntityData.m_ctemplate.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CTASK:
					text = string.Format(StringTable.GetString(16005), this.EntityData.m_ctask.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LTYPE:
					text = string.Format(StringTable.GetString(16034), this.EntityData.m_ltype.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_QLTYPE:
					text = string.Format(StringTable.GetString(16061), this.EntityData.m_qltype.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_HOLIDAY:
					text = string.Format(StringTable.GetString(16108), this.EntityData.m_holiday.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_DNS:
					text = string.Format(StringTable.GetString(16131), this.EntityData.m_dns.m_number);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_APARTMENT:
					text = string.Format(StringTable.GetString(16158), this.EntityData.m_apartment.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ACTIONLIST:
					text = string.Format(StringTable.GetString(16185), this.EntityData.m_actionlist.m_item);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FOREIGN:
					text = string.Format(StringTable.GetString(16216), this.EntityData.m_foreign.m_reference);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CENTITY:
					text = string.Format(StringTable.GetString(16259), this.EntityData.m_centity.m_num);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FATFILE:
					text = string.Format(StringTable.GetString(16298), this.EntityData.m_fatfile.m_num, this.EntityData.m_fatfile.m_drive);
					break;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_OFFLINE:
					text = string.Format(StringTable.GetString(16349), this.EntityData.m_offline.m_num);
					break;
				// Entity types with no case of their own show the type plus the three bytes read
				// through m_constant, so every type still gets a string.
				default:
					text = string.Format(StringTable.GetString(16396), new object[]
					{
						this.EntityData.GetEntityType(),
						this.EntityData.m_constant.m_msb,
						this.EntityData.m_constant.m_isb,
						this.EntityData.m_constant.m_lsb
					});
					break;
			}
			return text;
		}


		/// <summary>
		/// Maps each type to the field that acts as its module number. For PRESET, TIMER and
		/// PROCESSID this is a message, type or subtype field, which then takes part in equality
		/// and ordering like a module number.
		/// </summary>
		private int GetModuleNumber()
		{
			IntegritiDefs.ENTITY_ENUM_T entityType = this.EntityData.GetEntityType();
			switch (entityType)
			{
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_INPUT:
					return (int)this.EntityData.m_input.m_mod_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODULE:
					return (int)this.EntityData.m_module.m_mod_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_READER:
					return (int)this.EntityData.m_reader.m_mod_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_AUX:
					return (int)this.EntityData.m_aux.m_mod_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_BUTTON:
					return (int)this.EntityData.m_button.m_mod_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_SIREN:
					return (int)this.EntityData.m_siren.m_mod_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_COUNT:
					return (int)this.EntityData.m_count.m_mod_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOG:
					return (int)this.EntityData.m_alog.m_mod_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOGAUX:
					return (int)this.EntityData.m_alogaux.m_mod_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PRESET:
					return this.EntityData.m_preset.m_msg;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TIMER:
					return this.EntityData.m_atimer.m_type;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PROCESSID:
					return this.EntityData.m_processid.m_subtype;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FILE:
					// A FILE key on a module struct uses its item as the module number; any other
					// FILE key returns its struct type as an int.
					if (IntegritiDefs.ModuleDimensions.IsModuleStruct(this.EntityData.m_fileid.m_file))
					{
						return this.EntityData.m_fileid.m_item;
					}
					return (int)this.EntityData.m_fileid.m_file;
			}
			// Types not listed have no module number and return 0.
			return 0;
		}


		/// <summary>
		/// Maps each type to the field that acts as its item number; USER, CONSTANT and GENERIC_MOD
		/// join three bytes into one 24-bit value.
		/// </summary>
		private int GetItemNumber()
		{
			switch (this.EntityData.GetEntityType())
			{
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_USER:
					// Bytes are joined high to low. Example: msb 1, isb 2, lsb 3 give 65536 + 512
					// + 3 = 66051.
					return this.EntityData.m_user.m_msb << 16 | this.EntityData.m_user.m_isb << 8 | this.EntityData.m_user.m_lsb;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_INPUT:
					return (int)this.EntityData.m_input.m_input_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_AUX:
					return (int)this.EntityData.m_aux.m_aux_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODULE:
					// A module key's item is its own module number, so ItemNumber equals
					// ModuleNumber for module keys.
					return (int)this.EntityData.m_module.m_mod_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FILE:
					return this.EntityData.m_fileid.m_item;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_DOORTYPE:
					return this.EntityData.m_dtype.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_QUALDOORTYPE:
					return (int)this.EntityData.m_qdtype.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_MODGROUP:
					return this.EntityData.m_mgrp.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PARTGROUP:
					return (int)this.EntityData.m_pgrp.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_QUALGROUP:
					return (int)this.EntityData.m_qgrp.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FPLATE:
					return (int)this.EntityData.m_fplate.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_READER:
					return (int)this.EntityData.m_reader.m_rdr_head;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_BUTTON:
					return this.EntityData.m_button.m_button;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_GENERIC_MOD:
				{
					byte[] array = IntegritiDefs.CommonCodebase.GetBytes(ref this.EntityData.m_generic, 0, 3);
					// Uses the same three bytes and byte order that ToString shows for generic
					// module keys.
					return (array[0] << 16 | array[1] << 8 | array[2]);
				}
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TPERIOD:
					return (int)this.EntityData.m_tperiod.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LCDMSG:
					return this.EntityData.m_lcdmsg.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_SCHEDULE:
					return (int)this.EntityData.m_schedule.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_GVAR:
					return this.EntityData.m_gvar.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_AREA:
					return (int)this.EntityData.m_area.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALIST:
					return (int)this.EntityData.m_alist.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_DOOR:
					return (int)this.EntityData.m_door.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_DLIST:
					return (int)this.EntityData.m_dlist.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FLOOR:
					return this.EntityData.m_floor.m_floor;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FLIST:
					return (int)this.EntityData.m_flist.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LIFT:
					return this.EntityData.m_lift.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LGROUP:
					return this.EntityData.m_lgroup.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LLIST:
					return (int)this.EntityData.m_llist.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_XLIST:
					return (int)this.EntityData.m_xlist.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_SIREN:
					// SIREN keys have no item number here and always report 0.
					return 0;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PSTATE:
					return this.EntityData.m_paction.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ILOCK:
					return this.EntityData.m_ilock.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_COUNT:
					return (int)this.EntityData.m_count.m_input_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PRESET:
					return this.EntityData.m_preset.m_index;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TIMER:
					return this.EntityData.m_atimer.m_number;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TELNO:
					return (int)this.EntityData.m_telnum.m_number;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_TELLIST:
					return this.EntityData.m_tellist.m_number;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PROCESSID:
					return this.EntityData.m_processid.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CFORMAT:
					return (int)this.EntityData.m_cformat.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_GTIMER:
					return this.EntityData.m_gtimer.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOG:
					return (int)this.EntityData.m_alog.m_input_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ALOGAUX:
					return (int)this.EntityData.m_alogaux.m_aux_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ACON:
					return this.EntityData.m_aircon.m_unit;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CONSTANT:
					// Same 24-bit join as USER, read from the constant member.
					return this.EntityData.m_constant.m_msb << 16 | this.EntityData.m_constant.m_isb << 8 | this.EntityData.m_constant.m_lsb;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_PROCEDURE:
					return this.EntityData.m_procedure.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_COMPARE:
					return this.EntityData.m_compare.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_EOL:
					return this.EntityData.m_eol.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CTEMP:
					return this.EntityData.m_ctemplate.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CTASK:
					return this.EntityData.m_ctask.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LTYPE:
					return this.EntityData.m_ltype.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_QLTYPE:
					return (int)this.EntityData.m_qltype.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_HOLIDAY:
					return (int)this.EntityData.m_holiday.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_DNS:
					return this.EntityData.m_dns.m_number;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_APARTMENT:
					return this.EntityData.m_apartment.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_ACTIONLIST:
					return this.EntityData.m_actionlist.m_item;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FOREIGN:
					return this.EntityData.m_foreign.m_reference;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_CENTITY:
					return this.EntityData.m_centity.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_FATFILE:
					return this.EntityData.m_fatfile.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_OFFLINE:
					return this.EntityData.m_offline.m_num;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_USER_QUAL:
					return this.EntityData.m_user_qual.m_number;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LOCATION:
					return (int)this.EntityData.m_location.m_number;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LOCKER:
					return (int)this.EntityData.m_locker.m_item;
				case IntegritiDefs.ENTITY_ENUM_T.ENTITY_LBANK:
					return (int)this.EntityData.m_lbank.m_item;
			}
			// Types not listed report item number 0, which makes IsWildcard true for them.
			return 0;
		}
	}
}
