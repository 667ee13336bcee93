using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.FileSystems;

namespace ActionCommands
{
    public class IndexFallbackMiddleware : OwinMiddleware
    {
        readonly IFileSystem _fileSystem;
        public IndexFallbackMiddleware(OwinMiddleware next, IFileSystem fileSystem)
                : base(next)
        {
            _fileSystem = fileSystem;
        }

        public override async Task Invoke(IOwinContext context)
        {
            //If the file requested doesn't exist serve the index.html so the front end knows to serve a 404 ( or index at slash )
            IFileInfo file;
            // Any path missing from the file system is rewritten to /index.html before the next
            // middleware runs, letting the single-page app handle its own routes and not-found
            // pages.
            if (!_fileSystem.TryGetFileInfo(context.Request.Path.Value, out file))
            {
                context.Request.Path = new Microsoft.Owin.PathString("/index.html");
            }

            await Next.Invoke(context);
        }
    }
}
