// Stand-in for OWIN (Owin, Microsoft.Owin): the application builder that Startup classes fill.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Owin;

namespace Owin
{
    public interface IAppBuilder
    {
        IAppBuilder Use(object middleware, params object[] args);
    }

    /// <summary>Builds the pipeline as a chain of OwinMiddleware; the last one answers 404.</summary>
    public class AppBuilder : IAppBuilder
    {
        readonly List<Func<OwinMiddleware, OwinMiddleware>> _components = new List<Func<OwinMiddleware, OwinMiddleware>>();

        public IAppBuilder Use(object middleware, params object[] args)
        {
            if (middleware is Type type)
            {
                _components.Add(next =>
                {
                    var ctorArgs = new object[args.Length + 1];
                    ctorArgs[0] = next;
                    args.CopyTo(ctorArgs, 1);
                    return (OwinMiddleware)Activator.CreateInstance(type, ctorArgs);
                });
            }
            else if (middleware is Func<OwinMiddleware, OwinMiddleware> factory)
                _components.Add(factory);
            else if (middleware is Func<IOwinContext, Func<Task>, Task> handler)
                _components.Add(next => new LambdaMiddleware(next, handler));
            else
                throw new NotSupportedException(middleware?.GetType().FullName);
            return this;
        }

        public OwinMiddleware Build()
        {
            OwinMiddleware app = new NotFound();
            for (int i = _components.Count - 1; i >= 0; i--)
                app = _components[i](app);
            return app;
        }

        class NotFound : OwinMiddleware
        {
            public NotFound() : base(null) { }

            public override Task Invoke(IOwinContext context)
            {
                context.Response.StatusCode = 404;
                return Task.CompletedTask;
            }
        }
    }

    public static class AppBuilderUseExtensions
    {
        public static IAppBuilder Use(this IAppBuilder app, Func<IOwinContext, Func<Task>, Task> handler)
        {
            return app.Use((object)handler);
        }

        public static IAppBuilder Use<T>(this IAppBuilder app, params object[] args) where T : OwinMiddleware
        {
            return app.Use(typeof(T), args);
        }
    }

    class LambdaMiddleware : OwinMiddleware
    {
        readonly Func<IOwinContext, Func<Task>, Task> _handler;

        public LambdaMiddleware(OwinMiddleware next, Func<IOwinContext, Func<Task>, Task> handler) : base(next)
        {
            _handler = handler;
        }

        public override Task Invoke(IOwinContext context) => _handler(context, () => Next.Invoke(context));
    }
}
