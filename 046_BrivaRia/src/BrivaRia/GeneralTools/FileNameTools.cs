using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using BrivaRia.GeneralTools;


namespace BrivaRia.GeneralTools
{
    public static class FileNameTools
    {
        internal enum EnumSpecificMatchOrMatchingOne
        {
            SpecifiedFileFolderIsRequired, MatchingOneFileFolderWillBeOK, bAndOneCouldntBeFoundReturnTheOriginal
        }

        #region 1 - Give original name/path; tell what the specified suffix is (if none given, use 1 by default); return the formulated new file name/path.
        /// <summary>
        /// For example, if "原始路径\ABC" already exists, and you want to create a new file with the same path, 
        /// this function checks if there is any conflict, and get the new file name to avoid file already exists error: 
        /// 
        ///      return "原始路径\ABC 2" (or "原始路径\ABC 3" if 2 is also taken.).
        ///      
        /// The 3rd paramenter "iStartSuffix" is used to tell what numerical suffix to start checking conflicts with. 
        /// With default value = 1.
        /// </summary>
        /// <param name="strOrigFileFullPath">Original file path and name, please note the string is not case-sensitive; it is for Windows OS file path.</param>
        /// <param name="iStartSuffix"></param>
        /// <returns>The formulated non-conflicting file name.</returns>
        public static string GetNonConflictingFilePath( string strOrigFileFullPath, int iStartSuffix )
        {
            return GetNonConflictingFilePath( strOrigFileFullPath, Path.GetDirectoryName( strOrigFileFullPath ), iStartSuffix );
        }
        #endregion


        #region 2 - Give original name/path; tell what the specified suffix is (if none given, use 1 by default); return the formulated new file name/path.
        /// <summary>
        /// For example, if "原始路径\ABC" already exists, and you want to create a new file with the same path, 
        /// this function checks if there is any conflict, and get the new file name to avoid file already exists error: 
        /// 
        ///      return "原始路径\ABC 2" (or "原始路径\ABC 3" if 2 is also taken.).
        ///      
        /// The 3rd paramenter "iStartSuffix" is used to tell what numerical suffix to start checking conflicts with. 
        /// With default value = 1.
        /// </summary>
        /// <param name="strOrigFileFullPath">Original file path and name, please note the string is not case-sensitive; it is for Windows OS file path.</param>
        /// <returns>The formulated non-conflicting file name.</returns>
        public static string GetNonConflictingFilePath( string strOrigFileFullPath )
        {
            return GetNonConflictingFilePath( strOrigFileFullPath, Path.GetDirectoryName( strOrigFileFullPath ), 1 );
        }
        #endregion


        #region 3 - Give original file name and the folder name; tell what the specified suffix is (if none given, use 1 by default); return the formulated new file name/path.
        /// <summary>
        /// For example, if "原始路径\ABC" already exists, and you want to create a new file with the same path, 
        /// this function checks if there is any conflict, and get the new file name to avoid file already exists error: 
        /// 
        ///      return "原始路径\ABC 2" (or "原始路径\ABC 3" if 2 is also taken.).
        ///      
        /// The 3rd paramenter "iStartSuffix" is used to tell what numerical suffix to start checking conflicts with. 
        /// </summary>
        /// <param name="strOrigFileName"> - Original file name, please note the string is not case-sensitive; it is for Windows OS file path.</param>
        /// <param name="strFolder">The folder should exist already. The folder must be full path.</param>
        /// <returns></returns>
        public static string GetNonConflictingFilePath( string strOrigFileName, string strFolder )
        {   
            return GetNonConflictingFilePath( strOrigFileName, strFolder, 1 );            
        }
        #endregion


