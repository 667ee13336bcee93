/*
 * Wraps a single dependency-injection scope for Web API. The constructor creates the scope, both
 * resolve methods draw services from it, and Dispose releases the scope together with the scoped
 * services it created.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Web.Http.Dependencies;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.DI
{
    public class SimpleDependencyScope : IDependencyScope
    {
        private readonly IServiceScope _scope;

        public SimpleDependencyScope(IServiceProvider serviceProvider)
        {
            _scope = serviceProvider.CreateScope();
        }

        public object GetService(Type serviceType)
        {
            return _scope.ServiceProvider.GetService(serviceType);
        }

        /// <summary>
        /// Returns every registered implementation of the type from this scope.
        /// </summary>
        public IEnumerable<object> GetServices(Type serviceType)
        {
            return _scope.ServiceProvider.GetServices(serviceType);
        }

        public void Dispose()
        {
            _scope.Dispose();
        }
    }
}
