/*
 * Keeps a table of struct descriptors keyed by STRUCT_TYPE_T, with a flag that latches true when
 * any added record fails its length or version check. The static instance is filled once, at type
 * initialisation, with one record per enum value, taking local size and version from
 * CommonCodebase. Other registries start empty and are filled per key through RegistryCache, which
 * creates them on first use and locks its dictionary around every access.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
	/// <summary>
	/// Class <c>StructRegistry</c> maps each STRUCT_TYPE_T to its descriptor and records whether any of them is incompatible.
	/// </summary>
	public sealed class StructRegistry
	{
		#region ---( private section )---
		private static StructRegistry s_instance;
		private Dictionary<STRUCT_TYPE_T, DirectoryRecord> structMap = new Dictionary<STRUCT_TYPE_T, DirectoryRecord>();
		#endregion ---( private section )---

		static StructRegistry()
		{
			// Filled in a local and assigned to s_instance only after every enum value has been
			// added.
			StructRegistry registry = new StructRegistry();
			foreach (STRUCT_TYPE_T t in Enum.GetValues(typeof(STRUCT_TYPE_T)))
			{
				DirectoryRecord record = new DirectoryRecord();
				record.FileType = t;
				record.LocalSize = (ushort)CommonCodebase.GenericStructSize(t);
				record.LocalVersion = (ushort)CommonCodebase.GenericStructVersion(t);
				registry.Add(record);
			}
			registry.Version = 264u;
			s_instance = registry;
		}

		public StructRegistry()
		{
		}

		public static StructRegistry Instance { get { return s_instance; } }

		public bool AnyIncompatibilities { get; private set; }

		public uint Version { get; set; }

		public void Add(DirectoryRecord record)
		{
			// The flag is set only here and never cleared, so one mismatching record marks the
			// registry incompatible from then on.
			if (!record.LengthMatches() || !record.VersionMatches())
				AnyIncompatibilities = true;
			// Adding a duplicate FileType overwrites the earlier record.
			structMap[record.FileType] = record;
		}

		public DirectoryRecord GetDescriptor(STRUCT_TYPE_T type)
		{
			DirectoryRecord record;
			// An unknown type yields a new all-zero record that is returned but not stored, so
			// later lookups for that type still miss.
			if (!structMap.TryGetValue(type, out record))
			{
				record = new DirectoryRecord
				{
					LocalVersion = 0,
					LocalSize = 0,
					DefinedSize = 0u,
					Length = 0,
					Version = 0,
					FileType = type
				};
			}
			return record;
		}
	}

	/// <summary>
	/// Class <c>RegistryCache</c> holds one <c>StructRegistry</c> per key; access is serialised.
	/// </summary>
	public static class RegistryCache
	{
		private static Dictionary<int, StructRegistry> s_registries = new Dictionary<int, StructRegistry>();

		public static void SetRegistry(int key, StructRegistry registry)
		{
			lock (s_registries)
			{
				s_registries[key] = registry;
			}
		}

		public static StructRegistry GetRegistry(int key)
		{
			lock (s_registries)
			{
				// A key that was never set throws KeyNotFoundException from the dictionary
				// indexer.
				return s_registries[key];
			}
		}

		public static void AddDescriptor(int key, DirectoryRecord record)
		{
			lock (s_registries)
			{
				StructRegistry registry;
				if (!s_registries.TryGetValue(key, out registry))
				{
					// The public constructor gives an empty registry with Version 0 and no
					// incompatibility, unlike the prefilled static Instance.
					registry = new StructRegistry();
					s_registries.Add(key, registry);
				}
				registry.Add(record);
			}
		}
	}
}