        #region 4 - Give original file name and the folder name; tell what the specified suffix is (if none given, use 1 by default); return the formulated new file name/path.
        /// <summary>
        /// For example, if "原始路径\ABC" already exists, and you want to create a new file with the same path, 
        /// this function checks if there is any conflict, and get the new file name to avoid file already exists error: 
        /// 
        ///      return "原始路径\ABC 2" (or "原始路径\ABC 3" if 2 is also taken.).
        ///      
        /// The 3rd paramenter "iStartSuffix" is used to tell what numerical suffix to start checking conflicts with.
        /// With default value = 1.
        /// </summary>
        /// <param name="strOrigFileName">Original file name, please note the string is not case-sensitive; it is for Windows OS file path.</param>
        /// <param name="strFolder">The folder should exist already. The folder must be full path.</param>
        /// <returns></returns>
        public static string GetNonConflictingFilePath( string strOrigFileName, string strFolder, int iStartSuffix )
        {
            string[] astrFileNames;

            // Only the name part is kept, so a full path passed here is searched for in strFolder
            // rather than in its own folder.
            strOrigFileName = Path.GetFileName( strOrigFileName );

            if( !Directory.Exists( strFolder ) )
            {
                throw new Exception( "GetNonConflictingFilePath() Error: The specified folder (" + strFolder + ") is not found." );
            }
            // A separator is appended only when missing, so the folder and the file name always
            // join with exactly one separator.
            if( !strFolder.EndsWith( "\\" ) && !strFolder.EndsWith( "/" ) )
            {
                strFolder += Path.DirectorySeparatorChar;
            }

            astrFileNames = Directory.GetFiles( strFolder );

            // An empty folder cannot conflict with anything; the list-based overload is not called
            // because it reads the folder from the first entry and would fail on an empty array.
            if( astrFileNames.Length == 0 )
            {
                return strFolder + strOrigFileName;
            }

            return GetNonConflictingFilePath( astrFileNames, strOrigFileName, iStartSuffix );
        }
        #endregion


        #region 5 - Give an existed file path list and a original file path; tell what the specified suffix is; Return a new file name that wouldn't be confictive to any existed files.
        /// <summary>
        /// For example, if "原始路径\ABC" already exists, and you want to create a new file with the same path, 
        /// this function checks if there is any conflict, and get the new file name to avoid file already exists error: 
        /// 
        ///      return "原始路径\ABC 2" (or "原始路径\ABC 3" if 2 is also taken.).
        ///      
        /// The 3rd paramenter "iStartSuffix" is used to tell what numerical suffix to start checking conflicts with. 
        /// </summary>
        /// <param name="astrExistingFilePaths">Existed file paths List, please note the string is not case-sensitive; it is for Windows OS file path.</param>
        /// <param name="strOrigFilePath"> - Original file name, please note the string is not case-sensitive; it is for Windows OS file path.</param>
        /// <param name="iStartSuffix"></param>
        /// <returns></returns>
        public static string GetNonConflictingFilePath( string[] astrExistingFilePaths, string strOrigFilePath, int iStartSuffix )
        {
            Dictionary<string, string> d = new Dictionary<string,string>( StringComparer.OrdinalIgnoreCase );
            string strFilePathToBeProcessed, strPath;
            string strCurSuffix = null;
            int iCurNumSuffix = -1;
            int i;

            // 1 - Load the file names in the folder.
            strPath = Path.GetDirectoryName( astrExistingFilePaths[0] );
            // The bare stem without extension is the fixed prefix that every numbered candidate is
            // built on.
            strFilePathToBeProcessed = Path.GetFileNameWithoutExtension( strOrigFilePath );
            // Obtain the file name.
            strOrigFilePath = Path.GetFileName( strOrigFilePath );
            // Check if the folder ends with "\\"
            if( !strPath.EndsWith( "\\" ) && !strPath.EndsWith( "/" ) )
            {
                strPath += Path.DirectorySeparatorChar;
            }
            // Add file names in the folder existed.
            foreach( string s in astrExistingFilePaths )
            {
                if( s != null && s != "" )
                {
                    // Folders are compared ignoring case and leading or trailing separators, so
                    // "C:\A\" and "c:\a" count as the same folder.
                    if( strPath.Trim( '\\', '/' ).ToLower() != Path.GetDirectoryName( s ).Trim( '\\', '/' ).ToLower() )
                    {
                        throw new Exception( "\r\nError raised in GetNonConflictingFilePath(), not all files in astrExistingFilePaths are in the same folder.\r\n" );
                    }

                    // Names that differ only in case share one key, so repeated names are stored
                    // once.
                    d[ Path.GetFileName( s ) ] = null;
                }
            }

            // 2 - Depending on whether the file name is conflict with existing files, 
            // proceed to find a convenient file name.
            i = 0;
            // The key lookup ignores case, so "ABC.txt" conflicts with an existing "abc.txt"
            // here.
            while( d.ContainsKey( strOrigFilePath ) )
            {   
                i = i + 1;
                // After 100,000 tries the name falls back to a GUID suffix so the loop always
                // ends.
                if( i > 1000 * 100 )
                {
                    // Very unlikely to happen.
                    return strPath + strFilePathToBeProcessed + " " + Guid.NewGuid().ToString() + Path.GetExtension( strOrigFilePath );
                }

                // Get the suffix after the "strFilePathToBeProcessed".
                strCurSuffix = Path.GetFileNameWithoutExtension( strOrigFilePath ).Substring( strFilePathToBeProcessed.Length ).Trim( new char[] { ' ', '-', '_' } );
                // The unnumbered original counts as number 1, so the first candidate is "ABC 2".
                if( strCurSuffix == "" )
                {
                    strCurSuffix = "1";
                }

                // Example: stem "ABC", start 1, existing "ABC.txt" and "ABC 2.txt" gives "ABC
                // 2.txt" and then "ABC 3.txt". With start 5 the first candidate is "ABC 5.txt",
                // because the larger of the next number and the start is used.
                iCurNumSuffix = Math.Max( Convert.ToInt32( strCurSuffix ) + 1, iStartSuffix );
                strOrigFilePath = strFilePathToBeProcessed + " " + iCurNumSuffix.ToString() + Path.GetExtension( strOrigFilePath );
            }

            return strPath + strOrigFilePath;
        }
        #endregion


