using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace IXLAVO.Util
{
	public static class Misc
	{
		public enum DataSizeUnit { bytes, kBytes, adapt }

		public static bool NullSafeEquals( object lhs, object rhs )
		{
			if( lhs == rhs ) return true;
			else if( null != lhs )
			{
				return lhs.Equals( rhs );
			}
			else
			{
				// Reached only when lhs is null and rhs is not, so the comparison is delegated to
				// rhs's Equals.
				return rhs.Equals( lhs );
			}
		}

		public static string GetApplicationVersionString()
		{
			return GetAssemblyVersionString( Assembly.GetEntryAssembly() );
		}

		public static Version GetApplicationVersion()
		{
			return GetAssemblyVersion( Assembly.GetEntryAssembly() );
		}

		/// <summary>
		/// The product version of the file at the location, or 0.0 when it cannot be read.
		/// </summary>
		public static string GetProductVersionString( string assemblyLocation )
		{
			try
			{
				return FileVersionInfo.GetVersionInfo( assemblyLocation ).ProductVersion.ToString();
			}
			catch
			{
			}

			return new Version().ToString();
		}

		public static string GetAssemblyVersionString( Assembly assembly )
		{
			return GetAssemblyVersion( assembly ).ToString();
		}

		public static Version GetAssemblyVersion( Assembly assembly )
		{
			if( null == assembly ) return new Version();
			// The file version from the assembly's file is used, not the AssemblyVersion
			// attribute. Location is empty for assemblies loaded from bytes.
			var fv = FileVersionInfo.GetVersionInfo( assembly.Location );
			return new Version( fv.FileMajorPart, fv.FileMinorPart, fv.FileBuildPart, fv.FilePrivatePart );
		}

		public static string GetDotNetRuntimeVersion()
		{
			var full = GetFullDotNetVersion();

			// If we cannot get the update version, we need to find out
			// what version of the framework this assembly is targeting.
			if( full.Build != 99999 )
			{
				// We were able to get the update (which isn't available publically),
				// so there's no need to do any fancy logic--simply return the full version
				return new Version( full.Major, full.Minor, full.Build ).ToString();
			}

			// Get the .NET framework version this assembly is actually targeting.
			// This is (hopefully) the version the application was built with.
			object o;
			if( RegistryHelper.TryGetValue( Microsoft.Win32.Registry.LocalMachine, @"Software\Microsoft\NET Framework Setup\NDP\v4\Full", @"Version", out o ) )
			{
				if( o is string s )
				{
					if( s.Contains( "." ) )
					{
						var parts = s.Split( new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries );
						// The last dotted part is dropped only when there are three or more parts.
						// Example: "4.8.04084" becomes "4.8", while "4.8" stays as it is.
						var numToTake = parts.Count() > 2 ? parts.Count() - 1 : parts.Count();
						return string.Join( ".", parts.Take( numToTake ) );
					}
				}
			}

			// If we reach this point, we cannot determine the version this assembly is targeting.
			// Instead of returning something like, "4.8.99999" (because we don't know the update), 
			// (which would offer zero context to the user), we simply return the major and minor versions
			return new Version( full.Major, full.Minor ).ToString() + " (Private Framework Build)";
		}

		public static Version GetFullDotNetVersion()
		{
			object o;
			if(
				( !RegistryHelper.TryGetValue( Microsoft.Win32.Registry.LocalMachine, @"Software\Microsoft\NET Framework Setup\NDP\v4\Full", @"Release", out o ) )
				|| ( !( o is int ) )
			)
			{
				return Environment.Version;
			}

			var releaseKey = (int)o;

			// Release keys below the 4.5 value fall back to the running CLR version, so the result
			// is 4.0.30319.x rather than a 4.x framework version.
			if( releaseKey < 378389 ) return Environment.Version;
			if( releaseKey == 378389 ) return new Version( 4, 5, 0, releaseKey );
			if( releaseKey == 378675 || releaseKey == 378758 ) return new Version( 4, 5, 1, releaseKey );
			if( releaseKey == 379893 ) return new Version( 4, 5, 2, releaseKey );
			if( releaseKey == 393295 || releaseKey == 393297 ) return new Version( 4, 6, 0, releaseKey );
			if( releaseKey == 394254 || releaseKey == 394271 ) return new Version( 4, 6, 1, releaseKey );
			if( releaseKey == 394802 || releaseKey == 394806 ) return new Version( 4, 6, 2, releaseKey );
			if( releaseKey == 460798 || releaseKey == 460805 ) return new Version( 4, 7, 0, releaseKey );
			if( releaseKey == 461308 || releaseKey == 461310 ) return new Version( 4, 7, 1, releaseKey );
			if( releaseKey == 461808 || releaseKey == 461814 ) return new Version( 4, 7, 2, releaseKey );
			if(
				releaseKey == 528040 ||
				releaseKey == 528049 ||
				releaseKey == 528372 ||
				releaseKey == 528449
			)
				return new Version( 4, 8, 0, releaseKey );
			if( releaseKey == 533320 ||
				releaseKey == 533325 ||
				releaseKey == 533509
			)
				return new Version( 4, 8, 1, releaseKey );

			// A release key above every listed value is reported as 4.8 with build 99999;
			// GetDotNetRuntimeVersion treats that build as meaning the update is unknown.
			return new Version( 4, 8, 99999, releaseKey );
		}

		[Obsolete( "Environment.OSVersion doesn't work for Windows 8.1 or higher (unless support is explicitly added in the manifest file for the app). Use GetOperatingSystemVersionDescription to get a description of the OS Version" )]
		public static string GetOperatingSystemVersion()
		{
			return Environment.OSVersion.ToString();
		}

		public static int GetOperatingSystemBuildNumber()
		{
			// Apparently Windows 11 has a release ID of 2009 like Windows 10. If you want to find out what
			// version of Windows 11 a user is running, you can go to 
			// LocalMachine HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\CurrentBuild
			// to determine if it is Windows 11.

			object o;
			if(
				( RegistryHelper.TryGetValue( Microsoft.Win32.Registry.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion", @"CurrentBuild", out o ) )
			)
			{
				if( int.TryParse( o as string, out var v ) )
				{
					return v;
				}
			}

			return Environment.OSVersion.Version.Build;
		}

		public static string GetOperatingSystemVersionDescription()
		{
			try
			{
				var buildNumber = GetOperatingSystemBuildNumber();
				StringBuilder sb;
				object o1, o2;

				// From build 22000 the name comes from the build number rather than ProductName,
				// and ReleaseId and DisplayVersion are then appended after it as well.
				if( buildNumber >= 22000 )
				{
					// Starting with Windows 11 at build 22000, the version reported to applications
					// may still say Windows 10, so the name is derived from the build number instead.
					// https://github.com/dotnet/runtime/issues/47742
					sb = new StringBuilder( "Windows 11" );
					if( RegistryHelper.TryGetValue( Microsoft.Win32.Registry.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion", @"CurrentMajorVersionNumber", out o1 ) )
					{
						sb.AppendFormat( ", Version: {0}", o1 );
					}
				}
				else
				{
					if( RegistryHelper.TryGetValue( Microsoft.Win32.Registry.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion", @"ProductName", out o1 ) )
					{
						// If ProductName is not a string, this gives an empty builder and the text
						// starts with ", Version:".
						sb = new StringBuilder( o1 as string );
					}
					else
					{
						return Environment.OSVersion.ToString();
					}
				}

				if( RegistryHelper.TryGetValue( Microsoft.Win32.Registry.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion", @"ReleaseId", out o1 ) )
				{
					sb.Append( string.Format( ", Version: {0}", o1 ) );
				}

				if( RegistryHelper.TryGetValue( Microsoft.Win32.Registry.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion", @"DisplayVersion", out o1 ) )
				{
					sb.Append( string.Format( ", Release: {0}", o1 ) );
				}
				else if( RegistryHelper.TryGetValue( Microsoft.Win32.Registry.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion", @"CSDVersion", out o2 ) )
				{
					sb.Append( string.Format( ", Release: {0}", o2 ) );
				}
				else
				{
					sb.Append( string.Format( ", Release: {0}", Environment.OSVersion ) );
				}

				if( buildNumber > 0 )
				{
					sb.Append( string.Format( ", Build {0}", buildNumber ) );
				}

				if( Environment.Is64BitOperatingSystem )
				{
					sb.Append( TS.Translate( " (x64)" ) );
				}
				else
				{
					sb.Append( TS.Translate( " (x86)" ) );
				}

				return sb.ToString();
			}
			catch( Exception )
			{
				return Environment.OSVersion.ToString();
			}
		}

		public static string GetProcessName()
		{
			return System.IO.Path.GetFileName( Process.GetCurrentProcess().MainModule.FileName ).Replace( ".exe", "" );
		}

		public static string GetAssemblyDirectory()
		{
			var assembly = Assembly.GetEntryAssembly();
			if( null == assembly ) return Directory.GetCurrentDirectory();
			return Path.GetDirectoryName( assembly.Location );
		}

		public static string GetCommandLineArgsString()
		{
			var cmdLine = Environment.CommandLine;
			var result = cmdLine;
			// The first argument is removed from the raw command line. When the path was quoted,
			// the two remaining quote characters are cut off as well.
			var executablePath = Environment.GetCommandLineArgs()[ 0 ];
			var index = cmdLine.IndexOf( executablePath );
			if( index >= 0 )
			{
				result = cmdLine.Remove( index, executablePath.Length );
				// Only the exact " \"" prefix is stripped; any other leading whitespace stays in
				// the result.
				if( result.StartsWith( " \"" ) ) result = result.Substring( 2 );
				else if( result.StartsWith( "\"\"" ) ) result = result.Substring( 2 );
			}
			return result;
		}

		private static readonly System.Collections.Generic.Dictionary<Tuple<Type, Type>, bool> assignableToGenericDictionary = new System.Collections.Generic.Dictionary<Tuple<Type, Type>, bool>();

		[DllImport( "user32.dll", EntryPoint = "GetLastInputInfo" )]
		private static extern bool GetLastInputInfo( ref LastInputInfo plii );

		private struct LastInputInfo
		{
			[MarshalAs( UnmanagedType.U4 )]
			public uint Size;
			[MarshalAs( UnmanagedType.U4 )]
			public uint LastInputTime;
		}

		public static long GetDirectorySize( DirectoryInfo d )
		{
			long size = 0;
			// Add file sizes.
			FileInfo[] fis = d.GetFiles();
			foreach( FileInfo fi in fis )
			{
				size += fi.Length;
			}
			// Add subdirectory sizes.
			DirectoryInfo[] dis = d.GetDirectories();
			foreach( DirectoryInfo di in dis )
			{
				size += GetDirectorySize( di );
			}
			return ( size );
		}

		public static List<List<T>> SplitList<T>( IEnumerable<T> source, int grouping )
		{
			// The grouping size must be non-zero, because index / grouping throws when it is zero.
			// Example: 5 items with grouping 2 give groups of 2, 2 and 1.
			return source
			.Select( ( i, idx ) => new { Index = idx, Value = i } )
			.GroupBy( i => i.Index / grouping, i => i.Value )
			.Select( g => g.ToList() )
			.ToList();
		}

		public static IEnumerable<IEnumerable<T>> SplitEnumerable<T>( IEnumerable<T> source, int grouping )
		{
			return source
			.Select( ( i, idx ) => new { Index = idx, Value = i } )
			.GroupBy( i => i.Index / grouping )
			.Select( g => g.Select( y => y.Value ) );
		}

		/// <summary>
		/// Creates a new color from a set of HSB values in ARGB
		/// Borrowed from http://en.wikipedia.org/wiki/HSV_color_space#Examples
		/// HSV and HSB are the same thing
		/// Based on http://en.wikipedia.org/wiki/HSL_color_space
		/// Range is H: [0–360), S: 0 to 1, B: 0 to 1
		/// </summary>
		public static Color ColorFromAhsb( int a, float h, float s, float b )
		{
			if( 0 > a || 255 < a )
			{
				throw new ArgumentOutOfRangeException( @"a" );
			}
			if( 0f > h || 360f < h )
			{
				throw new ArgumentOutOfRangeException( @"h" );
			}
			if( 0f > s || 1f < s )
			{
				throw new ArgumentOutOfRangeException( @"s" );
			}
			if( 0f > b || 1f < b )
			{
				throw new ArgumentOutOfRangeException( @"b" );
			}

			// With zero saturation the hue is ignored and the result is a grey whose channel value
			// is b * 255.
			if( 0f == s )
			{
				return Color.FromArgb( a, Convert.ToInt32( b * 255 ), Convert.ToInt32( b * 255 ), Convert.ToInt32( b * 255 ) );
			}

			float max, mid, min;

			// This is the HSL lightness formula, so b acts as lightness. Example: b = 0.5 and s =
			// 1 gives max = 1 and min = 0.
			if( 0.5 < b )
			{
				max = b - ( b * s ) + s;
				min = b + ( b * s ) - s;
			}
			else
			{
				max = b + ( b * s );
				min = b - ( b * s );
			}

			// The sextant is taken before h is shifted, so it stays in 0..6; h = 360 gives sextant
			// 6, which falls to the default case and produces the same colour as h = 0.
			var sextant = (int)Math.Floor( h / 60f );
			// Hues from 300 up are shifted negative so the sixth sextant is measured from the red
			// end. Example: h = 330 becomes -30, then -0.5 after dividing by 60.
			if( 300 <= h )
			{
				h -= 360;
			}

			h /= 60;
			// This subtracts the start of the current sextant pair, leaving h as the position
			// within it: 0 for sextants 0 and 5, 2 for sextants 1 and 2, and 4 for sextants 3 and
			// 4.
			h -= 2 * (float)Math.Floor( ( ( sextant + 1f ) % 6f ) / 2f );

			if( 0 == sextant % 2 )
			{
				mid = h * ( max - min ) + min;
			}
			else
			{
				mid = min - h * ( max - min );
			}
			int iMax = Convert.ToInt32( max * 255 );
			int iMid = Convert.ToInt32( mid * 255 );
			int iMin = Convert.ToInt32( min * 255 );

			switch( sextant )
			{
				case 1:
					return Color.FromArgb( a, iMid, iMax, iMin );

				case 2:
					return Color.FromArgb( a, iMin, iMax, iMid );

				case 3:
					return Color.FromArgb( a, iMin, iMid, iMax );

				case 4:
					return Color.FromArgb( a, iMid, iMin, iMax );

				case 5:
					return Color.FromArgb( a, iMax, iMin, iMid );

				default:
					return Color.FromArgb( a, iMax, iMid, iMin );
			}
		}

		public static string ColorCodeFromInt( int color )
		{
			try
			{
				// The int is read as ARGB with alpha in the top byte; Color.Name returns a known
				// colour name or the hex value.
				var c = Color.FromArgb( (byte)( ( color >> 24 ) & 0xFF ), (byte)( ( color >> 16 ) & 0xFF ), (byte)( ( color >> 8 ) & 0xFF ), (byte)( color & 0xFF ) );
				return c.Name;
			}
			catch( Exception )
			{
				return "Unknown";
			}
		}

		/// <summary>
		/// A fancy friendly way to describe time
		/// uses Gmail thresholds at http://mail.google.com/support/bin/answer.py?hl=en&answer=1675#2
		/// Example: "8/17/2009 1:35 PM" becomes "1:35pm", "1:35pm" becomes "7/16/2009", etc.
		/// </summary>
		/// <param name="dt">The front datetime.</param>
		/// <returns>The formatted time string.</returns>
		public static string SmartFormatTimeLikeGmail( DateTime dt )
		{
			string smartFormattedTime;
			string amPm = dt.ToString( "tt" ).ToLower();
			if( dt.Date == DateTime.Today )
				smartFormattedTime = dt.ToString( "h:mm" ) + amPm;
			else
			{
				TimeSpan ts = DateTime.Today - dt.Date;
				// The comparison uses calendar dates, so 23:59 yesterday counts as "Yesterday"
				// even when it was only minutes ago.
				if( ts == TimeSpan.FromDays( 1 ) )
					smartFormattedTime = string.Format( "Yesterday, {0}{1}", dt.ToString( "h:mm" ), amPm );
				else if( ts == TimeSpan.FromDays( -1 ) )
					smartFormattedTime = string.Format( "Tomorrow, {0}{1}", dt.ToString( "h:mm" ), amPm );
				else
				{
					// The weekday check uses the full time difference, not the date difference, so
					// a date 5.5 days back shows as a weekday while one 6 days back falls through
					// to the month-and-day form.
					double totalDaysDiff = ( DateTime.Now - dt ).TotalDays;
					if( totalDaysDiff > 0 && totalDaysDiff < 6 )
						smartFormattedTime = dt.ToString( "dddd" ) + amPm;
					else if( totalDaysDiff < 0 && totalDaysDiff > -6 )
						smartFormattedTime = @"Last " + dt.ToString( "dddd" ) + amPm;
					else if( dt.Year == DateTime.Now.Year )
						smartFormattedTime = dt.ToString( "MMM d" ) + amPm; // Sep 26pm
					else
						smartFormattedTime = dt.ToString( "M/d/yy" ) + amPm;
				}
			}
			return smartFormattedTime;
		}

		/// <summary>
		/// A fancy friendly way to describe time
		/// uses Gmail thresholds at http://mail.google.com/support/bin/answer.py?hl=en&answer=1675#2
		/// Example: "8/17/2009 1:35 PM" becomes "1:35pm", "1:35pm" becomes "7/16/2009", etc.
		/// </summary>
		/// <param name="utcDt">The date time in UTC.</param>
		/// <param name="dt">The date time local.</param>
		/// <param name="timeZone">The time zone offset.</param>
		/// <returns>The formatted time string.</returns>
		public static string SmartFormatTimeLikeGmail( DateTime utcDt, DateTime dt, int? timeZone )
		{
			var tzNow = DateTime.Now;
			if( timeZone.HasValue )
			{
				// When an offset in minutes is given, the local dt argument is replaced, and both
				// dt and "now" are derived from UTC so they share the same zone.
				dt = utcDt.AddMinutes( timeZone.Value );
				var utcNow = DateTime.UtcNow;
				tzNow = utcNow.AddMinutes( timeZone.Value );
			}
			string smartFormattedTime;
			string amPm = dt.ToString( "tt" ).ToLower();
			if( dt.Date == tzNow.Date )
				smartFormattedTime = dt.ToString( "h:mm" ) + amPm;
			else
			{
				TimeSpan ts = tzNow.Date - dt.Date;
				if( ts == TimeSpan.FromDays( 1 ) )
					smartFormattedTime = string.Format( "Yesterday, {0}{1}", dt.ToString( "h:mm" ), amPm );
				else if( ts == TimeSpan.FromDays( -1 ) )
					smartFormattedTime = string.Format( "Tomorrow, {0}{1}", dt.ToString( "h:mm" ), amPm );
				else
				{
					double totalDaysDiff = ( tzNow - dt ).TotalDays;
					if( totalDaysDiff > 0 && totalDaysDiff < 6 )
						smartFormattedTime = dt.ToString( "dddd" ) + amPm;
					else if( totalDaysDiff < 0 && totalDaysDiff > -6 )
						smartFormattedTime = @"Last " + dt.ToString( "dddd" ) + amPm;
					else if( dt.Year == tzNow.Year )
						smartFormattedTime = dt.ToString( "MMM d" ) + amPm; // Sep 26pm
					else
						smartFormattedTime = dt.ToString( "M/d/yy" ) + amPm;
				}
			}
			return smartFormattedTime;
		}

		/// <summary>
		/// Good for showing time diffs. Ex: YouTube time stamps! :)
		/// Return a string from the date passed in both in the plural and the singular form
		/// Example output: 36 days ago, Wednesday, less than a minute ago, 7 hours ago
		/// </summary>
		/// <param name="d">The DateTime.</param>
		/// <returns>The formatted pretty data.</returns>
		public static string GetPrettyDate( DateTime d )
		{
			// Get time span elapsed since the date.
			TimeSpan s = DateTime.Now.Subtract( d );

			// Get total number of days elapsed.
			int dayDiff = (int)s.TotalDays;

			// Get total number of seconds elapsed.
			int secDiff = (int)s.TotalSeconds;

			// Don't allow out of range values.
			if( dayDiff < 0 ) return d.ToString();
			// Handle same-day times.
			else if( dayDiff == 0 )
			{
				if( secDiff < 60 )
				{
					return TS.TranslateFS( "just now" );
				}
				if( secDiff < 120 )
				{
					return TS.TranslateFS( "a minute ago" );
				}
				if( secDiff < 3600 )
				{
					return TS.TranslateFS( "{0} minutes ago", Math.Floor( secDiff / 60d ) );
				}
				if( secDiff < 7200 )
				{
					return TS.TranslateFS( "an hour ago" );
				}
				return TS.TranslateFS( "{0} hours ago", Math.Floor( secDiff / 3600d ) );
			}

			if( dayDiff == 1 ) return TS.TranslateFS( "yesterday" );
			if( dayDiff < 7 ) return TS.TranslateFS( "{0} days ago", dayDiff );
			// From 7 to 59 days the count is rounded up to whole weeks. Example: 8 days gives "2
			// weeks ago".
			if( dayDiff < 60 ) return TS.TranslateFS( "{0} weeks ago", Math.Ceiling( dayDiff / 7d ) );
			// A month is approximated as 30.4 days and rounded up. Example: 61 days gives "3
			// months ago".
			return TS.TranslateFS( "{0} months ago", Math.Ceiling( dayDiff / 30.4 ) );
		}

		public static string GetPrettyDate( DateTime utcDt, DateTime dt, int? timeZone )
		{
			var tzNow = DateTime.Now;
			if( timeZone.HasValue )
			{
				dt = utcDt.AddMinutes( timeZone.Value );
				var utcNow = DateTime.UtcNow;
				tzNow = utcNow.AddMinutes( timeZone.Value );
			}

			// Get time span elapsed since the date.
			TimeSpan s = tzNow.Subtract( dt );

			// Get total number of days elapsed.
			int dayDiff = (int)( tzNow.Date - dt.Date ).TotalDays;

			// Get total number of seconds elapsed.
			int secDiff = (int)s.TotalSeconds;

			// Don't allow out of range values.
			if( s.TotalDays < 0 ) return dt.ToString();
			// Handle same-day times.
			else if( dayDiff == 0 )
			{
				if( secDiff < 60 )
				{
					return TS.TranslateFS( "just now" );
				}
				if( secDiff < 120 )
				{
					return TS.TranslateFS( "a minute ago" );
				}
				if( secDiff < 3600 )
				{
					return TS.TranslateFS( "{0} minutes ago", Math.Floor( secDiff / 60d ) );
				}
				if( secDiff < 7200 )
				{
					return TS.TranslateFS( "an hour ago" );
				}
				return TS.TranslateFS( "{0} hours ago", Math.Floor( secDiff / 3600d ) );
			}

			if( dayDiff == 1 ) return TS.TranslateFS( "yesterday" );
			if( dayDiff < 7 ) return TS.TranslateFS( "{0} days ago", dayDiff );
			if( dayDiff < 60 ) return TS.TranslateFS( "{0} weeks ago", Math.Ceiling( dayDiff / 7d ) );
			return TS.TranslateFS( "{0} months ago", Math.Ceiling( dayDiff / 30.4 ) );
		}

		/// <summary>
		/// Smart formats byte (data) values
		/// </summary>
		/// <see cref="http://codereview.stackexchange.com/questions/43935/format-file-size-as-kb-mb-etc"/>
		public static string SmartFormatBytes( ulong bytes )
		{
			string[] suffix = { "Bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
			if( bytes == 1 ) return "1 Byte";
			if( bytes < 1024 ) return string.Format( "{0} Bytes", bytes );
			// Math.Log can round just below an integer at exact powers of 1024, so mag may come
			// out one lower than expected (for example 1023.99 KB instead of 1.00 MB). Example:
			// 1536 bytes gives mag 1, and 1536 / 1024 is shown as "1.50 KB".
			int mag = (int)Math.Log( bytes, 1024 );
			// 1L << 60 is the largest shift that fits in a long, so EB is the highest unit
			// reached, because a ulong has at most 2^64 bytes.
			decimal adjustedSize = (decimal)bytes / ( 1L << ( mag * 10 ) );
			return string.Format( "{0:n2} {1}", adjustedSize, suffix[ mag ] );
		}

		/// <summary>
		/// Formats time spans
		/// </summary>
		public static string formatTimeSpan( TimeSpan timeSpan )
		{
			var sb = new StringBuilder();
			if( timeSpan.Days > 0 )
			{
				sb.AppendFormat( TS.Translate( "{0} day(s) and " ), timeSpan.Days );
			}
			// TotalHours is used instead of Hours, so a span of exactly one day still prints
			// "00:".
			if( timeSpan.TotalHours >= 1 )
			{
				sb.AppendFormat( TS.Translate( "{0:00}:" ), timeSpan.Hours );
			}
			if( timeSpan.TotalMinutes >= 1 )
			{
				sb.AppendFormat( TS.Translate( "{0:00}" ), timeSpan.Minutes );
				if( timeSpan.Seconds > 0 )
				{
					sb.AppendFormat( TS.Translate( ":{0:00}" ), timeSpan.Seconds );
				}
			}
			else if( timeSpan.Milliseconds == 0 )
			{
				sb.AppendFormat( TS.Translate( ":{0:00}" ), timeSpan.Seconds );
			}
			else if( timeSpan.Duration() != timeSpan )
			{
				timeSpan = timeSpan.Negate();
				sb.AppendFormat( "-" + TS.Translate( "{0:00}.{1} seconds" ), timeSpan.Seconds, timeSpan.Milliseconds );
			}
			else
			{
				sb.AppendFormat( TS.Translate( "{0:00}.{1} seconds" ), timeSpan.Seconds, timeSpan.Milliseconds );
			}
			return sb.ToString();
		}

		public static string ToPrettyFormat( this TimeSpan span )
		{
			if( span == TimeSpan.Zero )
			{
				return "0 minute(s)";
			}

			var sb = new StringBuilder();
			if( span.Days > 0 )
			{
				sb.AppendFormat( "{0} day{1} ", span.Days, ( span.Days > 1 ? "s" : String.Empty ) );
			}
			if( span.Hours > 0 )
			{
				sb.AppendFormat( "{0} hour{1} ", span.Hours, ( span.Hours > 1 ? "s" : String.Empty ) );
			}
			if( span.Minutes > 0 )
			{
				sb.AppendFormat( "{0} minute{1} ", span.Minutes, ( span.Minutes > 1 ? "s" : String.Empty ) );
			}
			if( span.Seconds != 0 || span.Milliseconds != 0 )
			{
				// From ten seconds up the milliseconds are dropped; below that they are shown with
				// three digits. Example: 2.05 s prints "2.050 seconds".
				if( span.TotalSeconds >= 10 )
				{
					sb.AppendFormat( "{0} second{1} ", span.Seconds, ( span.Seconds > 1 ? "s" : String.Empty ) );
				}
				else
				{
					sb.AppendFormat( "{0}.{1:000} second{2} ", span.Seconds, span.Milliseconds, ( span.Seconds > 1 ? "s" : String.Empty ) );
				}
			}
			return sb.ToString();
		}

		public static bool ArraysEqual<T>( T[] a1, T[] a2 )
		{
			if( a1 == a2 ) return true;
			if( ( null == a1 ) || ( null == a2 ) ) return false;
			if( a1.Length != a2.Length ) return false;
			var comparer = EqualityComparer<T>.Default;
			for( var i = 0; i < a1.Length; ++i )
			{
				if( !comparer.Equals( a1[ i ], a2[ i ] ) ) return false;
			}
			return true;
		}

		// modified from http://social.msdn.microsoft.com/forums/en/csharpgeneral/thread/57bd85cc-26fd-4d12-8415-4fa612f3c390
		/// <summary>Determines if a type is a IList of T's.</summary>
		/// <param name="t">The type to check.</param>
		/// <returns>True if the type is a valid generic IList type.</returns>
		public static bool IsGenericList( this Type t )
		{
			return ( typeof( IList ).IsAssignableFrom( t ) ) && t.IsGenericType;
		}

		// http://stackoverflow.com/a/12689295
		public static IEnumerable<PropertyDescriptor> CreateDescriptors( Type stateType, string propertyPrefix, IEnumerable<Type> recurseInto = null )
		{
			var result = new List<PropertyDescriptor>();

			foreach( var propertyDescriptor in TypeDescriptor.GetProperties( stateType ).OfType<PropertyDescriptor>() )
			{
				// Only properties that carry a DisplayNameAttribute are returned.
				if( propertyDescriptor.Attributes.OfType<DisplayNameAttribute>().Any() )
				{
					if( recurseInto is object && recurseInto.Contains( propertyDescriptor.PropertyType ) )
					{
						// The recursive call does not pass recurseInto, so only one level of
						// nesting is expanded.
						result.AddRange( CreateDescriptors( propertyDescriptor.PropertyType, string.Format( "{0}{1}.", propertyPrefix, propertyDescriptor.Name ) ) );
					}
					else
					{
						result.Add( new DynamicPropertyDescriptor( propertyPrefix + propertyDescriptor.Name,
													  propertyDescriptor.PropertyType,
													  propertyDescriptor.ComponentType,
													  propertyDescriptor.Attributes.Cast<Attribute>().ToArray(),
													  false ) );
					}
				}
			}

			return result;
		}

		public static bool IsValidEmail( string email )
		{

			if( String.IsNullOrWhiteSpace( email ) )
			{
				return false;
			}

			const string expression =
			@"^(([^<>()[\]\\.,;:\s@\""]+"
			+ @"(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@"
			+ @"((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\."
			+ @"[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+"
			+ @"[a-zA-Z]{2,}))$";

			return Regex.IsMatch( email, expression, RegexOptions.IgnoreCase | RegexOptions.Compiled );
		}

		public static bool IsValidInternetAddress( string address )
		{

			// Uri.CheckHostName returns Unknown for null or empty input, so such input is rejected
			// without an exception.
			if( new UriHostNameType[] { UriHostNameType.Dns, UriHostNameType.IPv4, UriHostNameType.IPv6 }.Contains( Uri.CheckHostName( address ) ) )
			{
				return true;
			}

			return false;
		}

		public static bool IsValidIPv4( string address )
		{
			if( String.IsNullOrWhiteSpace( address ) )
			{
				return false;
			}

			string[] addressParts = address.Split( '.' );

			if( addressParts.Length != 4 )
			{
				return false;
			}

			// byte.TryParse permits surrounding whitespace and leading zeros, so " 010" is
			// accepted as a part.
			return addressParts.All( a => byte.TryParse( a, out var temp ) );
		}

		public static string ByteArrayToHexString( byte[] ba )
		{
			StringBuilder hex = new StringBuilder( ba.Length * 2 );
			foreach( byte b in ba )
				hex.AppendFormat( "{0:x2}", b );
			return hex.ToString();
		}

		/// <summary>
		/// Xors two byte arrays of equal length
		/// </summary>
		/// <param name="key1">The first key (or value to xor)</param>
		/// <param name="key2">The second key to xor (usually the one holding the xor value)</param>
		public static byte[] XorByteArrays( byte[] key1, byte[] key2 )
		{
			// Both arrays must be non-null and of equal length; the result is a new array.
			if( key1.Length != key2.Length )
				throw new ArgumentException( "Key lengths are not the same" );

			var ret = new byte[ key1.Length ];

			for( var i = 0; i < key1.Length; i++ )
			{
				ret[ i ] = (byte)( key1[ i ] ^ key2[ i ] ); // XORing on bytes
			}
			return ret;
		}

		// http://stackoverflow.com/questions/6555015/check-for-special-characters-in-string
		/// <summary>
		/// Strips any non-alphanumeric characters from a string
		/// </summary>
		/// <param name="value">The string to strip of non alpha numeric characters</param>
		/// <returns>A string of letters and alphanumeric characters</returns>
		public static string StripNonAlphaNumericCharacters( string value )
		{
			var cleanValue = new StringBuilder();
			foreach( var v in value )
			{
				if( char.IsLetterOrDigit( v ) )
				{
					cleanValue.Append( v );
				}
			}
			return cleanValue.ToString();
		}

		/// <summary>
		/// Removes any non-numeric characters from a string
		/// </summary>
		/// <param name="str">The string to remove non-numeric characters from</param>
		/// <returns>A string of numeric characters</returns>
		public static string StripNonDigits( string str )
		{
			StringBuilder sb = new StringBuilder();
			foreach( char value in str )
			{
				if( char.IsDigit( value ) )
				{
					sb.Append( value );
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Strips any non-hexadecimal characters from a string
		/// </summary>
		/// <param name="strLicenseKey">The string to strip non-hexadecimal characters</param>
		/// <returns>A string of hexadecimal characters</returns>
		public static string StripNonHexChars( string strLicenseKey )
		{
			StringBuilder sb = new StringBuilder();
			foreach( char value in strLicenseKey )
			{
				// Only ASCII a-f and A-F count as hex letters, but char.IsDigit also accepts
				// Unicode digits from other scripts.
				if( char.IsDigit( value ) ||
					( value >= 'a' && value <= 'f' ) ||
					( value >= 'A' && value <= 'F' ) )
				{
					sb.Append( value );
				}
			}
			return sb.ToString();
		}

		public static bool IsDateTimeType( Type type )
		{
			return typeof( DateTime ).IsAssignableFrom( type ) || typeof( DateTime? ).IsAssignableFrom( type );
		}

		public static bool IsDateTimeOffsetType( Type type )
		{
			return typeof( DateTimeOffset ).IsAssignableFrom( type ) || typeof( DateTimeOffset? ).IsAssignableFrom( type );
		}

		public static bool IsAnyDateTimeType( Type type )
		{
			return IsDateTimeType( type ) || IsDateTimeOffsetType( type );
		}

		// http://stackoverflow.com/a/1750011
		public static bool IsNumericType( Type type )
		{
			if( type == null )
				return false;

			TypeCode code = Type.GetTypeCode( type );
			switch( code )
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.UInt16:
				case TypeCode.UInt32:
				case TypeCode.UInt64:
				case TypeCode.Int16:
				case TypeCode.Int32:
				case TypeCode.Int64:
				case TypeCode.Decimal:
				case TypeCode.Double:
				case TypeCode.Single:
					return true;
				case TypeCode.Object:
					// Nullable numerics report TypeCode.Object, so the check is repeated on the
					// underlying type.
					if( type.IsGenericType && type.GetGenericTypeDefinition() == typeof( Nullable<> ) )
					{
						return IsNumericType( Nullable.GetUnderlyingType( type ) );
					}
					return false;
			}
			return false;
		}

		// http://stackoverflow.com/a/2822810
		public static Type GetNullableType( Type type )
		{
			// Use Nullable.GetUnderlyingType() to remove the Nullable<T> wrapper if type is already nullable.
			if( Nullable.GetUnderlyingType( type ) == null ) // not nullable
				if( type.IsValueType )
					return typeof( Nullable<> ).MakeGenericType( type );
			return type;
		}

		public static bool IsSimpleType( Type type )
		{
			if( type.IsGenericType && type.GetGenericTypeDefinition() == typeof( Nullable<> ) )
			{
				return IsSimpleType( type.GetGenericArguments()[ 0 ] );
			}
			return type.IsPrimitive
			  || type.IsEnum // I'd nest this inside primitive because an enum is never nullable, thus it's from the first section.
			  || type.Equals( typeof( string ) )
			  || type.Equals( typeof( decimal ) )
			  || IsAnyDateTimeType( type )
			  || type.Equals( typeof( TimeSpan ) )
			  || type.Equals( typeof( Guid ) );
		}

		public static bool IsAssignableToGenericType( this Type givenType, Type genericType )
		{
			Func<Type, Type, bool> func = ( a, b ) =>
			{
				if( a.IsGenericType && a.GetGenericTypeDefinition() == b )
				{
					return true;
				}

				foreach( Type it in a.GetInterfaces() )
				{
					if( it.IsGenericType && it.GetGenericTypeDefinition() == b )
						return true;
				}

				Type baseType = a.BaseType;
				if( baseType == null ) return false;

				// Base types are walked by recursing through the public method, so each base
				// type's result is cached as well.
				return IsAssignableToGenericType( baseType, b );
			};

			// Results are cached per (given, generic) pair. The Dictionary is not synchronized,
			// and Add throws if another caller stored the same key between the lookup and this
			// point.
			if( assignableToGenericDictionary.TryGetValue( Tuple.Create( givenType, genericType ), out bool result ) ) return result;
			result = func( givenType, genericType );
			assignableToGenericDictionary.Add( Tuple.Create( givenType, genericType ), result );
			return result;
		}

		public static TimeSpan GetTimeSinceLastInput()
		{
			var info = new LastInputInfo();
			// GetLastInputInfo requires cbSize to hold the structure size; the call fails when it
			// is not set.
			info.Size = (uint)Marshal.SizeOf( typeof( LastInputInfo ) );

			if( !GetLastInputInfo( ref info ) )
			{
				// TimeSpan.MinValue is returned when the Win32 call fails, so callers must check
				// for it before comparing against an idle threshold.
				return TimeSpan.MinValue;
			}

			uint lastInputTime = info.LastInputTime;
			var tickCount = (uint)Environment.TickCount;
			// Environment.TickCount wraps after about 49.7 days, so the current count can be below
			// the last-input count. Example: last input at uint.MaxValue - 1000 and a current tick
			// of 500 gives 500 + 1000 = 1500 ms.
			if( tickCount < lastInputTime )
			{ // https://stackoverflow.com/a/4734645
				return TimeSpan.FromMilliseconds( (double)( tickCount + ( uint.MaxValue - lastInputTime ) ) );
			}
			else
			{
				return TimeSpan.FromMilliseconds( (double)( tickCount - lastInputTime ) );
			}
		}

		public static List<T> ConvertCommaSeparatedStringToEnumList<T>( string commaSeparated ) where T : struct, IConvertible
		{
			if( commaSeparated == null )
			{
				return null;
			}

			var ret = new List<T>();

			if( commaSeparated == string.Empty )
			{
				return ret;
			}

			commaSeparated.Replace( @"0x", "" ).Split( ',' ).Select( s => s.Trim() ).ToList().ForEach( delegate ( string c )
			{
				T parsedEnum;
				// Enum.TryParse also accepts numeric strings and returns them even when no member
				// has that value, so an undefined number like "99" is added here and never reaches
				// the IsDefined check below.
				if( Enum.TryParse<T>( c, out parsedEnum ) )
				{
					ret.Add( parsedEnum );
					return;
				}

				int parsedInt;
				if( int.TryParse( c, out parsedInt ) )
				{
					if( Enum.IsDefined( typeof( T ), parsedInt ) )
					{
						ret.Add( (T)(object)parsedInt );
					}
				}
			} );

			return ret;
		}

		public static List<Enum> ConvertCommaSeparatedStringToEnumList( Type enumType, string commaSeparated )
		{
			// A null string or a non-enum type yields null, while an empty string yields an empty
			// list, so callers can tell "absent" apart from "present but empty".
			if( commaSeparated == null || !enumType.IsEnum )
			{
				return null;
			}

			var ret = new List<Enum>();

			if( commaSeparated == string.Empty )
			{
				return ret;
			}

			commaSeparated.Replace( @"0x", "" ).Split( ',' ).Select( s => s.Trim() ).ToList().ForEach( delegate ( string c )
			{
				try
				{
					// Enum.IsDefined with a string matches member names exactly and
					// case-sensitively, so a numeric token falls through to the integer path,
					// where only defined values are kept.
					if( Enum.IsDefined( enumType, c ) )
					{
						ret.Add( (Enum)Enum.Parse( enumType, c ) );
						return;
					}

					int parsedInt;
					if( int.TryParse( c, out parsedInt ) )
					{
						// Enum.IsDefined throws when the value's type differs from the enum's
						// underlying type, so the parsed int is converted first; a value that does
						// not fit the underlying type throws and is swallowed by the catch below.
						object convertedInt = Convert.ChangeType( parsedInt, enumType.GetEnumUnderlyingType() );
						if( Enum.IsDefined( enumType, convertedInt ) )
						{
							ret.Add( (Enum)Enum.ToObject( enumType, convertedInt ) );
						}
					}
				}
				catch
				{
					// This can throw from
					// {"The string was not recognized as a valid DateTime. There is a unknown word starting at index 0."}
					// on DateTimeOffset
					// Since we don't really need the Enum to parse dates all that well, we can just ignore this error.
				}
			} );

			return ret;
		}

		public static object ConvertFromString( string strValue, Type type, bool useBase64ForByteArray = false )
		{
			if( strValue == null )
			{
				return null;
			}

			if( type == typeof( Guid ) )
			{
				return new Guid( strValue );
			}
			else if( type == typeof( DateTime ) || type == typeof( DateTime? ) )
			{
				// RoundtripKind keeps the Kind implied by the text: "Z" gives Utc, no offset gives
				// Unspecified.
				return DateTime.Parse( strValue, null, System.Globalization.DateTimeStyles.RoundtripKind );
			}
			else if( type == typeof( DateTimeOffset ) || type == typeof( DateTimeOffset? ) )
			{
				return DateTimeOffset.Parse( strValue, null, System.Globalization.DateTimeStyles.RoundtripKind );
			}
			else if( type == typeof( TimeSpan ) || type == typeof( TimeSpan? ) )
			{
				return TimeSpan.Parse( strValue );
			}
			else if( type == typeof( byte[] ) )
			{
				if( !useBase64ForByteArray )
				{
					return HexConverter.FromHex( strValue );
				}
				else
				{
					return Convert.FromBase64String( strValue );
				}
			}
			else if( type.IsEnum )
			{
				return Enum.Parse( type, strValue );
			}
			else
			{
				// Convert.ChangeType uses the current culture, so decimal separators in the text
				// depend on the user's settings.
				var underlyingType = Nullable.GetUnderlyingType( type ) ?? type;
				if( underlyingType.IsEnum ) return Enum.Parse( underlyingType, strValue );
				return Convert.ChangeType( strValue, underlyingType );
			}
		}

		public static string Description( this Enum val )
		{
			return EnumDescriptionTypeConverter.GetEnumDescription( val );
		}

		[Conditional( "Debug" )]
		public static void DoNothingWith( object obj )
		{
		}
	}
}
