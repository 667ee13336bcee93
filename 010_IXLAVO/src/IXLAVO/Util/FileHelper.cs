using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace IXLAVO.Util
{
    public static class FileHelper
    {
        public const string INVALID_FILE_NAME_FORMAT_8_3 = "Only DOS-format file names (8 characters name; 3 characters extension) can be uploaded to the controller.";

        /// <summary>
        /// Given a Long FileName
        /// </summary>
        /// <param name="longFileName"></param>
        /// <param name="existingFiles"></param>
        /// <returns></returns>
        public static string MakeShortFileName(string longFileName, List<string> existingFiles)
        {
            // Comparisons are made on upper-case copies, so "Abc/txt" clashes with "ABC/TXT".
            List<string> upperCaseFilePaths = new List<string>(existingFiles.Select(a => a.ToUpperInvariant()));

            //MAKE FILENAME LEGAL            
            string fileName = longFileName.Replace("\"", "");

            // On the controller, '/' separates the name and the extension; every '/' but the last
            // is dropped, so "a/b/c" becomes "ab/c".
            int slash = fileName.LastIndexOf("/");
            if (slash >= 0)
            {
                fileName = (fileName.Substring(0, slash)).Replace("/", "") + "/" + fileName.Substring(slash + 1);
                slash = fileName.LastIndexOf("/");
            }

            //MAKE NAME AND EXT <= 8.3
            var name = slash >= 0 ? fileName.Substring(0, slash) : Path.GetFileNameWithoutExtension(fileName);
            // The '/' form is never a '.', so GetExtension sees an extension only in a dotted
            // name; Path also treats '/' as a directory separator, so the '/' form is split here.
            var ext = slash >= 0 ? fileName.Substring(slash + 1) : Path.GetExtension(fileName); //returns empty string or .ext where ext is 0 to many chars
            if (ext.Length > 0)
            {
                if (ext[0] == '.')
                    ext = ext.Substring(1);
            }

            //COMPOSE LEGAL FULL NAME
            string legalName = name.Substring(0, Math.Min(8, name.Length));
            if (ext.Length > 0)
                legalName += "/" + ext.Substring(0, Math.Min(3, ext.Length));

            //CHECK FOR DUPLICATE
            if (!upperCaseFilePaths.Contains(legalName.ToUpperInvariant()))
                return legalName;

            //COMPOSE NAME1~ WHERE 1< 2^16
            string decimalNumber;
            // Suffix digits take away name room: i=1 leaves 6 chars ("LONGFI~1"), i=12345 leaves 2
            // ("LO~12345").
            for (int i = 1; i <= 65535; i++)
            {
                decimalNumber = i.ToString();

                //COMPOSE NAME TO MAX 8 CHARS LESS 1 FOR THE "~" DELIMITER
                legalName = name.Substring(0, Math.Min(name.Length, 8 - decimalNumber.Length - 1)) +
                            "~" +
                            decimalNumber;
                if (ext.Length > 0)
                    legalName += "/" + ext.Substring(0, Math.Min(3, ext.Length));  //(add extension if it is there)
                //CHECK FOR DUPLICATE
                if (!upperCaseFilePaths.Contains(legalName.ToUpperInvariant()))
                    return legalName;
            }
            //should have found a proper 8.3 by now.
            throw new ArgumentException(TS.TranslateFS("IXLAVO.Util.FileHelper.InvalidFileNameArgumentException", longFileName));
                
           
        }

        public static bool IsValidFATFormatFileName(string fileName)
        {
            // A full path (as a file dialog gives) loses its folder; otherwise '/' is the
            // controller's name/extension separator and only a '\\' folder part is dropped.
            fileName = Path.IsPathRooted(fileName) ? Path.GetFileName(fileName) : fileName?.Substring(fileName.LastIndexOf('\\') + 1);
            if (string.IsNullOrEmpty(fileName))
                return false;
            // Accepts 1-8 alphanumerics, optionally followed by '/' and 1-3 alphanumerics; '.',
            // '_' and '-' are rejected.
            var regex = new Regex(@"^[0-9a-zA-Z]{1,8}(\/[0-9a-zA-Z]{1,3})?$", RegexOptions.Compiled | RegexOptions.Singleline);
            return regex.IsMatch(fileName);
        }
       

        public static bool IsFileLocked(string fullPath)
        {
            try
            {
                // Setting the write time opens the file for writing, so this probe changes the
                // file's timestamp whenever it succeeds.
                File.SetLastWriteTimeUtc(fullPath, DateTime.UtcNow);
            }
            catch (Exception ex)
            {
                int errorCode = Marshal.GetHRForException(ex);
                // The low 16 bits of the HRESULT hold the Win32 error code, for example 0x80070020
                // gives 32.
                var err = errorCode & ((1 << 16) - 1);
                //cant write, file locked

                //32 File in use
                //33 Lock Violation
                return (err == 32 || err == 33);
            }
            return false;
        }


        public static bool CombineAndValidateFilePath(string basePath, string fileName, out string filePath)
        {
            string BasePath = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            filePath = Path.GetFullPath(Path.Combine(BasePath, fileName));
            // The path is accepted only when the resolved path still begins with the base, so
            // "..\x" is rejected; the comparison is culture-sensitive and case-sensitive.
            return filePath.StartsWith(BasePath);
        }

        
    }
}