        #region 6 - Check valid for file extension name.
        /// <summary>
        /// Check valid for file extension name.
        /// </summary>
        /// <param name="strExtension"></param>
        public static void ValidateFileExtension( string strExtension )
        {
            // The rule is a single leading dot and no other dot, so ".txt" passes while "txt" and
            // ".tar.gz" throw.
            if( !strExtension.StartsWith( "." ) )
            {
                throw new Exception( "An extension name must starts with a dot (.)." );
            }
            if( strExtension.IndexOf( '.', 1 ) >= 0 )
            {
                throw new Exception( "An extension name can only have one (.) at the beginning, this name contains more after the first one." );
            }
        }
        #endregion


        /// <summary>
        /// Only the platform's invalid file name characters and the length are checked;
        /// iMaxFileNameLength is compared with the whole string.
        /// </summary>
        public static bool IsValidFileName( this string strFileName, int iMaxFileNameLength = 256 )
        {
            if( strFileName.IndexOfAny( Path.GetInvalidFileNameChars() ) >= 0 )
            {
                return false;
            }

            if( strFileName.Length > iMaxFileNameLength )
            {
                return false;
            }

            return true;
        }


        public static bool AreTheyTheSamePath( string strPath1, string strPath2, bool bIgnoreCase = true )
        {
            // Both paths are standardised first, so separator style and trailing separators do not
            // affect the result.
            strPath1 = StandardizeFolderPath( strPath1 );
            if( bIgnoreCase )
            {
                strPath1 = strPath1.ToLower();
            }
            strPath2 = StandardizeFolderPath( strPath2 );
            if( bIgnoreCase )
            {
                strPath2 = strPath2.ToLower();
            }

            // Two null or empty paths become null and compare equal; String.Compare is
            // culture-sensitive.
            return String.Compare( strPath1, strPath2 ) == 0;
        }


