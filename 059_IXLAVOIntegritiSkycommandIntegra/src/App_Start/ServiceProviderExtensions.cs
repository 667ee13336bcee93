/*
 * Registers each given type as a transient service, so every resolution builds a new instance, and
 * returns the same collection for chaining.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.App_Start
{
    public static class ServiceProviderExtensions
    {
        public static IServiceCollection AddControllersAsServices(this IServiceCollection services, IEnumerable<Type> controllerTypes)
        {
            foreach (var type in controllerTypes)
            {
                services.AddTransient(type);
            }

            return services;
        }
    }
}
