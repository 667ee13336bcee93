// Stand-in for OWIN's static file serving (Microsoft.Owin.FileSystems, Microsoft.Owin.StaticFiles):
// files of a folder served under a request path, default files and directory listings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.FileSystems;
using Microsoft.Owin.StaticFiles;

namespace Microsoft.Owin.FileSystems
{
    public interface IFileInfo
    {
        string Name { get; }
        DateTime LastModified { get; }
        bool IsDirectory { get; }
        Stream CreateReadStream();
    }

    public interface IFileSystem
    {
        bool TryGetFileInfo(string subpath, out IFileInfo fileInfo);
        bool TryGetDirectoryContents(string subpath, out IEnumerable<IFileInfo> contents);
    }

    /// <summary>Files under one folder; a relative root is taken from the program's folder.</summary>
    public class PhysicalFileSystem : IFileSystem
    {
        public PhysicalFileSystem(string root)
        {
            Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, root));
        }

        public string Root { get; }

        string Resolve(string subpath)
        {
            var full = Path.GetFullPath(Path.Combine(Root, (subpath ?? "").TrimStart('/', '\\')));
            return full.StartsWith(Root, StringComparison.Ordinal) ? full : null;
        }

        public bool TryGetFileInfo(string subpath, out IFileInfo fileInfo)
        {
            var path = Resolve(subpath);
            fileInfo = path != null && File.Exists(path) ? new PhysicalFileInfo(new FileInfo(path)) : null;
            return fileInfo != null;
        }

        public bool TryGetDirectoryContents(string subpath, out IEnumerable<IFileInfo> contents)
        {
            var path = Resolve(subpath);
            contents = null;
            if (path == null || !Directory.Exists(path))
                return false;
            contents = new DirectoryInfo(path).EnumerateFileSystemInfos()
                .Select(i => i is FileInfo f ? (IFileInfo)new PhysicalFileInfo(f) : new PhysicalDirectoryInfo((DirectoryInfo)i)).ToList();
            return true;
        }

        class PhysicalFileInfo : IFileInfo
        {
            readonly FileInfo _info;
            public PhysicalFileInfo(FileInfo info) { _info = info; }
            public string Name => _info.Name;
            public DateTime LastModified => _info.LastWriteTime;
            public bool IsDirectory => false;
            public Stream CreateReadStream() => _info.OpenRead();
        }

        class PhysicalDirectoryInfo : IFileInfo
        {
            readonly DirectoryInfo _info;
            public PhysicalDirectoryInfo(DirectoryInfo info) { _info = info; }
            public string Name => _info.Name;
            public DateTime LastModified => _info.LastWriteTime;
            public bool IsDirectory => true;
            public Stream CreateReadStream() => null;
        }
    }
}

namespace Microsoft.Owin.StaticFiles
{
    public class StaticFileOptions
    {
        public IFileSystem FileSystem { get; set; }
        public bool ServeUnknownFileTypes { get; set; }
    }

    public class DefaultFilesOptions
    {
        public IList<string> DefaultFileNames { get; set; } = new List<string> { "default.htm", "default.html", "index.htm", "index.html" };
    }

    public class FileServerOptions
    {
        IFileSystem _fileSystem;

        public PathString RequestPath { get; set; } = PathString.Empty;
        public bool EnableDefaultFiles { get; set; }
        public bool EnableDirectoryBrowsing { get; set; }
        public StaticFileOptions StaticFileOptions { get; } = new StaticFileOptions();
        public DefaultFilesOptions DefaultFilesOptions { get; } = new DefaultFilesOptions();

        public IFileSystem FileSystem
        {
            get => _fileSystem;
            set { _fileSystem = value; StaticFileOptions.FileSystem = value; }
        }
    }

    class FileServerMiddleware : OwinMiddleware
    {
        static readonly Dictionary<string, string> ContentTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            [".htm"] = "text/html", [".html"] = "text/html", [".js"] = "application/javascript", [".css"] = "text/css",
            [".json"] = "application/json", [".txt"] = "text/plain", [".xml"] = "text/xml", [".png"] = "image/png",
            [".jpg"] = "image/jpeg", [".jpeg"] = "image/jpeg", [".gif"] = "image/gif", [".bmp"] = "image/bmp",
            [".svg"] = "image/svg+xml", [".ico"] = "image/x-icon", [".woff"] = "font/woff", [".woff2"] = "font/woff2",
            [".ttf"] = "font/ttf", [".map"] = "application/json",
        };

        readonly FileServerOptions _options;

        public FileServerMiddleware(OwinMiddleware next, FileServerOptions options) : base(next)
        {
            _options = options;
        }

        public override async Task Invoke(IOwinContext context)
        {
            var request = context.Request;
            var fileSystem = _options.StaticFileOptions.FileSystem ?? _options.FileSystem;
            if ((request.Method != "GET" && request.Method != "HEAD") || fileSystem == null
                || !request.Path.StartsWithSegments(_options.RequestPath, out var remaining))
            {
                await Next.Invoke(context);
                return;
            }

            var subpath = remaining.Value ?? "";
            if (fileSystem.TryGetDirectoryContents(subpath, out var contents))
            {
                if (_options.EnableDefaultFiles)
                {
                    var dir = subpath.EndsWith("/") ? subpath : subpath + "/";
                    foreach (var name in _options.DefaultFilesOptions.DefaultFileNames)
                    {
                        if (fileSystem.TryGetFileInfo(dir + name, out var defaultFile))
                        {
                            await Send(context, defaultFile);
                            return;
                        }
                    }
                }
                if (_options.EnableDirectoryBrowsing)
                {
                    var html = new StringBuilder("<html><body><ul>");
                    foreach (var item in contents.OrderBy(i => i.Name))
                        html.AppendFormat("<li><a href=\"{0}{1}\">{2}</a></li>", WebUtility.HtmlEncode(Uri.EscapeUriString(item.Name)), item.IsDirectory ? "/" : "", WebUtility.HtmlEncode(item.Name));
                    html.Append("</ul></body></html>");
                    context.Response.ContentType = "text/html; charset=utf-8";
                    await context.Response.WriteAsync(html.ToString());
                    return;
                }
            }
            else if (fileSystem.TryGetFileInfo(subpath, out var file))
            {
                if (ContentTypes.ContainsKey(Path.GetExtension(file.Name)) || _options.StaticFileOptions.ServeUnknownFileTypes)
                {
                    await Send(context, file);
                    return;
                }
            }

            await Next.Invoke(context);
        }

        static async Task Send(IOwinContext context, IFileInfo file)
        {
            context.Response.ContentType = ContentTypes.TryGetValue(Path.GetExtension(file.Name), out var type) ? type : "application/octet-stream";
            context.Response.Headers.Set("Last-Modified", file.LastModified.ToUniversalTime().ToString("R"));
            if (context.Request.Method == "HEAD")
                return;
            using (var stream = file.CreateReadStream())
                await stream.CopyToAsync(context.Response.Body);
        }
    }
}

namespace Owin
{
    public static class FileServerExtensions
    {
        public static IAppBuilder UseFileServer(this IAppBuilder app, FileServerOptions options)
        {
            return app.Use(typeof(FileServerMiddleware), options);
        }
    }
}
