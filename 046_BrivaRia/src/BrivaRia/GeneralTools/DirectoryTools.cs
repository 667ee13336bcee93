using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace BrivaRia.GeneralTools
{
	/// <summary>
	/// These helpers work on plain path strings and only normalize paths where a method does so
	/// itself.
	/// </summary>
	public static class DirectoryTools
	{
		/// <summary>
		/// Copy the files and directories of a directory to another. The target directory will be created if it is not existing
		/// </summary>
		/// <param name="strSource">Source directory path</param>
		/// <param name="strDestination">Target directory path</param>
		public static void CopyDirectory(string strSource, string strDestination)
		{
			CopyDirectory(new DirectoryInfo(strSource), new DirectoryInfo(strDestination));
		}


		/// <summary>
		/// Copy the files and directories of a directory to another. The target directory will be created if it is not existing
		/// </summary>
		/// <param name="source">Source directory path</param>
		/// <param name="destination">Target directory path</param>
		public static void CopyDirectory(DirectoryInfo source, DirectoryInfo destination)
		{
			// The target is created before copying, so an empty source still produces an empty
			// target folder.
			if (destination.Exists == false)
			{
				destination.Create();
			}

			// Copy all files.
			FileInfo[] files = source.GetFiles();
			foreach (FileInfo file in files)
			{
                // CopyTo here does not overwrite, so a file of the same name already in the target
                // throws IOException and stops the copy there.
                FileInfo copiedFile = file.CopyTo(Path.Combine(destination.FullName, file.Name));
			}

			// Process subdirectories.
			DirectoryInfo[] dirs = source.GetDirectories();
			// Each recursion level creates its own target folder before copying into it.
			foreach (DirectoryInfo dir in dirs)
			{
				// Get destination directory.
				string destinationDir = Path.Combine(destination.FullName, dir.Name);

				// Call CopyDirectory() recursively.
				CopyDirectory(dir, new DirectoryInfo(destinationDir));
			}
		}


		/// <summary>
		/// Delete a directory with retries (as sometimes it fails anyway on an NTFS network share)
		/// </summary>
		/// <param name="strDirectory">Directory path</param>
		/// <param name="bRecursive">Indicates if directory tree shall be deleted recursively or not</param>
		/// <param name="iNumOfRetries">Number of retries</param>
		/// <param name="iWaitMillisecs">Wait time between retries, in milliseconds</param>
		public static void DeleteDirectory_RetryIfFails(string strDirectory, bool bRecursive = true, int iNumOfRetries = 3, int iWaitMillisecs = 500)
		{
			// With the defaults, the delete is tried up to 4 times with 500 ms between tries, so
			// at most about 1.5 s of waiting.
			int iTriedTimes = 0;
			bool bRetryFlag = true;
			while (bRetryFlag)
			{
				// This is cleared on each pass, so only a caught IOException loops again; any
				// other exception propagates at once.
				bRetryFlag = false;
				try
				{
					// A missing folder counts as success, so a folder removed elsewhere between
					// tries ends the loop quietly.
					if (Directory.Exists(strDirectory))
					{
						Directory.Delete(strDirectory, bRecursive);
					}
				}
				catch (IOException ex)
				{
					// With iNumOfRetries at 0, the first failure is rethrown.
					if (iTriedTimes >= iNumOfRetries)
					{
						throw ex;
					}

					System.Threading.Thread.Sleep(iWaitMillisecs);
					iTriedTimes++;
					bRetryFlag = true;
				}
			}
		}


		/// <summary>
		/// Check if a directory is writable.
		/// </summary>
		/// <param name="strFolder">The folder's path</param>
		/// <returns>Null if the directory is writable, an error message otherwise</returns>
		public static string IsWritable(string strFolder)
		{
			try
			{
				// The file name is combined with strFolder, so the test file lands inside the
				// folder whether or not strFolder ends with a separator.
				string strTestFilePath = Path.Combine(strFolder, Guid.NewGuid().ToString() + ".txt");
				StreamWriter writer = new StreamWriter(strTestFilePath);
				writer.Write("test file - feel free to delete.");
				writer.Close();
				File.Delete(strTestFilePath);
				return null;
			}
			catch (Exception ex)
			{
				// Failures are reported through the return value; callers treat null as success.
				return "Folder \"" + strFolder + "\" is not writable. Error message: " + ex.Message + " Please fix the folder permissions.";
            }
		}


		/// <summary>
		/// Get the name of the current (last) folder of a given directory path
		/// </summary>
		/// <param name="strDirectoryPath">Directory path</param>
		/// <returns>The folder name</returns>
		public static string GetFolderName(string strDirectoryPath)
		{
			// Backslash is the separator from here on. An empty string throws at the index check
			// below.
			strDirectoryPath = strDirectoryPath.Replace('/', '\\');

			// Remove last backslash if there is any
			if (strDirectoryPath[strDirectoryPath.Length - 1] == '\\')
			{
				strDirectoryPath = strDirectoryPath.Substring(0, strDirectoryPath.Length - 1);
			}

			// For example, "C:/a/b/" becomes "C:\a\b" and gives "b"; a name with no backslash is
			// returned unchanged.
			int iBackslashIndex = strDirectoryPath.LastIndexOf('\\');
			if (iBackslashIndex < 0)
			{
				return strDirectoryPath;
			}

			return strDirectoryPath.Substring(iBackslashIndex + 1);
		}


		/// <summary>
		/// Check if a folder exists and is writable
		/// </summary>
		/// <param name="strDirectory">Folder path</param>
		/// <returns>True if folder is writable, false otherwise</returns>
		public static bool IsDirectoryWritable(string strDirectory)
		{
			try
			{
				// Any failure, including a missing folder, gives false. The GUID name keeps the
				// test file from matching an existing file.
				string strTestFileName = FileNameTools.StandardizeFolderPath(strDirectory) + Guid.NewGuid().ToString() + ".txt";
				File.WriteAllText(strTestFileName, "test file - feel free to delete.");
				File.Delete(strTestFileName);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}


		/// <summary>
		/// Get accessible folder for application containing sub-folder. The function checks if the application folder is writable, if not
		/// checks instead if the user's appdata folder is writable. If not then throws an exception.
		/// </summary>
		public static string GetWritableApplicationSubFolder(string strSubFolderName)
		{
			// The first choice is the folder of the entry assembly.
			string strApplicationFolderPath = FileNameTools.StandardizeFolderPath(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));
			if (!IsDirectoryWritable(strApplicationFolderPath))
			{
				// The fallback is roaming AppData plus the entry assembly name plus a backslash.
				// It is created here if missing; a failure to create it is reported by the check.
				strApplicationFolderPath = FileNameTools.StandardizeFolderPath(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)) + Assembly.GetEntryAssembly().GetName().Name + "\\";
				try
				{
					Directory.CreateDirectory(strApplicationFolderPath);
				}
				catch (Exception)
				{
				}

				if (!IsDirectoryWritable(strApplicationFolderPath))
				{
					throw new Exception("Neither the application's folder nor the AppData\\Roaming are writable. We cannot store the assets. Please give the proper access to the folder \"" + strApplicationFolderPath + "\".");
				}
			}

			// Create the sub-folder
			string strThumbnailsFolder = strApplicationFolderPath + strSubFolderName;
			if (!Directory.Exists(strThumbnailsFolder))
			{
				DirectoryInfo diThumbnails = Directory.CreateDirectory(strThumbnailsFolder);
			}

			return FileNameTools.StandardizeFolderPath(strThumbnailsFolder);
		}


		/// <summary>
		/// Recursively empty a local folder and delete all files except the ones defined in the shall not delete list. Returns true if some files or folders remained
		/// </summary>
		/// <param name="iRetryForSeconds">If cannot delete a file (e.g. locked), how long retry time in seconds</param>
		public static bool EmptyLocalFolder(string strLocalFolderPath, int iRetryForSeconds, List<string> lstShallNotDeleteFilePaths = null, List<string> lstShallNotDeleteFolderPaths = null)
		{
			// The retry window is measured from the first attempt and covers every pass of this
			// call.
			DateTime timeStarted = DateTime.Now;
			while (true)
			{
				try
				{
					bool bFilesRemained = false;

					foreach (string strFilePath in Directory.GetFiles(strLocalFolderPath))
					{
						bool bFound = false;
						if (lstShallNotDeleteFilePaths != null)
						{
							foreach (String strShallNotDelete in lstShallNotDeleteFilePaths)
							{
								// The match ignores case, slash direction and leading or trailing
								// slashes, so "C:\X\a.txt" equals "c:/x/a.txt/". List entries must
								// be full paths, as GetFiles returns them.
								if (strFilePath.ToLower().Replace("\\", "/").Trim(new char[] { '/' }) == strShallNotDelete.ToLower().Replace("\\", "/").Trim(new char[] { '/' }))
								{
									bFound = true;
									break;
								}
							}
						}

						if (bFound)
						{
							// This file must not be deleted!
							bFilesRemained = true;
						}
						else
						{
							// Delete this file
							File.Delete(strFilePath);
						}
					}

					foreach (string strFolderPath in Directory.GetDirectories(strLocalFolderPath))
					{
						bool bFound = false;

						// La cartella non deve mai essere cancellata, nemmeno se essa è vuota
						if (lstShallNotDeleteFolderPaths != null)
						{
							foreach (String strShallNotDeleteFolder in lstShallNotDeleteFolderPaths)
							{
								if (strFolderPath.ToLower().Replace("\\", "/").Trim(new char[] { '/' }) == strShallNotDeleteFolder.ToLower().Replace("\\", "/").Trim(new char[] { '/' }))
								{
									bFound = true;
									break;
								}
							}
						}

						// Every subfolder is emptied first, protected ones too. Nested calls
						// always use a 300 second retry window, whatever iRetryForSeconds is.
						bool bHasSubFilesOrFoldersWhichShallNotBeDeleted = EmptyLocalFolder(strFolderPath, 5 * 60, lstShallNotDeleteFilePaths, lstShallNotDeleteFolderPaths);

						// Delete 
						if (!bFound && !bHasSubFilesOrFoldersWhichShallNotBeDeleted)
						{
							// The non-recursive delete relies on the recursive call above having
							// emptied the folder.
							Directory.Delete(strFolderPath);
						}
						else
						{
							bFilesRemained = true;
						}
					}
					return bFilesRemained;
				}
				catch
				{
					// A negative iRetryForSeconds turns retrying off. Each retry waits 5 s and
					// then repeats the whole pass.
					if (iRetryForSeconds >= 0)
					{
						if ((DateTime.Now - timeStarted).TotalSeconds < iRetryForSeconds)
						{
							System.Threading.Thread.Sleep(5000);
						}
						else
						{
							throw;
						}
					}
					else
					{
						throw;
					}
				}
			}
		}
	}
}
