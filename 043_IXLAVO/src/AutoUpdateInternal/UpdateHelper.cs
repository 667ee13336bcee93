/*
 * Server-side helpers used by every auto-update context version: deciding whether a client needs
 * an update, listing the deployment files as update steps, and serving byte ranges of those files.
 * File reads are confined to the assembly directory, and the deployment list is itself a file in
 * that directory, named by the string table.
 */
using System;
using System.Collections.Generic;
using IXLAVO.AutoUpdate;
using IXLAVO.Util;
using System.IO;
using System.Diagnostics;

namespace AutoUpdateInternal
{
  static class UpdateHelper
  {
    internal static UpdateRequestResponseV3 BuildUpdateResponse(ProductInfoV3 clientInfo, IsUpdateRequiredCallback updateRequiredCallback)
    {
      // A supplied callback decides everything, and the built-in version comparison below is
      // skipped.
      if (updateRequiredCallback != null)
      {
        return updateRequiredCallback(clientInfo);
      }
      Version clientVersion = new Version(clientInfo.ProductVersion);
      Version serverVersion = new Version(IXLAVO.Util.Misc.GetApplicationVersionString());
      Version clientDotNetVersion = new Version(clientInfo.DotNetVersion);
      Version serverDotNetVersion = new Version(IXLAVO.Util.Misc.GetDotNetRuntimeVersion());
      UpdateRequestResponseV3 result = new UpdateRequestResponseV3() 
      {
        ProductName = IRDefaults.PRODUCT_NAME,
        CustomerFacingProductName = IRDefaults.CUSTOMER_FACING_NAME,
        ProductVersion = IXLAVO.Util.Misc.GetApplicationVersionString(),
        DotNetVersion = IXLAVO.Util.Misc.GetDotNetRuntimeVersion()
      };
      if (serverDotNetVersion.Major != clientDotNetVersion.Major || serverDotNetVersion.Minor != clientDotNetVersion.Minor || serverDotNetVersion.Build != clientDotNetVersion.Build)
      {
        result.RequiresDotNetUpdate = true;
      }
      if (serverVersion.Major != clientVersion.Major || serverVersion.Minor != clientVersion.Minor || serverVersion.Build != clientVersion.Build)
      {
        result.RequiresUpdate = true;
      }
      else
      {
        result.RequiresUpdate = false;
      }
      // CanUpdate is set true on every path of the built-in check.
      result.CanUpdate = true;
      return result;
    }

    internal static byte[] ReadFileChunk(string fileName, int offset, int length)
    {
        using (FileStream sourceStream = File.OpenRead(ResolveDeploymentPath(fileName)))
        {
            sourceStream.Seek(offset, SeekOrigin.Begin);
            // The array is always length bytes long; bytes the read doesn't fill, such as those
            // past the end of the file, stay zero.
            byte[] responseFileData = new byte[length];
            int read = sourceStream.Read(responseFileData, 0, length);
            return responseFileData;
        }
    }

    private static string ResolveDeploymentPath(string fileName)
    {
        string baseDir = Path.GetFullPath(Path.Combine(IXLAVO.Util.Misc.GetAssemblyDirectory(), "."));
        // A trailing separator is added so that the prefix test below can't match a sibling
        // directory such as "app2" against "app".
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseDir.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            baseDir += Path.DirectorySeparatorChar;
        }
        string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
        // Example: base "C:\app\" with "..\x.dll" resolves to "C:\x.dll", which fails the prefix
        // test and throws.
        if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
        {
            throw new UnauthorizedAccessException("The requested file is outside the deployment directory.");
        }
        return fullPath;
    }

    internal static List<UpdateStep> ReadUpdateSteps()
    {
      String assemblyPath = IXLAVO.Util.Misc.GetAssemblyDirectory();
      String[] deployFiles = File.ReadAllLines(Path.Combine(assemblyPath, StringTable.ReadString(1)));
      List<UpdateStep> result = new List<UpdateStep>(deployFiles.Length);
      foreach (var deployFile in deployFiles)
      {
        try
        {
          // Each line has the form "mode\path". A line with no backslash makes Substring throw,
          // and the catch below drops that line.
          String mode = deployFile.Substring(0, deployFile.IndexOf('\\', 0));
          String fName = deployFile.Substring(deployFile.IndexOf('\\', 0) + 1);
          String filePath = System.IO.Path.Combine(assemblyPath, fName);
          FileInfo fi = new FileInfo(filePath);
          // Only entries whose mode equals string 34 and whose file exists get a size and a
          // version; all others are listed with Exists false.
          if (mode != StringTable.ReadString(34) || !fi.Exists)
          {
            result.Add(new UpdateStep(mode) { FileName = fName, Exists = false });
          }
          else
          {
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(filePath);
            String hash = "";
            result.Add(new UpdateStep(mode) { FileName = fName, Size = (int)fi.Length, Version = fvi.FileVersion, SHA1Hash = hash });
          }
        }
        catch
        {
        }
      }
      return result;
    }
  }
}