        #region 1 - Change all "\" into "/", make sure the string ends with "/", if it ends with "/", keep a single ending.
        /// <summary>
        /// Change all "\" into "/", make sure the string ends with "/", if it ends with "/", keep a single ending.
        /// </summary>
        /// <param name="strFolderPath"></param>
        /// <returns></returns>
        public static string StandardizeFolderPath( string strFolderPath )
        {
            string strRet;
            if( strFolderPath == null )
            {
                return null;
            }

            // Example: "C:\Data\\" becomes "C:/Data/". A string made only of separators, or an
            // empty one, returns null rather than "/".
            strRet = strFolderPath.Replace( "\\", "/" ).TrimEnd( new char[] { '/' } );
            if( strRet != "" )
            {
                return strRet + "/";
            }
            
            return null;
        }
        #endregion


        #region 1 - Append or prepend a text to the file name part of a file path.
        /// <summary>
        /// This can be used to: 
        /// (1) to verify the two file paths are the same, since generally this is the case.
        /// (2) to create a restore file name with a particular suffix right before the extension name.
        /// </summary>
        /// <param name="strFilePath">The full file path with file name and extension name if there is one.</param>
        /// <param name="strToAppend">If the file already existed or the two file paths are different, apply strToAppend to the end or the front of the file name part of the file path.</param>
        /// <param name="bPrependOrAppend">To prepend to file name (true) or append to file name (false) if really necessary.</param>
        /// <returns></returns>
        public static string AppendToFileNameOrPath( string strFilePath, string strToAppend, bool bPrependOrAppend )
        {
            // The result always uses "/" between folder and file name; a file name with no folder
            // gets a null folder part, so only the name remains.
            return StandardizeFolderPath( Path.GetDirectoryName( strFilePath ) ) + ( bPrependOrAppend ? strToAppend : "" ) + Path.GetFileNameWithoutExtension( strFilePath ) + ( bPrependOrAppend ? "" : strToAppend ) + Path.GetExtension( strFilePath );
        }
        #endregion        


        #region 1 - Get relative folder correpondent to a specific folder.
        /// <summary>
        /// Get relative folder correpondent to a specific folder.
        /// </summary>
        /// 
        /// <param name="strFromFolder"> - The folder whereat the external asset folder is to be referred.</param>
        /// <param name="strToFolder"> - The folder to be asset folder path to be obtained.</param>
        /// <returns></returns>
        public static string GetRelativeFolder( string strFromFolder, string strToFolder )
        {
            string strRet = "";
            // Leading and trailing separators are trimmed before splitting, so "/a/b/" and "a\b"
            // give the same units.
            string[] astrFromFolderUnits = strFromFolder.Trim( new char[] { '/', '\\' } ).Split( new char[] { '/', '\\' } );
            string[] astrToFolderUnits = strToFolder.Trim( new char[] { '/', '\\' } ).Split( new char[] { '/', '\\' } );
            int i;

            // i ends at the length of the common leading folders; the compare is case-sensitive.
            for( i = 0; i < Math.Min( astrFromFolderUnits.Length, astrToFolderUnits.Length ); i++ )
            {
                if( astrFromFolderUnits[i] != astrToFolderUnits[i] )
                {
                    break;
                }
            }
            // One "../" is added for every From folder below the common part, then the remaining
            // To folders follow. Example: From "a/b/c", To "a/d" gives "../../d/".
            for( int h = i; h < astrFromFolderUnits.Length; h++ )
            {
                strRet += "../";
            }
            for( int h = i; h < astrToFolderUnits.Length; h++ )
            {
                strRet = strRet + astrToFolderUnits[h] + "/";
            }

            return strRet;
        }
        #endregion        


