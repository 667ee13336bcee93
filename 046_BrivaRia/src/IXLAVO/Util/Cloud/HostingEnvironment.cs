/*
 * Resolves app-relative paths against the working directory, which is captured once at
 * construction.
 */
namespace IXLAVO.Util.Cloud
{
    using System;
    using System.IO;

    public class HostingEnvironment : IHostingEnvironment
    {
        private readonly string applicationPhysicalPath;
        public HostingEnvironment()
        {
            this.applicationPhysicalPath = Directory.GetCurrentDirectory();
        }

        public string MapPath(string path)
        {
            if (path.StartsWith(@"~")) { path = path.Substring(1); }
            // Example: "~/Content/a.txt" drops "~", then leading slashes, then '/' becomes the
            // platform separator before combining.
            return Path.Combine(this.applicationPhysicalPath, path.TrimStart(new char[] { '/' }).Replace('/', Path.DirectorySeparatorChar));
        }
    }
}
