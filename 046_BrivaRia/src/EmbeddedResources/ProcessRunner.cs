using System;
using System.Diagnostics;

namespace EmbeddedResources
{
    internal static class ProcessRunner
    {
        public static string RunProcess(string fileName, string arguments, bool waitForOutput = false)
        {
            Process process = new Process();
            process.StartInfo.FileName = fileName;
            process.StartInfo.Arguments = arguments;
            // Redirecting output requires UseShellExecute to be false, so capturing output and
            // shell execution cannot be combined.
            process.StartInfo.UseShellExecute = !waitForOutput;
            process.StartInfo.Verb = StringTable.ReadString(5685);
            process.StartInfo.RedirectStandardOutput = waitForOutput;
            process.StartInfo.RedirectStandardError = waitForOutput;
            bool started = process.Start();
            if (waitForOutput)
            {
                var errorTask = process.StandardError.ReadToEndAsync();
                string text = process.StandardOutput.ReadToEnd();
                string text2 = errorTask.Result;
                process.WaitForExit();
                // Any text on standard error becomes an exception, even when there was also
                // standard output.
                if (string.IsNullOrEmpty(text2))
                {
                    return text;
                }
                throw new Exception(text2);
            }
            // Without waiting, the method returns null right after the process starts.
            return null;
        }
    }
}
