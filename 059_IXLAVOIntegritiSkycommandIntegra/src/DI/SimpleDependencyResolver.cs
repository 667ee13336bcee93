using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Web.Http.Dependencies;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.DI
{
    public class SimpleDependencyResolver : IDependencyResolver
    {
        protected IServiceProvider ServiceProvider { get; set; }
        private IServiceScope _scope;

        public SimpleDependencyResolver(IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider;
        }

        public object GetService(Type serviceType)
        {
            return ServiceProvider.GetService(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return ServiceProvider.GetServices(serviceType);
        }

        public IDependencyScope BeginScope()
        {
            // Each call replaces _scope. Dispose only releases the scope created most recently.
            _scope = ServiceProvider.CreateScope();
            // The child resolver has no _scope of its own, so disposing it does nothing. The scope
            // is released only through this parent.
            return new SimpleDependencyResolver(_scope.ServiceProvider);
        }

        public void Dispose()
        {
            _scope?.Dispose();
        }
    }
}
