/*
 * Gathers a snapshot of the host machine for support data into one serializable object. It records
 * machine and OS identity, versions, CPU and memory, drives, installation folder size and file
 * versions, user and domain, time zone and network adapters. GenerateSystemInfo fills the fields
 * in a fixed order inside a single try block, so a failure stops collection at that point and
 * leaves the later fields unset rather than throwing. SupportSiteSummary is a separate holder of
 * site entity counts and per-day rates, labelled and marked read-only through component model
 * attributes; nothing here computes its values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Microsoft.VisualBasic.Devices;
using IXLAVO.Util;

namespace IXLAVO.Integriti.SharedTypes.SupportData
{
    [Serializable]
    public class SupportDataSystemInfo
    {
        public string ComputerName { get; set; }
        public string OS { get; set; }
        public string DotNetVersion { get; set; }
        public string ApplicationVersion { get; set; }
        public long TickCount { get; set; }
        public int CPUCores { get; set; }
        public int RamMB { get; set; }
        public string HardDriveInfo { get; set; }
        public string InstallationDirectory { get; set; }
        public int InstallationDirectorySizeMB { get; set; }
        public string WindowsUsername { get; set; }
        public string Domain { get; set; }
        public string NetworkSummary { get; set; }
        public string TimeZone { get; set; }
        public string InstalledFileDetails { get; set; }

        public SupportDataSystemInfo()
        {
        }

        /// <summary>
        /// Always returns an object, never null. Any exception is swallowed, so fields set before
        /// the failing step keep their values and all later ones stay null or zero. For example, if
        /// the drive listing throws, ComputerName through RamMB are filled but HardDriveInfo and
        /// everything after it are empty.
        /// </summary>
        public static SupportDataSystemInfo GenerateSystemInfo()
        {
            var info = new SupportDataSystemInfo();

            try
            {
                // Basic system info
                info.ComputerName = Environment.MachineName;
                info.OS = Misc.GetOperatingSystemVersionDescription();
                info.DotNetVersion = Misc.GetFullDotNetVersion().ToString();
                info.ApplicationVersion = Misc.GetApplicationVersionString();
                // Environment.TickCount is an int of milliseconds since system start that wraps to
                // negative after about 24.9 days, so this long field still only holds int-range
                // values.
                info.TickCount = Environment.TickCount;
                info.CPUCores = Environment.ProcessorCount;

                // Get physical memory using VisualBasic.Devices.ComputerInfo
                var computerInfo = new ComputerInfo();
                // Integer division truncates at each step. For example, 17,179,869,184 bytes /
                // 1024 = 16,777,216 KB, then / 1024 = 16384 MB.
                info.RamMB = (int)(computerInfo.TotalPhysicalMemory / 1024) / 1024; // Convert bytes to MB

                // Hard drive info
                var drives = DriveInfo.GetDrives();
                // Only drives reporting IsReady are listed, one per line, with free and total
                // space truncated to whole MB. An empty or disconnected removable drive is skipped
                // rather than causing an exception.
                info.HardDriveInfo = string.Join(Environment.NewLine, drives
                    .Where(d => d.IsReady)
                    .Select(d => $"{d.Name} - Free: {d.AvailableFreeSpace / 1024 / 1024}MB, Total: {d.TotalSize / 1024 / 1024}MB"));

                // Installation directory info
                info.InstallationDirectory = Misc.GetAssemblyDirectory();
                // The size returned for the installation folder is divided by 1024 twice with
                // truncation, the same as the RAM figure.
                info.InstallationDirectorySizeMB = (int)(Misc.GetDirectorySize(new DirectoryInfo(info.InstallationDirectory)) / 1024) / 1024;

                // User and domain info
                info.WindowsUsername = Environment.UserName;
                info.Domain = Environment.UserDomainName;
                // TimeZoneInfo.ToString returns the zone's display name, not its id.
                info.TimeZone = TimeZoneInfo.Local.ToString();

                // Network info
                var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                var networkSummary = new List<string>();
                // Every adapter is listed, including those that are down. Speed is the raw value
                // the adapter reports, in bits per second.
                foreach (var nic in networkInterfaces)
                {
                    // All unicast addresses of an adapter, IPv4 and IPv6, are joined with commas.
                    // Adapters are separated by newlines when the summary is joined.
                    var nicInfo = $"{nic.Name} - Status: {nic.OperationalStatus}, Speed: {nic.Speed}, Type: {nic.NetworkInterfaceType}, MAC: {nic.GetPhysicalAddress()}, IPs: {string.Join(", ", nic.GetIPProperties().UnicastAddresses.Select(a => a.Address))}";
                    networkSummary.Add(nicInfo);
                }
                info.NetworkSummary = string.Join(Environment.NewLine, networkSummary);

                // File versions
                var directoryInfo = new DirectoryInfo(info.InstallationDirectory);
                // Lists every file under the installation folder recursively, so a large folder
                // makes this step slow. An access error here ends collection, and
                // InstalledFileDetails stays null.
                FileInfo[] files = directoryInfo.GetFiles("*.*", SearchOption.AllDirectories);
                // Entries take the form "path: version" and are separated by semicolons. Paths
                // containing semicolons would make the list ambiguous to split.
                info.InstalledFileDetails = string.Join(";", files.Select(f =>
                    f.FullName + ": " + GetFileVersion(f.FullName)
                ));
            }
            catch (Exception)
            {
                // Suppress all errors
            }

            return info;
        }

        /// <summary>
        /// Returns "NO" when a file has no version resource or cannot be read. This keeps one bad
        /// file from aborting the whole listing.
        /// </summary>
        private static string GetFileVersion(string filePath)
        {
            try
            {
                var versionInfo = FileVersionInfo.GetVersionInfo(filePath);
                return versionInfo?.FileVersion ?? "NO";
            }
            catch (Exception)
            {
                return "NO";
            }
        }
    }

    /// <summary>
    /// Counts describing a site's configuration and activity. DisplayName gives each count its
    /// shown label, and ReadOnly marks it as not editable in views that honour component model
    /// attributes.
    /// </summary>
    public class SupportSiteSummary
    {
        [DisplayName("Controller Count")]
        [ReadOnly(true)]
        public int NumControllers { get; set; }

        [DisplayName("Hardware Module Count")]
        [ReadOnly(true)]
        public int NumHWModules { get; set; }

        [DisplayName("Integrated Device Count (Top Level)")]
        [ReadOnly(true)]
        public int NumStandaloneIntegratedDevices { get; set; }

        [DisplayName("Integrated Device Count (Child)")]
        [ReadOnly(true)]
        public int NumChildIntegratedDevices { get; set; }

        [DisplayName("Site Count")]
        [ReadOnly(true)]
        public int NumSites { get; set; }

        [DisplayName("Partition Count")]
        [ReadOnly(true)]
        public int NumPartitions { get; set; }

        [DisplayName("User Count")]
        [ReadOnly(true)]
        public int NumUsers { get; set; }

        [DisplayName("Door Count (Integriti)")]
        [ReadOnly(true)]
        public int NumDoors { get; set; }

        [DisplayName("Door Count (3rd Party)")]
        [ReadOnly(true)]
        public int NumThirdPartyDoors { get; set; }

        [DisplayName("Area Count")]
        [ReadOnly(true)]
        public int NumAreas { get; set; }

        [DisplayName("Input Count")]
        [ReadOnly(true)]
        public int NumInputs { get; set; }

        [DisplayName("Scheduled Task Count (Review)")]
        [ReadOnly(true)]
        public int NumScheduledTasks_Review { get; set; }

        [DisplayName("Scheduled Task Count (Time)")]
        [ReadOnly(true)]
        public int NumScheduledTasks_Time { get; set; }

        [DisplayName("Scheduled Task Count (Custom Item)")]
        [ReadOnly(true)]
        public int NumScheduledTasks_CustomItem { get; set; }

        [DisplayName("Scheduled Task Count (Integration)")]
        [ReadOnly(true)]
        public int NumScheduledTasks_Integration { get; set; }

        [DisplayName("Communication Handler Count")]
        [ReadOnly(true)]
        public int NumCommunicationHandlers { get; set; }

        [DisplayName("Custom Enhancement Count")]
        [ReadOnly(true)]
        public int NumCustomEnhancements { get; set; }

        [DisplayName("Schematic Map Count")]
        [ReadOnly(true)]
        public int NumMaps { get; set; }

        [DisplayName("Operator Count")]
        [ReadOnly(true)]
        public int NumOperators { get; set; }

        [DisplayName("Operator Type Count")]
        [ReadOnly(true)]
        public int NumOperatorTypes { get; set; }

        [DisplayName("Schematic Map Group Count")]
        [ReadOnly(true)]
        public int NumMapGroups { get; set; }

        [DisplayName("Alert Definition Count")]
        [ReadOnly(true)]
        public int NumAlertDefinitions { get; set; }

        /// <summary>
        /// Holds whatever value is assigned; this class computes no daily average itself.
        /// </summary>
        [DisplayName("Alerts/Day")]
        [ReadOnly(true)]
        public int NumAlertsPerDay_last_28_days { get; set; }

        [DisplayName("Alert Triggers/Day")]
        [ReadOnly(true)]
        public int NumAlertsTriggeredPerDay_last_28_days { get; set; }

        [DisplayName("Review/Day")]
        [ReadOnly(true)]
        public int NumReviewPerDay_recently { get; set; }
    }
}
