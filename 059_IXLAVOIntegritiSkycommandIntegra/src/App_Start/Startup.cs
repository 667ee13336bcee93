/*
 * Sets up the OWIN host for the Web API. It builds a dependency container on top of the root
 * service provider and limits formatting to JSON. It adds API versioning, custom controller and
 * action selection and attribute routes, then adds middleware in order. Configuration calls
 * ConfigureServices first, because both the Web API dependency resolver and the JWT settings come
 * from the provider it returns. Options for JWT and long polling start from their defaults and are
 * then overridden by the root provider. Custom field options come only from the root provider.
 */
using System;
using System.Linq;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using System.Web.Http.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin;
using Microsoft.Owin.Security.Jwt;
using Microsoft.Owin.Security.OAuth;
using Microsoft.Web.Http;
using Microsoft.Web.Http.Routing;
using Microsoft.Web.Http.Versioning;
using Owin;
using Newtonsoft.Json;
using IXLAVO.ORM;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Controllers;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.DI;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Middlewares;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.App_Start
{
    public class Startup
    {
        /// <summary>
        /// Treated as the version of any request that names none, and formatted into the plain-text
        /// response from WriteApiVersionResponse.
        /// </summary>
        public static readonly ApiVersion S_CurrentApiVersion = new ApiVersion(1, 1);

        public static readonly Version S_CurrentProtocolVersion = new Version(1, 1, 9);
        /// <summary>
        /// Json.NET's global defaults and the Web API JSON formatter share one settings object.
        /// Clearing the formatters first drops XML and every other media type, so content
        /// negotiation can only produce JSON.
        /// </summary>
        private static void ConfigureDefaultJsonSerializer(HttpConfiguration config)
        {
            JsonConvert.DefaultSettings = () => Defaults.DefaultJsonSerializerSettings;
            config.Formatters.Clear();
            config.Formatters.Add(new JsonMediaTypeFormatter());
            config.Formatters.JsonFormatter.SerializerSettings = Defaults.DefaultJsonSerializerSettings;
        }

        /// <summary>
        /// Despite the name, this only sets the error policy, so error responses never carry
        /// exception details.
        /// </summary>
        private void ConfigureDefaultApiVersioning(HttpConfiguration config)
        {
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Never;
        }

        private static void ApplyDefaultApiVersion(ApiVersioningOptions options)
        {
            options.DefaultApiVersion = S_CurrentApiVersion;
            // Without this, requests that give no version would not be mapped to
            // S_CurrentApiVersion.
            options.AssumeDefaultVersionWhenUnspecified = true;
        }

        /// <summary>
        /// Answers only requests whose path is empty or /favicon.ico, writing the formatted version
        /// text as plain text; every other path goes straight to next. It is registered before
        /// bearer authentication, so these answers need no token, but IncomingClientAgentLock still
        /// runs before it.
        /// </summary>
        private static Task WriteApiVersionResponse(IOwinContext context, Func<Task> next)
        {
            if (context.Request.Path != PathString.FromUriComponent("/favicon.ico") && context.Request.Path != PathString.Empty)
            {
                return next();
            }

            var body = string.Format(StringTable.GetString(2424), S_CurrentApiVersion);
            context.Response.ContentType = "text/plain";
            context.Response.Headers.Set("Content-Length", body.Length.ToString());

            return context.Response.WriteAsync(body);
        }

        /// <summary>
        /// Adds no check of its own, so any identity that survives token validation is kept
        /// unchanged.
        /// </summary>
        private static Task ValidateIdentityAsync(OAuthValidateIdentityContext context)
        {
            return Task.CompletedTask;
        }

        private readonly IRootServiceProvider rootServiceProvider;

        public Startup(IRootServiceProvider rootServiceProvider)
        {
            this.rootServiceProvider = rootServiceProvider;
        }

        /// <summary>
        /// Builds the pipeline that WebHost.Start serves: traffic log, client lock, the root text,
        /// bearer tokens, then Web API with this assembly's controllers.
        /// </summary>
        public void Configuration(IAppBuilder app)
        {
            var config = new HttpConfiguration();
            // Built before anything else because the resolver below and the JWT settings read
            // later both depend on it. Any registration must therefore happen inside
            // ConfigureServices.
            var serviceProvider = ConfigureServices(new ServiceCollection());
            config.DependencyResolver = new SimpleDependencyResolver(serviceProvider);

            ConfigureDefaultJsonSerializer(config);
            ConfigureDefaultApiVersioning(config);
            config.AddApiVersioning(ApplyDefaultApiVersion);
            config.Services.Replace(typeof(IHttpControllerSelector), new CustomControllerSelector(config));
            config.Services.Replace(typeof(IHttpActionSelector), new CustomActionSelector());
            // Route templates that use the apiVersion inline constraint name are checked by
            // ApiVersionRouteConstraint.
            config.MapHttpAttributeRoutes(new DefaultInlineConstraintResolver { ConstraintMap = { ["apiVersion"] = typeof(ApiVersionRouteConstraint) } });
            // Finishes route and service setup now instead of on the first request, so
            // configuration errors surface at startup.
            config.EnsureInitialized();

            var settings = rootServiceProvider.ServiceSettings;
            // Holds SimpleJwtServiceConfig.ConfigureDefault values with the root provider's
            // overrides applied after them.
            var jwtConfig = serviceProvider.GetRequiredService<IOptions<SimpleJwtServiceConfig>>().Value;

            app.Use<TrafficLogger>();
            // If GetServiceData returns null, the lock receives a null secret.
            app.Use<IncomingClientAgentLock>(settings.AllowRequestsFromNonLoopbackAddress, settings.EnableXClientAgentKeyCheck, rootServiceProvider.GetServiceData()?.ClientAgentSecret);
            app.Use(WriteApiVersionResponse);
            app.UseOAuthBearerAuthentication(new OAuthBearerAuthenticationOptions
            {
                AccessTokenFormat = new JwtFormat(new TokenValidationParameters
                {
                    ValidIssuer = jwtConfig.TokenIssuer,
                    ValidAudience = jwtConfig.TokenAudience,
                    IssuerSigningKey = new SymmetricSecurityKey(jwtConfig.SigningKey),
                })
                {
                    // Takes the blacklist singleton from the same container, so rules added
                    // through IJwtBlacklistService elsewhere are the ones this handler sees.
                    TokenHandler = new CustomJwtTokenHandler(serviceProvider.GetRequiredService<IJwtBlacklistService>()),
                },
                Provider = new OAuthBearerAuthenticationProvider { OnValidateIdentity = ValidateIdentityAsync },
            });
            app.UseWebApi(config);
        }

        private IServiceProvider ConfigureServices(IServiceCollection services)
        {
            // Registered so the factory lambdas below can fetch the root provider back out of the
            // container.
            services.AddSingleton(rootServiceProvider);

            // Configure actions run in registration order, so root provider values replace the
            // defaults wherever both set a field.
            services.AddOptions<SimpleJwtServiceConfig>()
                    .Configure(config => SimpleJwtServiceConfig.ConfigureDefault(config))
                    .Configure(config => rootServiceProvider.ConfigureOptions(config));

            services.AddOptions<LongPollConfig>()
                    .Configure(LongPollConfig.ConfigureDefault)
                    .Configure(config => rootServiceProvider.ConfigureOptions(config));

            services.AddOptions<CustomFieldConfig>()
                .Configure(config => rootServiceProvider.ConfigureOptions(config));
            
            // Each factory runs on first resolution, and its result is then reused for the
            // lifetime of the container.
            services.AddSingleton<ISessionProvider>(c => c.GetService<IRootServiceProvider>().GetDBManager());
            services.AddSingleton<IReviewManager>(c => c.GetService<IRootServiceProvider>().GetReviewManager());
            services.AddSingleton<IUserPermissionOracle>(c => c.GetService<IRootServiceProvider>().GetPermissionOracle());
            services.AddSingleton<IServiceStatusReflector>(c => c.GetService<IRootServiceProvider>().GetServiceStatusReflector());
            services.AddSingleton<IJwtBlacklistService, JwtBlacklistService>();
            services.AddSingleton<IJwtAuthService, SimpleJwtAuthService>();
            services.AddSingleton<IDelayedDataFetcherFactory, DelayedDataFetcherFactory>();
            // Transient, so each resolution builds a fresh instance.
            services.AddTransient<IActionInvokingService, ActionInvokingService>();

            // register all controllers as services
            services.AddControllersAsServices(typeof(Startup).Assembly
                                              .GetExportedTypes()
                                              .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition)
                                              .Where(t => typeof(IHttpController).IsAssignableFrom(t) || t.Name.EndsWith("Controller", StringComparison.OrdinalIgnoreCase)));


            return services.BuildServiceProvider();
        }
    }
}
