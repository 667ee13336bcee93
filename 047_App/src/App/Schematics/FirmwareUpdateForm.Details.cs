/*
 * Defines the row models behind the firmware update form's views: one summary per available
 * firmware file, LAN module rows that can carry Unibus module and SIFER reader lists, and progress
 * rows for running updates. BindDataSources hands the form's firmwareSummaries and lanModules
 * collections to their binding sources, and the row accessors cast a tile view row back to a
 * summary. Each details type parses its firmware version string into a Version and exposes a long
 * from ToFirmwareVersionKey for sorting. Equality is by key (type and version for summaries, ID
 * for modules, serial number for readers), so lookups and sets treat matching rows as one.
 * Progress descriptions show text through ToString and a percentage through IConvertible.ToInt32.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
	public partial class FirmwareUpdateForm : XtraForm
	{
		/// <summary>
		/// The data sources are set before the refresh so that the modules grid redraws from the
		/// current lanModules list.
		/// </summary>
		private void BindDataSources()
		{
			firmwareSummarySource.DataSource = firmwareSummaries;
			lanModuleSource.DataSource = lanModules;
			m_gridModules.RefreshDataSource();
		}

		/// <summary>
		/// Returns null when the tile view row is not a FirmwareSummaryDetails.
		/// </summary>
		private FirmwareUpdateForm.FirmwareSummaryDetails GetFirmwareSummaryAt(int rowHandle)
		{
			return tileViewFirmwareSummary.GetRow(rowHandle) as FirmwareUpdateForm.FirmwareSummaryDetails;
		}

		private FirmwareUpdateForm.FirmwareSummaryDetails FindFirmwareSummaryAt(int rowHandle)
		{
			return tileViewFirmwareSummary.GetRow(rowHandle) as FirmwareUpdateForm.FirmwareSummaryDetails;
		}

		private FirmwareUpdateForm.FirmwareSummaryDetails ResolveFirmwareSummaryAt(int rowHandle)
		{
			return tileViewFirmwareSummary.GetRow(rowHandle) as FirmwareUpdateForm.FirmwareSummaryDetails;
		}

		private FirmwareUpdateForm.FirmwareSummaryDetails LookupFirmwareSummaryAt(int rowHandle)
		{
			return tileViewFirmwareSummary.GetRow(rowHandle) as FirmwareUpdateForm.FirmwareSummaryDetails;
		}

		private FirmwareUpdateForm.FirmwareSummaryDetails RowFirmwareSummaryAt(int rowHandle)
		{
			return tileViewFirmwareSummary.GetRow(rowHandle) as FirmwareUpdateForm.FirmwareSummaryDetails;
		}

		#region FirmwareSummaryDetails

		/// <summary>
		/// Tile model for one firmware file, with counts of how many modules of its target type
		/// already run its version.
		/// </summary>
		private class FirmwareSummaryDetails
		{
			[SuppressMessage("Style", "IDE0051:Remove unused private members", Justification = "Used by PagedList")]
			public FirmwareSummaryDetails()
			{
			}

			/// <summary>
			/// FirmwareVersion stays null for a blank version string. Version's constructor throws
			/// for text it cannot parse, or for a single number such as "5", which it does not
			/// accept.
			/// </summary>
			public FirmwareSummaryDetails(ControllerFileObject fwFile)
			{
				FirmwareFile = fwFile;
				ModuleType = fwFile.TargetModuleType;
				UnibusType = fwFile.TargetUnibusType;
				if (!string.IsNullOrWhiteSpace(fwFile.Version))
				{
					FirmwareVersion = new Version(fwFile.Version);
				}
				IsRecommendedFirmware = (fwFile.AutoCreated);
			}

			public ControllerFileObject FirmwareFile { get; set; }

			public Version FirmwareVersion { get; set; }

			/// <summary>
			/// Gives grid columns a long to sort on in place of the Version object. The conversion,
			/// including for a null version, is left to ToFirmwareVersionKey.
			/// </summary>
			public long SortableFirmwareVersion => ToFirmwareVersionKey(FirmwareVersion);

			/// <summary>
			/// The size is cast to ulong only after it is checked to be positive; a missing file or
			/// a size of zero or less shows an empty string.
			/// </summary>
			public string FileSize => (FirmwareFile?.SizeBytes ?? 0L) > 0L ? Misc.SmartFormatBytes((ulong)FirmwareFile.SizeBytes) : "";

			/// <summary>
			/// DateTime.MinValue stands in when no file is attached, so sorting by date still
			/// works.
			/// </summary>
			public DateTime CreatedDate => FirmwareFile?.CreationTime ?? DateTime.MinValue;

			public string TargetType => ControllerFileObject.GetTargetType(ModuleType, UnibusType) ?? "";

			public ModuleType ModuleType { get; set; }

			public LANModuleType LanModuleType => FirmwareFile?.LanModuleType ?? default(LANModuleType);

			public UnibusType UnibusType { get; set; }

			public string FileName
			{
				get
				{
					// A null file, or a blank name, shows the translated "not available" text
					// rather than an empty label.
					if (string.IsNullOrWhiteSpace(FirmwareFile?.FileName))
					{
						return TS.TranslateFS("File: Not Available");
					}
					return TS.TranslateFS("File: {0}", FirmwareFile.FileName);
				}
			}

			public int NumModulesOnFirmware { get; set; }
			public int TotalModulesOfType { get; set; }

			/// <summary>
			/// For example, 3 of 8 modules on this firmware shows "3 / 8".
			/// </summary>
			public string UpdatedModuleSummary => string.Format("{0} / {1}", NumModulesOnFirmware, TotalModulesOfType);

			public bool IsRecommendedFirmware { get; set; }

			/// <summary>
			/// Integer truncation applies: 3 of 8 gives 37.5, which becomes 37.
			/// </summary>
			public int PercentOfModules => (int)(((double)NumModulesOnFirmware / (double)TotalModulesOfType) * 100);

			/// <summary>
			/// Two summaries with the same module type, unibus type and version share a key even if
			/// they come from different files; two null versions count as equal.
			/// </summary>
			public (ModuleType, UnibusType, Version) GetKey()
			{
				return (ModuleType, UnibusType, FirmwareVersion);
			}

			public override bool Equals(object obj)
			{
				if (obj is FirmwareSummaryDetails other)
				{
					return GetKey().Equals(other.GetKey());
				}

				return false;
			}

			public override int GetHashCode()
			{
				return GetKey().GetHashCode();
			}
		}

		#endregion FirmwareSummaryDetails

		#region LanModuleDetails

		/// <summary>
		/// Grid row built from a LAN module. The constructor copies values once, so the row does
		/// not follow later changes to the module.
		/// </summary>
		private class LanModuleDetails
		{
			public LanModuleDetails(LANModuleBase lanModule)
			{
				Name = lanModule.Name;
				ID = lanModule.ID;
				Address = lanModule.Address;
				// Status and the Controller and Site texts stay null when the module has no state,
				// controller or site.
				Status = lanModule.State?.Summary;
				Controller = lanModule.Controller?.ToString();
				Site = lanModule.Site?.ToString();

				if (!string.IsNullOrWhiteSpace(lanModule.FirmwareVersion))
				{
					FirmwareVersion = new Version(lanModule.FirmwareVersion);
				}
				ModuleType = lanModule.ModuleType;
				// A state that is not a ModuleState counts as not present on the bus.
				IsPresentOnBus = (lanModule.State as ModuleState)?.PresentOnBus ?? false;
				// Only control modules whose controller is a Controller get a serial number; other
				// modules keep null.
				if (lanModule is ControlModule controlModule)
				{
					if (controlModule.Controller is Controller controller)
					{
						SerialNumber = controller.SerialNumber;
					}
				}
			}

			[IRDisplayName("Name")]
			public string Name { get; set; }

			[IRDisplayName("Serial Number")]
			public string SerialNumber { get; set; }

			public long ID { get; set; }

			/// <summary>
			/// The "ID" caption labels Address. The numeric ID above it is what equality uses.
			/// </summary>
			[IRDisplayName("ID")]
			public string Address { get; set; }

			[IRDisplayName("Is Present On Bus")]
			public bool IsPresentOnBus { get; set; }

			[IRDisplayName("Status")]
			public string Status { get; set; }

			[IRDisplayName("Controller")]
			public string Controller { get; set; }

			[IRDisplayName("Site")]
			public string Site { get; set; }

			[IRDisplayName("Firmware Version")]
			public Version FirmwareVersion { get; set; }

			public long SortableFirmwareVersion => ToFirmwareVersionKey(FirmwareVersion);

			public string ModuleFirmwareVersion => FirmwareVersion?.ToString();

			/// <summary>The panel (controller) the module belongs to, from its natural key.</summary>
			public int ModuleTemplateID => NaturalKey.GetPartition(ID);

			[IRDisplayName("Module Type")]
			public ModuleType ModuleType { get; set; }

			/// <summary>
			/// Starts false, because the constructor never sets it.
			/// </summary>
			[IRDisplayName("Selected")]
			public bool Selected { get; set; }

			/// <summary>
			/// The constructor does not fill this list or the SIFER reader list, so both stay null
			/// until set.
			/// </summary>
			[IRDisplayName("Unibus Modules")]
			public List<UnibusModuleDetails> UnibusModules { get; set; }

			[IRDisplayName("SIFER Readers")]
			public List<SiferReaderDetails> SiferReaders { get; set; }

			#region Equality Members

			/// <summary>
			/// Rows for the same module ID match even if their other values differ.
			/// </summary>
			public override bool Equals(object obj)
			{
				return ((obj is LanModuleDetails other) && ID == other.ID);
			}

			public override int GetHashCode()
			{
				return ID.GetHashCode();
			}
			#endregion
		}

		#endregion LanModuleDetails

		#region UnibusModuleDetails

		/// <summary>
		/// Child row for one Unibus module, parsed the same way as LAN module rows and matched by
		/// ID.
		/// </summary>
		private class UnibusModuleDetails
		{
			public UnibusModuleDetails(UnibusModule unibusModule)
			{
				SerialNumber = unibusModule.SerialNumber;
				ID = unibusModule.ID;
				UnibusType = unibusModule.UnibusType;
				if (!string.IsNullOrWhiteSpace(unibusModule.FirmwareVersion))
				{
					FirmwareVersion = new Version(unibusModule.FirmwareVersion);
				}
			}

			[IRDisplayName("Serial Number")]
			public string SerialNumber { get; set; }

			[IRDisplayName("ID")]
			public long ID { get; set; }

			[IRDisplayName("Unibus Type")]
			public UnibusType UnibusType { get; set; }

			[IRDisplayName("Firmware Version")]
			public Version FirmwareVersion { get; set; }

			public long SortableFirmwareVersion => ToFirmwareVersionKey(FirmwareVersion);

			#region Equality Members

			public override bool Equals(object obj)
			{
				// If parameter is null, return false.
				return ((obj is UnibusModuleDetails other) && ID == other.ID);
			}

			public override int GetHashCode()
			{
				return ID.GetHashCode();
			}
			#endregion
		}

		#endregion UnibusModuleDetails

		#region SiferReaderDetails

		private class SiferReaderDetails
		{
			public SiferReaderDetails(DiscoveredSiferReader siferReader)
			{
				SerialNumber = siferReader.SerialNumber;
				// SIP2 maps to Sifer24 and MercSifer24S4 maps to Sifer24S4. Any other hardware
				// type also falls back to Sifer24.
				ReaderType = siferReader.HardwareType switch
				{
					IXLAVO.Integriti.DbObjects.ReaderHardwareType.SIP2 => IXLAVO.Integriti.DbObjects.UnibusType.Sifer24,
					IXLAVO.Integriti.DbObjects.ReaderHardwareType.MercSifer24S4 => IXLAVO.Integriti.DbObjects.UnibusType.Sifer24S4,
					_ => IXLAVO.Integriti.DbObjects.UnibusType.Sifer24,
				};
				if (!string.IsNullOrWhiteSpace(siferReader.FirmwareVersion))
				{
					FirmwareVersion = new Version(siferReader.FirmwareVersion);
				}
			}

			[IRDisplayName("Serial Number")]
			public string SerialNumber { get; set; }

			[IRDisplayName("Reader Type")]
			public UnibusType ReaderType { get; set; }

			[IRDisplayName("Firmware Version")]
			public Version FirmwareVersion { get; set; }

			public long SortableFirmwareVersion => ToFirmwareVersionKey(FirmwareVersion);

			#region Equality Members

			/// <summary>
			/// Readers match by serial number only.
			/// </summary>
			public override bool Equals(object obj)
			{
				// If parameter is null, return false.
				return ((obj is SiferReaderDetails other) && SerialNumber == other.SerialNumber);
			}

			public override int GetHashCode()
			{
				return SerialNumber.GetHashCode();
			}
			#endregion
		}

		#endregion SiferReaderDetails

		#region FirmwareUpdateProgressItem

		/// <summary>
		/// One progress row per module update, told apart by OperationID. Progress is null until
		/// UpdateProgress is first called.
		/// </summary>
		public class FirmwareUpdateProgressItem
		{
			public FirmwareUpdateProgressItem(int panelId, Guid operationId, string controllerName, string moduleName, string fileName)
			{
				PanelId = panelId;
				OperationID = operationId;
				PanelName = controllerName;
				ModuleName = moduleName;
				FileName = fileName;
			}

			public Guid OperationID { get; set; }

			[IRDisplayName("Controller ID")]
			public int PanelId { get; set; }

			[IRDisplayName("Controller")]
			public string PanelName { get; set; }

			[IRDisplayName("Module")]
			public string ModuleName { get; set; }

			[IRDisplayName("File Name")]
			public string FileName { get; set; }

			public FirmwareUpdateProgressDescription Progress { get; private set; }

			/// <summary>
			/// Each call swaps in a new description instead of changing the old one, so a reader of
			/// Progress sees a consistent current and max.
			/// </summary>
			public void UpdateProgress(int current, int max, string description)
			{
				Progress = new FirmwareUpdateProgressDescription(current, max, description);
			}
		}

		/// <summary>
		/// Serves as both the progress text and the percentage: ToString returns the description,
		/// and converting to Int32 returns Percentage.
		/// </summary>
		public class FirmwareUpdateProgressDescription : ConvertibleBase, IConvertible
		{
			private readonly int m_current;
			private readonly int m_max;

			internal FirmwareUpdateProgressDescription(int current, int max, string description)
			{
				m_current = current;
				m_max = max;
				Description = description;
			}

			public string Description { get; private set; }

			internal int Percentage
			{
				get
				{
					// A max of zero or less is shown as complete, which also avoids dividing by
					// zero.
					if (m_max <= 0)
					{
						return 100;
					}
					// For example, current 1 and max 3 gives 33.3, which is truncated to 33.
					return (int)((m_current / (double)m_max) * 100);
				}
			}

			public override string ToString()
			{
				return Description;
			}

			/// <summary>
			/// Reports Int32 so that generic conversion code takes ToInt32 and gets the percentage.
			/// </summary>
			System.TypeCode IConvertible.GetTypeCode()
			{
				return System.TypeCode.Int32;
			}

			int IConvertible.ToInt32(IFormatProvider provider)
			{
				return Percentage;
			}
		}

		#endregion FirmwareUpdateProgressItem
	}
}
