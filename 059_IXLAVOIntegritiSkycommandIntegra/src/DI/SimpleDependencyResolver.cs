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
            // Each call creates a new scope owned by the returned child resolver.
            var scope = ServiceProvider.CreateScope();
            // The child resolver holds its own _scope, so disposing it releases that scope.
            return new SimpleDependencyResolver(scope.ServiceProvider) { _scope = scope };
        }

        public void Dispose()
        {
            _scope?.Dispose();
        }
    }
}
