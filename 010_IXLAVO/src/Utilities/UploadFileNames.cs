using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using System;
using System.Runtime.InteropServices;

namespace Utilities;

public static class UploadFileNames
{
    public const string DosFileNameMessage = @"Only DOS-format file names (8 characters name; 3 characters extension) can be uploaded to the controller.";


    /// <summary>
    /// Existing names are compared upper-cased, but the returned name keeps the input's case:
    /// "New.txt" stays "New.txt" when free.
    /// </summary>
    public static string MakeUniqueFileName(string fileName, List<string> existingNames) {
        /*
        - remove spaces => start new => startnew
        - remove every . before the last one => start.txt.rtf => starttxt.rtf
        - first 8 characters name; 3 characters extension
        - if the name exists, append _ and a number to the name => new.txt => NEW_1.TXT
        */
        List<string> upperNames = new List<string>(existingNames.Select(name => name.ToUpperInvariant()));

        // remove spaces
        string cleanedName = fileName.Replace(new string(new char[] { (char)32 }), "");

        // remove every . before the last one => start.txt.rtf => starttxt.rtf
        int lastDot = cleanedName.LastIndexOf(new string(new char[] { (char)46 }));
        // A name without a dot has no extension and is kept whole.
        if (lastDot >= 0)
        {
            // Only the last dot survives, so Path.GetExtension below sees a single extension.
            cleanedName = cleanedName.Substring(0, lastDot).Replace(new string(new char[] { (char)46 }), "") + new string(new char[] { (char)46 }) + cleanedName.Substring(lastDot + 1);
        }

        string baseName = Path.GetFileNameWithoutExtension(cleanedName);
        string extension = Path.GetExtension(cleanedName);
        if (extension.Length > 0)
        {
            if (extension[0] == '.')
            {
                extension = extension.Substring(1);
            }
        }

        // first 8 characters name; 3 characters extension
        string shortName = baseName.Substring(0, System.Math.Min(8, baseName.Length));
        if (extension.Length > 0)
        {
            shortName = shortName + '.' + extension.Substring(0, System.Math.Min(3, extension.Length));
        }

        // If the generated file name doesn't exist in the list
        if (!upperNames.Contains(shortName.ToUpperInvariant()))
        {
            return shortName;
        }

        string candidate;
        // if the name exists, append _ and a number to the name
        for (int number = 1; number <= 65535; number++)
        {
            string suffix = number.ToString();
            // The suffix takes room from the 8 name characters: "document.txt" gives
            // "docume_1.txt", and number 123 gives "docu_123.txt".
            candidate = baseName.Substring(0, System.Math.Min(baseName.Length, 8 - suffix.Length - 1)) + new string(new char[] { (char)95 }) + suffix;

            if (extension.Length > 0)
            {
                candidate = candidate + '.' + extension.Substring(0, System.Math.Min(3, extension.Length)); // first 8 characters name; 3 characters extension
            }

            // If the generated file name doesn't exist in the list
            if (!upperNames.Contains(candidate.ToUpperInvariant()))
            {
                return candidate;
            }
        }

        // Reached only when suffixes 1 to 65535 are all taken.
        throw new System.ArgumentException(Translator.TranslateFormat(ErrorMessages.Resolve(10127), new object[] { fileName }));
    }

    public static bool IsValidDosFileName(string fileName)
    {
        // Only the last path segment is checked; the directory part is ignored.
        fileName = Path.GetFileName(fileName);

        // Empty is not a valid file name
        if (string.IsNullOrEmpty(fileName))
        {
            return false;
        }

        // Only the character set is checked here, not the 8 and 3 lengths.
        Regex pattern = new Regex(@"^[A-Za-z0-9._]+$", RegexOptions.Compiled | RegexOptions.Singleline);
        return pattern.IsMatch(fileName);
    }


    /// <summary>
    /// Returns true only when the write fails with a sharing or lock violation. Success and every
    /// other failure return false.
    /// </summary>
    public static bool TryTouchFile(string path)
    {
        try
        {
            File.SetLastWriteTimeUtc(path, DateTime.UtcNow);
        }
        catch (Exception ex)
        {
            // The low 16 bits of the HRESULT hold the Win32 error code.
            int errorCode = Marshal.GetHRForException(ex) & 0xFFFF;
            return errorCode == 32 || errorCode == 33; // sharing or lock violation: the file is in use by another process
        }

        return false;
    }

    public static bool IsPathWithin(string directory, string fileName, out string fullPath)
    {
        string root = Path.GetFullPath(directory);
        fullPath = Path.GetFullPath(Path.Combine(root, fileName));

        // The trailing separator stops "C:\data" from accepting "C:\database\x". The root itself
        // (empty or "." file name) gives false.
        string prefix = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
        return fullPath.StartsWith(prefix, StringComparison.Ordinal);
    }
}