        #region 1 - Get the file path from a relative path.
        /// <summary>
        /// Get the file path from a relative path.
        /// </summary>
        /// 
        /// <param name="strFromFolder"> - Full path to the folder whereat the relative path start computing.</param>
        /// <param name="strRelativePath"> - The file path that contains "~/" or "~\" at the beginning.</param>
        /// <returns></returns>
        public static string GetFilePathFromRelativePath( string strFromFolder, string strRelativePath )
        {                        
            string[] astrFromFolders;
            string[] astrRelativeFolders;
            int iFirstNonHeaderFolder = 0;
            string strRet;

            // Rooted paths are refused because they cannot be taken relative to strFromFolder.
            if( Path.IsPathRooted( strRelativePath ) )
            {
                throw new Exception( "The argument strRelativePath is not a valid relative path - " + strRelativePath + "." );
            }

            strFromFolder = StandardizeFolderPath( strFromFolder );

            // Without a leading "~" the path is simply joined under strFromFolder, with its
            // leading separators removed.
            if( !strRelativePath.StartsWith( "~" ) )
            {                
                return strFromFolder + strRelativePath.TrimStart( new char[] { '/', '\\' } );
            }

            astrFromFolders = strFromFolder.Trim( new char[] { '/', '\\' } ).Split( new char[] { '/', '\\' } );
            astrRelativeFolders = Path.GetDirectoryName( strRelativePath ).Trim( new char[] { '/', '\\' } ).Split( new char[] { '/', '\\' } );
            // Each leading "~" folder climbs one level above strFromFolder.
            foreach( string s in astrRelativeFolders )
            {
                if( s != "~" )
                {
                    break;
                }
                
                iFirstNonHeaderFolder++;
            }

            // At least one From folder must remain, so climbing to or past the root throws.
            if( iFirstNonHeaderFolder >= astrFromFolders.Length )
            {
                throw new Exception( "The argument strRelativePath is not a valid relative path - " + strRelativePath + ", it goes too far back to the upper level folders." );
            }

            strRet = "";

            // Example: From "C:/a/b/c", relative "~/~/x/f.txt" gives iFirstNonHeaderFolder 2 and
            // the result "C:\a\x\f.txt" on Windows.
            for( int i = 0; i < astrFromFolders.Length - iFirstNonHeaderFolder; i++ )
            {
                strRet += astrFromFolders[i] + Path.DirectorySeparatorChar;
            }
            for( int h = iFirstNonHeaderFolder; h < astrRelativeFolders.Length; h++ )
            {
                strRet += astrRelativeFolders[h] + Path.DirectorySeparatorChar;
            }

            return strRet + Path.GetFileName( strRelativePath );
        }
        #endregion


        #region 1 - Double check to see if the string contains invalid characters for a file name.
        /// <summary>
        /// Double check to see if the string contains invalid characters for a file name.
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public static bool ContainsInvalidFileNameChar( string strFileName )
        {
            char[] achInvalidFileNameChars = Path.GetInvalidFileNameChars();
            foreach( char ch in achInvalidFileNameChars )
            {
                if( strFileName.Contains( Convert.ToString( ch ) ) )
                {
                    return true;
                }
            }

            return false;
        }
        #endregion


