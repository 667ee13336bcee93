/*
 * Gathers the small checks and key selectors that the firmware update form uses over modules,
 * readers and firmware summaries, along with the match modes it offers. DelegateCache holds
 * stateless tests and getters. LanModuleBinder, SelectAllContext, DeselectAllContext and
 * TargetTypeMatcher each carry fields that must be filled in before their methods are called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    public partial class FirmwareUpdateForm : XtraForm
    {
        #region enum

        [TypeConverter( typeof( EnumDescriptionTypeConverter ) )]
        public enum FirmwareMatchMode
        {
            [IRDescription( "Ready For Update (Online)" )]
            ReadyForUpdateOnline,

            [IRDescription( "On Selected Firmware" )]
            OnSelectedFirmware,

            [IRDescription( "Ready For Update (All)" )]
            ReadyForUpdateAll,

            [IRDescription( "All Modules" )]
            AllModules
        }
        #endregion Enum

        private sealed partial class DelegateCache
        {
            internal bool IsBelowMinimumFirmware( LanModuleDetails module )
            {
                // Only a strictly older version counts as below the minimum, so a module running
                // exactly the minimum version passes.
                return module.FirmwareVersion.CompareTo( FirmwareVersions.MinimumFirmwareVersion ) < 0;
            }

            internal ModuleType GetModuleType( LanModuleDetails module )
            {
                return module.ModuleType;
            }

            internal int GetModulePartition( LanModuleDetails module )
            {
                // The partition is worked out from the module's ID rather than read from a stored
                // field.
                return NaturalKey.GetPartition( module.ID );
            }

            internal long GetModuleId( LanModuleDetails module )
            {
                return module.ID;
            }

            internal bool IsNotNull( FirmwareSummaryDetails firmware )
            {
                return firmware != null;
            }

            internal long GetSortableFirmwareVersion( FirmwareSummaryDetails firmware )
            {
                return firmware.SortableFirmwareVersion;
            }

            internal bool IsRecommended( FirmwareSummaryDetails firmware )
            {
                return firmware.IsRecommendedFirmware;
            }

            internal long GetSortableVersionKey( FirmwareSummaryDetails firmware )
            {
                // Returns the same number as GetSortableFirmwareVersion, so sorting by either key
                // gives the same order.
                return firmware.SortableFirmwareVersion;
            }

            internal bool HasRecommendedFirmware( FirmwareSummaryDetails firmware )
            {
                return firmware.IsRecommendedFirmware;
            }
        }

        private sealed class LanModuleBinder
        {
            public LANModuleBase TargetModule;

            internal bool MatchesLanModule( UnibusModule module )
            {
                // The cast to object forces a plain reference null test that skips any overloaded
                // operator. Checking for null first means a unibus module with no LAN module
                // simply fails to match instead of throwing. TargetModule must be set.
                return (object)module.LANModule != null && module.LANModule.ID == TargetModule.ID;
            }

            internal bool MatchesModuleId( DiscoveredSiferReader reader )
            {
                // TargetModule must be set before this is called, or reading its ID throws.
                return reader.ModuleID == TargetModule.ID;
            }
        }

        private sealed class SelectAllContext
        {
            public List<LanModuleDetails> Modules;
            public Func<LanModuleDetails, bool> Predicate;

            internal bool ContainsModule( LanModuleDetails module )
            {
                // List Contains uses the default equality check and scans the whole list, so each
                // call costs time in proportion to the list's size.
                return Modules.Contains( module );
            }
        }

        private sealed class DeselectAllContext
        {
            public List<LanModuleDetails> Modules;
            public Func<LanModuleDetails, bool> Predicate;

            internal bool ContainsModule( LanModuleDetails module )
            {
                return Modules.Contains( module );
            }
        }

        private sealed class TargetTypeMatcher
        {
            public string FirstTargetType;
            public string SecondTargetType;

            internal bool MatchesFirstTargetType( FirmwareSummaryDetails firmware )
            {
                // String == is an ordinal, case-sensitive comparison. A null FirstTargetType
                // matches only firmware whose TargetType is also null.
                return firmware.TargetType == FirstTargetType;
            }

            internal bool MatchesSecondTargetType( FirmwareSummaryDetails firmware )
            {
                return firmware.TargetType == SecondTargetType;
            }
        }
    }
}
