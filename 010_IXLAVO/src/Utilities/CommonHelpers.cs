using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Utilities
{
    /// <summary>
    /// generic utility methods for general purpose lib
    /// </summary>
    public static class CommonHelpers
    {
        /// <summary>
        /// The layout must match the native structure the API fills: two 32-bit unsigned fields, in
        /// this order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LastInputInfo
        {
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Size;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 LastInputTime;
        }

        [DllImport("user32.dll", EntryPoint = "GetLastInputInfo")]
        private static extern bool GetLastInputInfo(ref LastInputInfo lastInputInfo);

        private static readonly Dictionary<Tuple<Type, Type>, bool> GenericDefinitionCache =
            new Dictionary<Tuple<Type, Type>, bool>();

        public enum Mode
        {
            Default,
            Alternate,
            Extended,
        }

        /// <summary>
        /// this method wraps null checking and Equals method in one...available on any object
        /// </summary>
        /// <param name="value1">the object which Equals method should be called on</param>
        /// <param name="value2">the object to compare to the first object</param>
        /// <returns>true/false</returns>
        public static bool ObjectsEqual(object value1, object value2)
        {
            if (ReferenceEquals(value1, value2))
                return true;

            if (value1 != null)
            {
                return value1.Equals(value2);
            }
            else
            {
                // value1 is null here and value2 cannot be, because two nulls already returned
                // true above. So the call cannot throw NullReferenceException.
                return value2.Equals(value1);
            }
        }

        /// <summary>
        /// Gets the product version number for the executing assembly
        /// </summary>
        /// <returns>
        /// String which identifies the product version
        /// </returns>
        public static string GetEntryAssemblyVersionString()
        {
            return GetAssemblyVersionString(Assembly.GetEntryAssembly());
        }

        /// <summary>
        /// Gets the product version number for the Version object.
        /// </summary>
        /// <returns></returns>
        public static Version GetEntryAssemblyVersion()
        {
            return GetAssemblyVersion(Assembly.GetEntryAssembly());
        }


        /// <summary>
        /// Gets the product version number for the assembly passed in.
        /// </summary>
        /// <param name="assembly">
        /// Assembly to get product version number for
        /// </param>
        /// <returns></returns>
        public static string GetAssemblyVersionString(Assembly assembly)
        {
            return GetAssemblyVersion(assembly).ToString();
        }

        /// <summary>
        /// Gets the product version number for the assembly passed in as the Version object.
        /// </summary>
        /// <param name="assembly">
        /// Assembly to get product version number for
        /// </param>
        /// <returns></returns>
        public static Version GetAssemblyVersion(Assembly assembly)
        {

            if (null == assembly)
            {
                // A null assembly, such as a missing entry assembly under an unmanaged host, gives
                // version 0.0.
                return new Version();
            }

            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);

            // Built from the file version resource, not from the assembly's identity version.
            return new Version(versionInfo.FileMajorPart, versionInfo.FileMinorPart, versionInfo.FileBuildPart, versionInfo.FilePrivatePart);
            }


        /// <summary>
        /// Gets the .NET Framework version number.  For 4.5 and greater, use the simple logic for version.  If Registry lookup fails, return Environment.Version.
        /// </summary>
        /// <returns>string</returns>
        public static string GetDotNetVersionString()
        {
            var version = GetDotNetVersion();
            // Build 99999 is the marker GetDotNetVersion returns for a release key it does not
            // list. Only in that case is the registry Version string read here.
            if (version.Build != 99999)
                return new Version(version.Major, version.Minor, version.Build).ToString();
            else
            {
                object value;
                if (RegistryHelper2.TryGetValue(Registry.LocalMachine, "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", "Version", out value))
                { // Get .NET Framework 4.5 version if available.
                    if ((value as string) != null)
                    {
                        if ((value as string).Contains("."))  // V4.5+
                        {
                            var parts = (value as string).Split(new char[] { char.Parse(".") }, StringSplitOptions.RemoveEmptyEntries);
                            // Drops the last part when there are more than two. For example, a
                            // value with three parts such as 4.8.x keeps "4.8", while "4.8" is
                            // kept whole.
                            int count = parts.Count() > 2 ? parts.Count() - 1 : parts.Count();
                            return String.Join(".", parts.Take(count));
                        }
                    }
                }
                // Reached when the Version value is missing, is not a string or has no dot. The
                // result is major.minor plus ".*".
                return ((version.Major + "." + version.Minor) + ".*");
            }
        }


        /// <summary>
        /// Gets the .NET Framework build/release version number for v4.5 and greater versions.  If Registry lookup fails, return Environment.Version.
        /// </summary>
        /// <returns>System.Version</returns>
        public static Version GetDotNetVersion()
        {
            object value;
            int release;
            //Get .NET 4.5 version if available.
             if (RegistryHelper2.TryGetValue(Registry.LocalMachine, "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", "Release", out value) && value is int)
              release = (int)value;
              else
              return Environment.Version;

             
                   //List found at https://docs.microsoft.com/en-us/dotnet/framework/migration-guide/how-to-determine-which-versions-are-installed
                   if (release < 378389)
                   {
                      return Environment.Version;
                   }
                   // Each listed release key maps to a version, and the key itself is kept as the
                   // Revision.
                   if (release == 378389)
                   {
                      return new Version(4, 5, 0, release);
                   }
                   if (release == 378675 || release == 378758 )
                   {
                      return new Version(4, 5, 1, release);
                   }
                   if (release == 379893)
                   {
                      return new Version(4, 5, 2, release);
                   }
                   if (release == 393295 || release == 393297)
                   {
                      return new Version(4, 6, 0, release);
                   }
                   if (release == 394254 || release == 394271)
                   {
                      return new Version(4, 6, 1, release);
                   }
                   if (release == 394802 || release == 394806)
                   {
                      return new Version(4, 6, 2, release);
                   }
                   if (release == 460798 || release == 460805)
                   {
                      return new Version(4, 7, 0, release);
                   }
                   if (release == 461308 || release == 461310)
                   {
                      return new Version(4, 7, 1, release);
                   }
                   if (release == 461808 || release == 461814)
                   {
                      return new Version(4, 7, 2, release);
                   }
                   if (release == 528040 || release == 528049 || release == 528372 || release == 528449)
                   {
                      return new Version(4, 8, 0, release);
                   }
                   if (release == 533320 || release == 533325 || release == 533509)
                   {
                      return new Version(4, 8, 1, release);
                   }
                   // Every release not listed above gets the 99999 build marker. That includes
                   // values that fall between listed ones, not only newer ones.
                   // GetDotNetVersionString depends on this marker.
                   return new Version(4, 8, 99999, release);
        }

        /// <summary>
        /// Gets OS version info
        /// Uses Environment.OSVersion which only works on WIndows 8 or Lower
        /// Reference: https://msdn.microsoft.com/en-us/library/system.environment.osversion(v=vs.110).aspx
        /// </summary>
        /// <returns>string indicating windows version</returns>
        [Obsolete("Environment.OSVersion doesn't work for Windows 8.1 or higher (unless support is explicitly added in the manifest file for the app). Use GetOperatingSystemVersionDescription to get a description of the OS Version")]
        public static string GetOsVersionString()
        {
            return Environment.OSVersion.ToString();
        }

        /// <summary>
        /// Gets windows build number from the Windows registry
        /// </summary>
        /// <returns>build number, or the Environment build number if nothing is found</returns>
        public static int GetWindowsBuildNumber()
        {
            object value;
            if (RegistryHelper2.TryGetValue(Registry.LocalMachine, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentBuildNumber",  out value))
            {
                int buildNumber;
                // CurrentBuildNumber is stored as a string. A value that is missing or not a
                // string falls back to the build number the runtime reports.
                if (int.TryParse(value as string, out buildNumber))
                    return buildNumber;
            }
            return Environment.OSVersion.Version.Build;
        }

        /// <summary>
        /// Gets Windows OS version
        /// </summary>
        /// <returns>string - version</returns>
        public static string GetOperatingSystemDescription()
           
        {
            // Any exception while reading or formatting returns the runtime's OS string.
            try
            {
                var buildNumber = GetWindowsBuildNumber(); // Query registry build number, because Environment variable only allows up to Windows 8.
                StringBuilder retVal;
                // Build 22000 and above is treated as Windows 11. The registry product name is
                // appended after that label.
                if (buildNumber >= 22000) //Windows 11 build #.
                {
                    retVal = new StringBuilder("Windows 11");
                    object productName;
                   if(RegistryHelper2.TryGetValue(Registry.LocalMachine, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName",  out productName))
                        retVal.AppendFormat(" {0}", productName);
              }
                else
                {
                    object productName;
                    //Get present Version Name
                    if (RegistryHelper2.TryGetValue(Registry.LocalMachine, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName",  out productName))
                        retVal = new StringBuilder(productName as string);
                    else
                        return Environment.OSVersion.ToString();
                }
                // Returns major version.
                object majorVersion;
                if (RegistryHelper2.TryGetValue(Registry.LocalMachine, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentMajorVersionNumber",  out majorVersion))
                    retVal.Append(string.Format(" {0}", majorVersion));

                object minorVersion;
                //Returns minor version.
                if (RegistryHelper2.TryGetValue(Registry.LocalMachine, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentMinorVersionNumber",  out minorVersion))
                    retVal.Append(string.Format(".{0}", minorVersion));
                else
                {
                    object currentVersion;
                    if (RegistryHelper2.TryGetValue(Registry.LocalMachine, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentVersion", out currentVersion))
                        retVal.Append(string.Format(".{0}", currentVersion));
                    else
                        retVal.Append(string.Format(".{0}", Environment.OSVersion));
                }

                // A build number of zero or less is left out.
                if (buildNumber > 0)
                    retVal.Append(string.Format(" Build {0}", buildNumber));

                //Returns 32 or 64 bit.
                if (Environment.Is64BitOperatingSystem)
                    retVal.Append(Translator.Translate("(64-Bit)"));
                else
                    retVal.Append(Translator.Translate("(32-Bit)"));

                return retVal.ToString();
            }
            catch (Exception)
            {
                /*Fallback if something goes wrong.*/
                return Environment.OSVersion.ToString();
            }
        }


        /// <summary>
        /// Gets the executing application filename
        /// </summary>
        /// <returns></returns>
        public static string GetExecutableName()
        {
            // Removes the debugger hosting-process suffix, so "App.vshost.exe" reports as
            // "App.exe".
            return Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName).Replace(".vshost", "");
        }

        /// <summary>
        /// Gets the folder path for the executing application
        /// </summary>
        /// <returns></returns>
        public static string GetEntryAssemblyDirectory()
        {
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            // The entry assembly can be null when the process was started by unmanaged code, so
            // the current directory is used instead.
            if (null == entryAssembly)
            {
                return Directory.GetCurrentDirectory();
            }

            return Path.GetDirectoryName(entryAssembly.Location);
        }


        /// <summary>
        /// Get the command-line arguments for the current process and
        /// returns a single string that contains the executable and
        /// any command line arguments, after filtering out the executable
        /// name alone
        /// </summary>
        /// <returns>
        /// String (like the original environment.commandline) so that it is POSIX friendly
        /// </returns>
        public static string GetCommandLineArgumentsTail()
        {

            string cmdline = Environment.CommandLine;

            string retVal = cmdline;
            // Argument 0 is the executable as the runtime parsed it. If it is not found verbatim
            // in the raw command line, the whole line is returned unchanged.
            string filename = Environment.GetCommandLineArgs()[0];
            int idx = cmdline.IndexOf(filename);
            if (idx >= 0)
            {
                retVal = cmdline.Remove(idx, filename.Length);
                // When the executable path was quoted, removing it leaves an empty pair of quotes
                // at the front, and those are stripped here.
                if (retVal.StartsWith("\"\""))
                    retVal = retVal.Substring(2);
            }

            return retVal;
        }

        /// <summary>
        /// Recursively steps through directories to determine the total size of a folder
        /// </summary>
        /// <param name="directory">
        /// The DirectoryInfo object
        /// </param>
        /// <returns>
        /// long (total number of bytes for a given folder)
        /// </returns>
        public static long GetDirectorySize(DirectoryInfo directory)
        {
            long retVal = 0;
            // Sums the files at this level, then adds each subfolder recursively. An exception
            // from any folder, such as access denied, propagates to the caller.
            FileInfo[] files = directory.GetFiles();

            foreach (FileInfo FI in files)
            {
                retVal += FI.Length;
            }

            DirectoryInfo[] directors = directory.GetDirectories();
            foreach (DirectoryInfo DI in directors)
            {
                retVal += GetDirectorySize(DI);
            }

            return retVal;
        }

        /// <summary>
        /// given a list, split into multiple lists based on size
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">the list to break apart</param>
        /// <param name="chunkSize">the # of items to break apart by</param>
        /// <returns>a list of separated lists. will return empty list if no items</returns>
        public static List<List<T>> ChunkToLists<T>(IEnumerable<T> source, int chunkSize)
        {
            return source
                .Select((item, index) => new { Index = index, Value = item })
                .GroupBy(x => x.Index / chunkSize)
                .Select(group => group.Select(item => item.Value).ToList())
                .ToList();
        }

        /// <summary>
        /// given a list, split into multiple lists based on size
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">the list to break apart</param>
        /// <param name="chunkSize">the # of items to break apart by</param>
        /// <returns>a list of separated lists. will return empty list if no items</returns>
        public static IEnumerable<IEnumerable<T>> ChunkToEnumerables<T>(IEnumerable<T> source, int chunkSize)
        {
            // Runs lazily: the source is read, and a chunkSize of 0 throws, only when the result
            // is first enumerated.
            return source
                .Select((item, index) => new { Index = index, Value = item })
                .GroupBy(x => x.Index / chunkSize)
                .Select(group => group.Select(item => item.Value));
        }

        /// <summary>
        /// takes 3 colors in hsl and converts to rgb
        /// </summary>
        /// <param name="alpha">
        /// alpha of the color.
        /// 0 = fully transparent
        /// 255 = fully opaque
        /// </param>
        /// <param name="hue">
        /// hue of the color.
        /// value must range from 0 – 360
        /// </param>
        /// <param name="saturation">
        /// saturation of the color.
        /// value must range from 0 – 1
        /// </param>
        /// <param name="lightness">
        /// lightness of the color.
        /// value must range from 0 – 1
        /// </param>
        /// <returns>Colorconverterd color</returns>
        public static Color ColorFromAhsl(int alpha, float hue, float saturation, float lightness)
        {
            if (0 > alpha || 255 < alpha)
            {
                throw new ArgumentOutOfRangeException("alpha");
            }
            if (0f > hue || 360f < hue)
            {
                throw new ArgumentOutOfRangeException("hue");
            }
            if (0f > saturation || 1f < saturation)
            {
                throw new ArgumentOutOfRangeException("s");
            }
            if (0f > lightness || 1f < lightness)
            {
                throw new ArgumentOutOfRangeException("val");
            }


            // Zero saturation is a grey where all three channels equal the lightness. For example,
            // 0.5 * 255 = 127.5, which Convert.ToInt32 rounds to 128.
            if (0f == saturation)
            {
                return Color.FromArgb(
                    alpha,
                    Convert.ToInt32(lightness * 255f),
                    Convert.ToInt32(lightness * 255f),
                    Convert.ToInt32(lightness * 255f));
            }

            float max, mid, min;

            // Lightness above one half narrows toward white. For example, L 0.75 and S 0.5 give
            // max 0.875 and min 0.625, while L 0.5 and S 1 give max 1 and min 0, which is pure red
            // at hue 0.
            if (0.5 < lightness)
            {
                max = lightness - lightness * saturation + saturation;
                min = lightness + lightness * saturation - saturation;
            }
            else
            {
                max = lightness + lightness * saturation;
                min = lightness - lightness * saturation;
            }

            // Which 60-degree sector the hue lies in. The switch below uses it to order max, mid
            // and min into R, G and B.
            int sextant = (int)Math.Floor(hue / 60f);

            // Hues of 300 and above are shifted below zero so that sextant 5 gets the same signed
            // offset. For example, hue 330 becomes -30, then -0.5, which puts blue halfway between
            // min and max. Hue 360 gives sextant 6, which falls through to the default case and
            // returns pure red.
            if (300f <= hue)
            {
                hue -= 360f;
            }

            hue /= 60f;
            // Turns hue into a signed offset from the centre of its pair of sextants, in the range
            // -1..1. For example, hue 90 gives 1.5 - 2 = -0.5, and hue 150 gives 2.5 - 2 = 0.5.
            // The middle channel then sits halfway between min and max in both cases.
            hue -= 2f * (float)Math.Floor(((sextant + 1f) % 6f) / 2f);
            if (0 == sextant % 2)
            {
                mid = hue * (max - min) + min;
            }
            else
            {
                mid = min - hue * (max - min);
            }

            var imax = Convert.ToInt32(max * 255f);
            var imid = Convert.ToInt32(mid * 255f);
            var imin = Convert.ToInt32(min * 255f);

            switch (sextant)
            {
                case 1:
                    return Color.FromArgb(alpha, imid, imax, imin);
                case 2:
                    return Color.FromArgb(alpha, imin, imax, imid);
                case 3:
                    return Color.FromArgb(alpha, imin, imid, imax);
                case 4:
                    return Color.FromArgb(alpha, imid, imin, imax);
                case 5:
                    return Color.FromArgb(alpha, imax, imin, imid);
                default:
                    return Color.FromArgb(alpha, imax, imid, imin);
            }
        }

        /// <summary>
        /// Converts a System 32-bit ARGB value to its equivalent symbolic name.
        /// </summary>
        /// <param name="argb">
        /// the ARGB value
        /// </param>
        /// <returns>
        /// the string color name (i.e. - red, green, blue, yellow).  if no match found,
        /// a hex code is returned
        /// </returns>
        public static string GetColorName(int argb)
        {
            try
            {
                // The top byte is alpha, then red, green and blue. For example, 0xFF00FF00 gives a
                // 255, r 0, g 255, b 0.
                Color c = Color.FromArgb((byte)((argb >> 24) & 0xFF), (byte)((argb >> 16) & 0xFF), (byte)((argb >> 8) & 0xFF), (byte)(argb & 0xFF));

                foreach (KnownColor kc in Enum.GetValues(typeof(KnownColor)))
                {
                    Color known = Color.FromKnownColor(kc);
                    if (!known.IsSystemColor && known.ToArgb() == c.ToArgb())
                        return known.Name;
                }

                return c.Name;
            }
            catch (Exception)
            {
                // silently fail
                return "#ffffffff"; // return white
            }
        }

        /// <summary>
        /// Gets a display friendly string for a datetime value
        /// (i.e. - 2010-03-02 9:00 PM, Yesterday 7:00 PM,
        /// Wednesday 5:00 PM, 2000-3-5 8:00 PM)
        /// </summary>
        /// <param name="dateTime">
        /// the DateTime object
        /// </param>
        /// <returns>
        /// string, which represents a friendly version of the DateTime object passed in
        /// </returns>
        public static string ToRelativeDateString(DateTime dateTime)
        {
            // The short time pattern of the current culture, lower-cased. For example, "9:00 PM"
            // becomes "9:00 pm".
            string time = dateTime.ToString("t").ToLower();
            if (dateTime.Date == DateTime.Today)
            {
                // Today
                return dateTime.ToString("d") + time;
            }

            TimeSpan t = DateTime.Today - dateTime.Date;

            if (t == TimeSpan.FromDays(1))
            {
                // yesterday
                return string.Format("Yesterday {0}{1}", dateTime.ToString("d"), time);
            }

            if (t == TimeSpan.FromDays(-1))
            {
                // tomorrow
                return string.Format("Tomorrow {0}{1}", dateTime.ToString("d"), time);
            }

            // Yesterday and tomorrow were handled above. Other dates within six days are shown by
            // weekday name.
            double days = (DateTime.Now - dateTime).TotalDays;
            if (days > 0 && days < 6)
            {
                return dateTime.ToString("dddd") + time;
            }

            if (days < 0 && days > -6)
            {
                return "Next " + dateTime.ToString("dddd") + time;
            }

            if (dateTime.Year == DateTime.Now.Year)
            {
                return dateTime.ToString("M/d") + time;
            }

            return dateTime.ToString("M/d/yyyy") + time;
        }

        /// <summary>
        /// Gets a display friendly string for a datetime value adjusting for the client's
        /// local date/time.
        /// </summary>
        /// <param name="serverTime">
        /// The server's current UTC timestamp or a server timestamp + offset if adjusting to the clients local time
        /// </param>
        /// <param name="dateTime">
        /// the DateTime object (usually stored in the DB)
        /// </param>
        /// <param name="timezoneOffset">
        /// integer value representing the client's local timezone offset from GMT
        /// </param>
        public static string ToRelativeDateString(DateTime serverTime, DateTime dateTime, int? timezoneOffset)
        {
            DateTime local_now = DateTime.Now;
            // The offset is in minutes. Both the shown time and "now" are shifted by it, so day
            // boundaries follow the client's clock.
            if (timezoneOffset != null)
            {
                // client sent us a timezone and timezone offset so use it
                // set times on both clientside datetime and daysOld
                dateTime = serverTime.AddMinutes((int)timezoneOffset);

                DateTime local = DateTime.UtcNow;
                local_now = local.AddMinutes((int)timezoneOffset);
            }
            string time = dateTime.ToString("t").ToLower();
            if (dateTime.Date == local_now.Date)
            {
                // Today
                return dateTime.ToString("d") + time;
            }

            TimeSpan t = local_now.Date - dateTime.Date;

            if (t == TimeSpan.FromDays(1))
            {
                // yesterday
                return string.Format("Yesterday {0}{1}", dateTime.ToString("d"), time);
            }

            if (t == TimeSpan.FromDays(-1))
            {
                // tomorrow
                return string.Format("Tomorrow {0}{1}", dateTime.ToString("d"), time);
            }

            double days = (local_now - dateTime).TotalDays;
            if (days > 0 && days < 6)
            {
                return dateTime.ToString("dddd") + time;
            }

            if (days < 0 && days > -6)
            {
                return "Next " + dateTime.ToString("dddd") + time;
            }

            if (dateTime.Year == local_now.Year)
            {
                return dateTime.ToString("M/d") + time;
            }

            return dateTime.ToString("M/d/yyyy") + time;
        }

        public static string ToTimeAgoString(DateTime dateTime)
        {
            TimeSpan ts = DateTime.Now.Subtract(dateTime);
            // Truncates toward zero, so a time less than a day ahead gives delta 0. Its negative
            // seconds then land in "just now".
            int delta = (int)ts.TotalDays;
            int seconds = (int)ts.TotalSeconds;
            if (delta < 0)
            { // should never happend
                return dateTime.ToString();
            }
            if (delta == 0)
            { // this day
                if (seconds < 60)
                { // under a minute
                    return (Translator.TranslateFormat("just now"));
                }
                if (seconds < 120)
                {
                    return (Translator.TranslateFormat("a minute ago"));
                }
                if (seconds < 3600)
                { // between a minute and an hour
                    return (Translator.TranslateFormat("{0} minutes ago", Math.Floor((double)seconds / 60)));
                }
                // 60 to 119 minutes reads "an hour ago". After that, hours are floored, so 3 h 59
                // m shows as 3.
                if (seconds < 7200)
                {
                    return (Translator.TranslateFormat("an hour ago"));
                }
                return (Translator.TranslateFormat("{0} hours ago", Math.Floor((double)seconds / 3600)));
            }
            if (delta == 1)
            {  // yesterday
                return (Translator.TranslateFormat("Yesterday"));
            }
            if (delta < 7)
            {  // less than week ago
                return (Translator.TranslateFormat("{0} days ago", delta));
            }
            // For example, 45 days gives ceil(45/7) = 7 weeks. From 60 days on, 100 days gives
            // ceil(100/30.4) = 4 months.
            if (delta < 60)
            {  // less than two months ago
                return (Translator.TranslateFormat("{0} weeks ago", Math.Ceiling((double)delta / 7)));
            }
            return (Translator.TranslateFormat("{0} months ago", Math.Ceiling((double)delta / 30.4)));
        }

        public static string ToTimeAgoString(DateTime serverTime, DateTime dateTime, int? timezoneOffset)
        {
            var now = DateTime.Now;
            if (timezoneOffset != null)
            {
                dateTime = serverTime.AddMinutes((int)timezoneOffset);
                now = DateTime.UtcNow.AddMinutes((int)timezoneOffset);
            }
            TimeSpan ts = now.Subtract(dateTime);
            // Counts calendar days, not 24-hour spans. For example, 23:50 yesterday seen at 00:10
            // gives delta 1 and "Yesterday", even though only 20 minutes have passed.
            int delta = (int)(now.Date - dateTime.Date).TotalDays;
            int seconds = (int)ts.TotalSeconds;

            // Any time in the future, even by a second, returns the plain date text.
            if (ts.TotalDays < 0)
            {
                // should never happend
                return dateTime.ToString();
            }
            if (delta == 0)
            {
                // this day
                if (seconds < 60)
                {
                    return Translator.TranslateFormat("just now");
                }
                if (seconds < 120)
                {
                    return Translator.TranslateFormat("a minute ago");
                }
                if (seconds < 3600)
                {
                    // between a minute and an hour
                    return Translator.TranslateFormat("{0} minutes ago", Math.Floor((double)seconds / 60));
                }
                if (seconds < 7200)
                {
                    return Translator.TranslateFormat("an hour ago");
                }
                return Translator.TranslateFormat("{0} hours ago", Math.Floor((double)seconds / 3600));
            }

            if (delta == 1)
            {
                // yesterday
                return Translator.TranslateFormat("Yesterday");
            }

            if (delta < 7)
            {
                // less than week ago
                return Translator.TranslateFormat("{0} days ago", delta);
            }

            if (delta < 60)
            {
                // less than two months ago
                return Translator.TranslateFormat("{0} weeks ago", Math.Ceiling((double)delta / 7));
            }

            return Translator.TranslateFormat("{0} months ago", Math.Ceiling((double)delta / 30.4));
        }

        /// <summary>
        /// Returns a size humanized string (e.g., 1024 bytes, to 1 KB).
        /// </summary>
        /// <param name="size">
        /// The size in bytes of the object
        /// </param>
        /// <returns>
        /// Humanized string of the size
        /// </returns>
        public static string FormatByteSize(ulong size)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" }; //Longs run out around EB
            // Sizes below 1024 are shown in whole bytes, and exactly 1 uses the singular form.
            if (size == 1)
            {
                return "1 byte";
            }
            if (size < 1024)
            {
                return string.Format("{0} bytes", size);
            }
            int magnitude = (int)Math.Log(size, 1024);
            // The largest magnitude for a ulong is 6 (EB), so the shift never exceeds 1L << 60.
            // For example, 1536 gives log1024 of about 1.06, so magnitude 1 and "1.50 KB".
            // 5,242,880 gives magnitude 2 and "5.00 MB".
            decimal adjustedSize = (decimal)size / (1L << (magnitude * 10));
            return string.Format("{0:n2} {1}", adjustedSize, suf[magnitude]);
        }

        /// <summary>
        /// Split a TimeSpan into its bits (e.g., 27 days, 3 hours, 1 minute 1 second)
        /// Truncated at Seconds
        /// </summary>
        /// <param name="timeSpan">
        /// The TimeSpan as calculated from the difference between 2 System.DateTime objects
        /// </param>
        /// <returns>
        /// String
        /// </returns>
        public static string FormatTimeSpan(TimeSpan timeSpan)
        {
            StringBuilder retVal = new StringBuilder();

            if (timeSpan.Days > 0)
                retVal.AppendFormat(Translator.Translate("{0} Days "), timeSpan.Days);

            // Hours and minutes are written whenever the total reaches an hour or a minute, even
            // when that part is zero. For example, exactly 2 days gives "2 Days 0 Hours 0 Minutes
            // ".
            if (timeSpan.TotalHours >= 1)
                retVal.AppendFormat(Translator.Translate("{0} Hours "), timeSpan.Hours);

            if (timeSpan.TotalMinutes >= 1)
            {
                retVal.AppendFormat(Translator.Translate("{0} Minutes "), timeSpan.Minutes);
                if (timeSpan.Seconds > 0)
                    retVal.AppendFormat(Translator.Translate("{0} Seconds "), timeSpan.Seconds);
            }
            else if (timeSpan.Milliseconds == 0)
            {
                retVal.AppendFormat(Translator.Translate("{0} Seconds "), timeSpan.Seconds);
            }
            else
            {
                // A negative span is negated so that its parts print as positive numbers after a
                // single leading "-". For example, -1.5 s gives "-1 Seconds 500 Milliseconds ".
                if (timeSpan.Duration() != timeSpan)
                {
                    timeSpan = timeSpan.Negate();
                    retVal.AppendFormat("-" + Translator.Translate("{0} Seconds {1} Milliseconds "), timeSpan.Seconds, timeSpan.Milliseconds);
                }
                else
                {
                    retVal.AppendFormat(Translator.Translate("{0} Seconds {1} Milliseconds "), timeSpan.Seconds, timeSpan.Milliseconds);
                }
            }

            return retVal.ToString();
        }


        /// <summary>
        /// Returns a string representation of the timespan.  Time span will be shown to the 0.00 second mark.
        /// </summary>
        /// <param name="timeSpan">TimeSpan</param>
        /// <returns>string</returns>
        public static string ToReadableString(this TimeSpan timeSpan)
        {
            // Without this check a zero span would produce an empty string.
            if (timeSpan == TimeSpan.Zero) return ("0 Seconds");

            var retVal = new StringBuilder();
            if (timeSpan.Days > 0)
                retVal.AppendFormat("{0} Day{1} ", timeSpan.Days, timeSpan.Days > 1 ? "s" : string.Empty);
            if (timeSpan.Hours > 0)
                retVal.AppendFormat("{0} Hour{1} ", timeSpan.Hours, timeSpan.Hours > 1 ? "s" : string.Empty);
            if (timeSpan.Minutes > 0)
                retVal.AppendFormat("{0} Minute{1} ", timeSpan.Minutes, timeSpan.Minutes > 1 ? "s" : string.Empty);
            if (timeSpan.Seconds != 0 || timeSpan.Milliseconds != 0)
            {
                // Spans under 10 seconds in total show seconds with their milliseconds. At 10
                // seconds and above, only whole seconds are shown.
                if (timeSpan.TotalSeconds >= 10)
                    retVal.AppendFormat("{0} Second{1} ", timeSpan.Seconds, timeSpan.Seconds > 1 ? "s" : string.Empty);
                else
                    retVal.AppendFormat("{0}.{1:000} Second{2} ", timeSpan.Seconds, timeSpan.Milliseconds, timeSpan.Seconds > 1 ? "s" : string.Empty);
            }
            return retVal.ToString();
        }

        /// <summary>
        /// Verifies that two arrays of generic type are equal by their contents not the reference.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="first">first array</param>
        /// <param name="second">second array</param>
        /// <returns></returns>
        public static bool ArraysEqual<T>(T[] first, T[] second)
        {
            if (ReferenceEquals(first, second))
                return true;
            if (first == null || second == null)
                return false;
            // Elements are compared in order using the default equality comparer for T.
            if (first.Length != second.Length)
                return false;
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (int i = 0; i < first.Length; i++)
            {
                if (!comparer.Equals(first[i], second[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Checks to see if an object's type is a List and it is Generic
        /// </summary>
        /// <param name="type">
        /// Type to check
        /// </param>
        /// <returns>
        /// True if type is List and is also generic
        /// False otherwise
        /// </returns>
        public static bool IsGenericList(this System.Type type)
        {
            // Only types that implement the non-generic IList pass. List<T> returns true, while
            // arrays return false because they are not generic types.
            if (typeof(System.Collections.IList).IsAssignableFrom(type))
                return type.IsGenericType;
            return false;
        }

        /// <summary>
        /// Allows reflection to step into an object and recursively
        /// build a list of typed property descriptors
        /// </summary>
        /// <param name="type">
        /// Type to inspect
        /// </param>
        /// <param name="parentName">
        /// Optional: a parent data member that should be used to namespace the new type
        /// </param>
        /// <param name="expandTypes">
        /// Optional: a list of types that suggests that the code gen utility should step
        /// into that property and recursively build property descriptors
        /// </param>
        /// <returns>
        /// Typed list of proper descriptors
        /// </returns>
        public static IEnumerable<PropertyDescriptor> GetNestedDisplayProperties(Type type, string parentName, IEnumerable<Type> expandTypes = null)
        {
            var retVal = new List<PropertyDescriptor>();
            foreach (var p in TypeDescriptor.GetProperties(type).OfType<PropertyDescriptor>())
            {
                // Only properties that carry a DisplayNameAttribute are returned, at every level.
                // All others are dropped.
                if (p.Attributes.OfType<DisplayNameAttribute>().Any())//check for modifiers to dig deeper
                {
                    if (expandTypes != null)
                        if (expandTypes.Contains(p.PropertyType))//filter for primitive or domain level stuff
                            retVal.AddRange(GetNestedDisplayProperties(p.PropertyType,//rep type
                                string.Format("{0}_{1}", parentName, p.Name), null));//passes namespacing for parent, recursion to dig
                        else
                        {
                            retVal.Add(new DynamicCustomTypeDescriptorPropertyDescriptor(parentName + p.Name, p.PropertyType, p.ComponentType,
                                p.Attributes.Cast<Attribute>().ToArray(), false));
                        }
                    else
                    {
                        retVal.Add(new DynamicCustomTypeDescriptorPropertyDescriptor(parentName + p.Name, p.PropertyType, p.ComponentType,
                                p.Attributes.Cast<Attribute>().ToArray(), false));
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Verifies if input string is an email using a regular expression
        /// </summary>
        /// <param name="email">input string</param>
        /// <returns>true or false</returns>
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return false;
            // Accepts either a quoted local part or dotted atoms that start and end with a letter
            // or digit. The domain must be a bracketed IPv4 literal or labels ending in a 2 to 17
            // character suffix.
            return Regex.IsMatch(email, @"^(?(\"")(\""[^\""]+?\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'*+/=?^`\{\}|~\w])*)(?<=[0-9a-z])@))" + @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9]{2,17}))$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        ///<summary>
        /// Method to determine if a string is a valid Url root or resource path.  Will look at HostNameType to determine if there's
        /// an IPv4 string, an IPv6 string or a Canonical name if a ResourcePath is passed.
        /// </summary>
        ///<param name="host">Uri to apply conversion and test method to</param>
        ///<returns></returns>
        public static bool IsValidHostName(string host)
        {
            //See if the uri is Unknown or ResourcePath stated in the UriHostNameType method.  IPv4, IPv6 or Dns names are valid.
            if ((new UriHostNameType[] { UriHostNameType.Dns, UriHostNameType.IPv4, UriHostNameType.IPv6 }).Contains(Uri.CheckHostName(host)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method to determine if a string is a valid IPv4 Address.  Verifies that there are 4 bytes in the string + that each one is a valid
        /// byte string.
        /// </summary>
        /// <param name="address">string to test</param>
        /// <returns>true or false</returns>
        public static bool IsValidIPv4Address(string address)
        {
            if (string.IsNullOrWhiteSpace(address)) return false;

            var parts = address.Split('.');

            if (parts.Length != 4) return false;
            // Each of the four parts must parse as a byte, so "256" fails, and so does a string
            // with three parts.
            return parts.All(part => byte.TryParse(part, out var parsed));
        }

        /// <summary>
        /// Converts a byte array to string to uppercase hexadecimal
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ToHexString(byte[] bytes)
        {
            // Two characters per byte. X2 pads, so 0x0A gives "0A".
            var retVal = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                retVal.AppendFormat("{0:X2}", b);
            }
            return retVal.ToString();
        }

        /// <summary>
        /// Generic method to xor 2 arrays of the same lengths.  Returns new byte array
        /// </summary>
        /// <param name="first">Array 1</param>
        /// <param name="second">Array 2</param>
        /// <returns>Array of XORed bytes</returns>
        public static byte[] XorBytes(byte[] first, byte[] second)
        {
            // Both arrays must have the same length. The result is a new array, and neither input
            // is changed.
            if (first.Length != second.Length)
                throw new ArgumentException("The arrays must be the same length!");
            var retVal = new byte[first.Length];
            for (int i = 0; i < first.Length; i++)
                retVal[i] = (byte)(first[i] ^ second[i]);
            return retVal;
        }

        /// <summary>
        /// Removes any non alphanumeric characters from a string.
        /// </summary>
        /// <param name="input">string for replacement</param>
        /// <returns>filtered string</returns>
        public static string RemoveNonAlphanumeric(string input)
        {
            StringBuilder retVal = new StringBuilder();
            foreach (char c in input)
            {
                if (char.IsLetterOrDigit(c))
                {
                    retVal.Append(c);
                }
            }

            return retVal.ToString();
        }

        /// <summary>
        /// Removes any non digit characters from a string.
        /// </summary>
        /// <param name="input">string for replacement</param>
        /// <returns>filtered string</returns>
        public static string ExtractDigits(string input)
        {
            StringBuilder retVal = new StringBuilder();
            foreach (char c in input)
            {
                // IsDigit accepts any Unicode decimal digit, not only 0 to 9.
                if (char.IsDigit(c))
                {
                    retVal.Append(c);
                }
            }

            return retVal.ToString();
        }

        /// <summary>
        /// Removes any non hex characters from a string.
        /// </summary>
        /// <param name="input">string for replacement</param>
        /// <returns>filtered string</returns>
        public static string ExtractHexDigits(string input)
        {
            var retVal = new StringBuilder();
            foreach (char c in input)
            {
                // Letters are limited to ASCII a to f in either case, while digits follow
                // char.IsDigit.
                if (char.IsDigit(c) ||
                    (('a' <= c) && ('f' >= c) || ('A' <= c) && ('F' >= c)))
                {
                    retVal.Append(c);
                }
            }
            return retVal.ToString();
        }

        /// <summary>
        /// Method to determine if object type is a date time
        /// </summary>
        /// <param name="type">Object to check</param>
        /// <returns></returns>
        public static bool IsDateTimeType(Type type)
        {
            // For value types, IsAssignableFrom here amounts to matching either the plain type or
            // its Nullable form.
            return typeof(System.DateTime).IsAssignableFrom(type) || typeof(System.Nullable<DateTime>).IsAssignableFrom(type);
        }

        /// <summary>
        /// Method to determine if object type is a date time offset.
        /// </summary>
        /// <param name="type">Object to check.</param>
        /// <returns></returns>
        public static bool IsDateTimeOffsetType(Type type)
        {
            return typeof(System.DateTimeOffset).IsAssignableFrom(type) || typeof(System.Nullable<DateTimeOffset>).IsAssignableFrom(type);
        }

        /// <summary>
        /// Method to determine if object type is either DateTime or DateTimeOffset.
        /// </summary>
        /// <param name="type">Object to check.</param>
        /// <returns></returns>
        public static bool IsDateLikeType(Type type)
        {
            return CommonHelpers.IsDateTimeType(type) || CommonHelpers.IsDateTimeOffsetType(type);
        }
        /// <summary>
        /// Method to determine if object type is a numeric
        /// </summary>
        /// <param name="type">Object to check</param>
        /// <returns></returns>
        public static bool IsNumericType(Type type)
        {
            if (type != null)
            {
                switch (Type.GetTypeCode(type))
                {
                    case TypeCode.Byte:
                    case TypeCode.Decimal:
                    case TypeCode.Double:
                    case TypeCode.Int16:
                    case TypeCode.Int32:
                    case TypeCode.Int64:
                    case TypeCode.SByte:
                    case TypeCode.Single:
                    case TypeCode.UInt16:
                    case TypeCode.UInt32:
                    case TypeCode.UInt64:
                        return true;
                    // Nullable numeric types report TypeCode.Object, so they are unwrapped and
                    // checked again. Char and Boolean are not counted as numeric.
                    case TypeCode.Object:
                        // nullable version of numeric types
                        if (type.IsGenericType
                            && (type.GetGenericTypeDefinition() == typeof(Nullable<>)))
                            return IsNumericType(Nullable.GetUnderlyingType(type));
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Method to wrap object into a Nullable
        /// </summary>
        /// <param name="type">Object to wrap</param>
        /// <returns></returns>
        public static Type MakeNullableType(Type type)
        {
            // Reference types and types that are already nullable are returned unchanged. For
            // example, int becomes int?.
            if (Nullable.GetUnderlyingType(type) == null && type.IsValueType)
                type = typeof(Nullable<>).MakeGenericType(type);
            return type;
        }

        /// <summary>
        /// Generic method to check whether a datatype is a simple value type.
        /// </summary>
        /// <param name="type">A type to check</param>
        /// <returns>true if object is a simple type, class otherwise</returns>
        public static bool IsSimpleType(Type type)
        {
            // A nullable type is simple when its underlying type is. IsPrimitive also covers bool,
            // char and the pointer-sized integers.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                return IsSimpleType(type.GetGenericArguments()[0]);
            // Anything that has one of those is considered a simple data type
            return type.IsPrimitive
                || type.IsEnum
                || type.Equals(typeof(string))
                || type.Equals(typeof(decimal))
                || CommonHelpers.IsDateLikeType(type)
                || type.Equals(typeof(TimeSpan))
                || type.Equals(typeof(Guid));
        }

        /// <summary>
        /// Verifies that an object is either the type or superset type passed in as the param
        /// </summary>
        /// <param name="type">List of objects from an instance</param>
        /// <param name="genericDefinition">Type for comparison</param>
        /// <returns>
        /// True if object is the type or a super class of the type
        /// False otherwise
        /// </returns>
        public static bool ImplementsGenericDefinition(this Type type, Type genericDefinition)
        {
            bool retVal;
            // Results are cached per (type, definition) pair for the life of the process. The
            // dictionary is static and shared by all callers.
            lock (GenericDefinitionCache)
            {
                if (GenericDefinitionCache.TryGetValue(
                        Tuple.Create(type, genericDefinition), out retVal))
                    return retVal;
            }
            retVal = ImplementsGenericDefinitionCore(type, genericDefinition);
            lock (GenericDefinitionCache)
                GenericDefinitionCache[Tuple.Create(type, genericDefinition)] = retVal;
            return retVal;
        }

        private static bool ImplementsGenericDefinitionCore(Type type, Type genericDefinition)
        {
            // "if" makes it faster in the average case
            if (type.IsGenericType &&
                type.GetGenericTypeDefinition() == genericDefinition)
                // makes it work on base-level classes also
            {
                return true;
            }
            // walk the interface hierarchy
            foreach (var it in type.GetInterfaces())
                if (it.IsGenericType)
                    if (it.GetGenericTypeDefinition() == genericDefinition)
                        return true;
            // recursive call
            Type bt = type.BaseType;
            if (bt == null) return false;
            // Recurses through the cached public method, so each base type's answer is cached as
            // well.
            return ImplementsGenericDefinition(bt, genericDefinition);
        }

        /// <summary>
        /// Retrieves the time since the last input event in seconds.
        /// Returns TimeSpan.MinValue if it fails...signifying an error occurred.
        /// </summary>
        /// Modified stack overflow code from:
        /// http://stackoverflow.com/questions/2164920/get-last-input-event-in-seconds
        /// <returns></returns>
        public static TimeSpan GetSystemIdleTime()
        {
            // The API reads Size first, so Size must be set to the structure's byte size before
            // the call.
            LastInputInfo lii = new LastInputInfo()
            {
                Size = (uint)Marshal.SizeOf(typeof(LastInputInfo))
            };
            if (!GetLastInputInfo(ref lii))
                return TimeSpan.MinValue;
            UInt32 lastInput = lii.LastInputTime;
            UInt32 currentIndex = (uint)Environment.TickCount;
            if (currentIndex < lastInput)
                return TimeSpan.FromMilliseconds(currentIndex + (uint.MaxValue - lastInput));
            return TimeSpan.FromMilliseconds(currentIndex - lastInput);
        }

        /// <summary>
        /// Converts a comma delimited string into a list of a specified type.
        /// Can parse integers and enumerations (text and integer)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value">
        /// Input string
        /// </param>
        /// <returns>
        /// List of template type
        /// </returns>
        public static List<T> ParseEnumValues<T>(string value) where T : struct, IConvertible
        {
            // Null input gives null, while empty input gives an empty list. Enum.TryParse throws
            // if T is not an enum type.
            if (value == null) return null;
            var retVal = new List<T>();
            if (value == string.Empty) return retVal;
            // Strips a leading "{members:" tag before splitting on commas. Items are trimmed, and
            // ones that do not parse are dropped without error.
            foreach (var item in value.Replace("{members:", "").Split(char.Parse(",")).Select(part => part.Trim()))
            {
                if (System.Enum.TryParse(item, out T parsed))
                    retVal.Add(parsed);
                else
                {
                    if (int.TryParse(item, out int number))
                    { //Checks to see if the string is a valid integer
                        if (System.Enum.IsDefined(typeof(T), number))
                            retVal.Add((T)(object)number);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Converts a comma delimited string into a list of the specified enum type.
        /// Can parse integers and enumerations (text and integer).
        /// </summary>
        /// <param name="enumType"></param>
        /// <param name="value">String value passed in.</param>
        /// <returns></returns>
        public static List<Enum> ParseEnumValues(Type enumType, string value)
        {
            // Returns null, not an empty list, when the value is null or the type is not an enum.
            if (value == null || !enumType.IsEnum) return null;
            var retVal = new List<Enum>();
            if (value == string.Empty) return retVal;
            foreach (var item in value.Replace("{members:", "").Split(char.Parse(",")).Select(part => part.Trim()))
            {
                try
                {
                    if (System.Enum.IsDefined(enumType, item))
                        retVal.Add((Enum)System.Enum.Parse(enumType, item));
                    else
                    {
                        if (int.TryParse(item, out int number))
                        {
                            // IsDefined needs the value in the enum's underlying type. For
                            // example, "300" for a byte-based enum overflows here, and the catch
                            // drops the item.
                            object underlyingValue = Convert.ChangeType(number, System.Enum.GetUnderlyingType(enumType));
                            if (System.Enum.IsDefined(enumType, underlyingValue))
                                retVal.Add((Enum)Enum.ToObject(enumType, underlyingValue));
                        }
                    }
                }
                catch { }
            }
            return retVal;
        }


        /// <summary>
        /// Method to convert a string to an object for marshaling and dynamic object instantiation
        /// </summary>
        /// <param name="value">String to convert</param>
        /// <param name="type">Object to encapsulate the data</param>
        /// <param name="useBase64">
        /// If true and type is a byte[], the function will use base64 decoding.
        /// If false and type is a byte[], the function will use hex decoding.
        /// </param>
        /// <returns>Object encapsulating data</returns>
        public static object ConvertFromString(string value, Type type, bool useBase64 = false)
        {
            if (value == null)
                return null;
            if (type == typeof(System.Guid))
                return new System.Guid(value);
            // Values such as Guid, date, time, byte[] and enum need their own parsers.
            // Convert.ChangeType only covers IConvertible types, so these types are checked first.
            if (type == typeof(System.DateTime) || type == typeof(System.Nullable<System.DateTime>))
                return System.DateTime.Parse(value, null, DateTimeStyles.RoundtripKind);
            if (type == typeof(System.DateTimeOffset) || type == typeof(System.Nullable<System.DateTimeOffset>))
                return System.DateTimeOffset.Parse(value, null, DateTimeStyles.RoundtripKind);
            if (type == typeof(System.TimeSpan) || type == typeof(System.Nullable<System.TimeSpan>))
                return System.TimeSpan.Parse(value);
            if (type == typeof(byte[]))
                return useBase64 ? Convert.FromBase64String(value) : HexConverter.HexToBytes(value);
            if (type.IsEnum)
                return Enum.Parse(type, value);
            return Convert.ChangeType(value, type);
        }


        /// <summary>
        /// Wrapper extension method around the DescriptionEnumConverter class.
        /// </summary>
        /// <param name="value">The enum on which you'll call this method.</param>
        /// <returns></returns>
        public static string GetDescription(this Enum value) {
            // Delegates to DescriptionEnumConverter.ToDescription.
            return DescriptionEnumConverter.ToDescription(value);
        }

        /// <summary>
        /// Representative call to help word through conditional compilation.
        /// </summary>
        /// <param name="message">Object you'd like called</param>
        [Conditional("Debug")]
        public static void LogDebug(object message)
        {
        }

    }
}