        #region 1 - Convert (any file search pattern that contain file name only or wild chars) into reg expression.
        /// <summary>
        /// Convert (any file search pattern that contain file name only or wild chars) into reg expression.
        /// </summary>
        /// <param name="strFileSearchPattern"></param>
        /// <returns></returns>
        public static string FileSearchPatternToRegEx( string strFileSearchPattern )
        {
            int iStarPos;
            string strRegEx;

            // Both conditions cannot hold at once, so this check never throws; a null pattern
            // fails on the Replace call below.
            if( strFileSearchPattern == null && strFileSearchPattern == "" )
            {
                throw new Exception( "The argument is not supposed to be null or empty." );
            }

            // Stars become spaces before the check, because '*' is an invalid file name character
            // on Windows.
            if( FileNameTools.ContainsInvalidFileNameChar( strFileSearchPattern.Replace( '*', ' ' ) ) )
            {
                throw new Exception( "The file search pattern " + strFileSearchPattern + " contains invalid chars for a file name." );
            }

            // Sample: 1..1111111.txt
            // Sample: 1*..txt
            // Sample: 1.*.txt
            // Sample: 1.txt.*
            // Sample: 1.txt*
            iStarPos = strFileSearchPattern.IndexOf('*');
            strRegEx = "^" + strFileSearchPattern;
            if( iStarPos >= 0 )
            {
                // Only a single '*' is supported.
                if( strFileSearchPattern.IndexOf('*', iStarPos + 1 ) >= 0 )
                {
                    throw new Exception( "The file search pattern " + strFileSearchPattern + " contains more than one star wild chars (" + '*' + ")." );
                }

                // Sample: 1.*.txt
                // Sample: 1.txt.*
                if( !strFileSearchPattern.EndsWith( ".*" ) )
                {
                    // A star must be at the end as ".*" or sit right before the last dot, as in
                    // "1*.txt"; "1.txt*" and patterns ending with "." throw.
                    if( iStarPos + 1 != strFileSearchPattern.LastIndexOf('.') || strFileSearchPattern.EndsWith("." ) )
                    {
                        // Sample: 1.txt*
                        throw new Exception( "The file search pattern " + strFileSearchPattern + " contains star wildchar (" + '*' + ") at the beginning of the file extension." );
                    }
                }
                // Every dot is escaped first; an escaped dot before the star becomes an optional
                // extension group, and any other star matches any characters, as in "1*.txt".
                strRegEx = strRegEx.Replace( ".", "\\." ).Replace( "\\.*", "(\\..+)?" ).Replace( "*", ".*" );
                // A pattern that still ends with ".*" is left open-ended, so anything may follow
                // it.
                if( !strRegEx.EndsWith( ".*" ) )
                {
                    strRegEx += "$";
                }
            }
            else
            {
                strRegEx += "$";
            }

            return strRegEx;
        }
        #endregion


        public static string ChangeFileExtension( string strOriginalFilePath, string strNewFileExtension )
        {
            // This throws unless the new extension is a single leading dot followed by text
            // without dots.
            ValidateFileExtension( strNewFileExtension );
            return StandardizeFolderPath( Path.GetDirectoryName( strOriginalFilePath ) ) + Path.GetFileNameWithoutExtension( strOriginalFilePath ) + strNewFileExtension;
        }


        #region 1 - suffix the date/time part of the file with hour/day/month/quarter/annual interval.
        /// <summary>
        /// suffix the date/time part of the file with hour/day/month/quarter/annual interval.
        /// </summary>
        /// <param name="strFilePathBase"></param>
        /// <param name="enInterval"></param>
        /// <param name="strFileNameDateTimeFormat"> - Sample "yyyyMMddhhmmss"</param>
        /// <returns></returns>
        public static string SuffixDateTimeToFileName( string strFilePathBase, TimeInterval enInterval, string strFileNameDateTimeFormat )
        {
            // The stamp is the start of the current period, so every call within the same hour,
            // day, month, quarter or year gives the same name.
            TimePeriod oTimePeriod = DateTimeExtensions.GetIntervalPeriod( DateTime.Now, enInterval, 0 );
            string strFileNameSuffix, strFolderPart;
            string strSuffix;

            // 1 - Get the folder part of the file path.
            strFolderPart = Path.GetDirectoryName( strFilePathBase ).TrimEnd( '\\', '/' );
            if( strFolderPart != String.Empty )
            {
                strFolderPart += Path.DirectorySeparatorChar;
            }

            // 2 - Format suffix's pattern.
            strFileNameSuffix = oTimePeriod.FromDateTime.ToString( strFileNameDateTimeFormat );
            // The stamp goes between the name and its extension: "log.txt" with format "yyyyMMdd"
            // gives something like "log20240101.txt".
            strSuffix = Path.GetExtension( strFilePathBase );

            return strFolderPart + Path.GetFileNameWithoutExtension( strFilePathBase ) + strFileNameSuffix + strSuffix;
        }
        #endregion
    }
}
