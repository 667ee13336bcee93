/*
 * Hosts the Web API in a self-hosted OWIN HttpListener server. SettingsConfiguration must supply
 * the service provider before Start. Start then builds the listening URL from its settings and
 * passes the provider to the Startup configuration. Stop disposes the running app and allows Start
 * to run again.
 */
using System;
using System.Net.Http;
using Microsoft.Owin.Host.HttpListener;
using Microsoft.Owin.Hosting;


namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server
{
    public class WebHost : IDisposable
    {
        IDisposable _webAppInstance;
        /// <summary>
        /// Null until SettingsConfiguration is called, and Start dereferences it without a check.
        /// </summary>
        internal IRootServiceProvider serviceProvider;

        string _baseUrl = "";
        public string BaseUrl
        {
            get { return _baseUrl; }
            private set { _baseUrl = value; }
        }



        public WebHost()
        {
        }


        public void SettingsConfiguration(IRootServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public void Start()
        {
            // A second Start while already running does nothing.
            if (_webAppInstance != null) return;

            // Loads the HttpListener server assembly so that WebApp.Start can find a server
            // implementation.
            AppDomain.CurrentDomain.Load(typeof(OwinHttpListener).Assembly.GetName());

            serviceProvider.EnsureCustomFieldsAreLoaded();

            string webApiUrl = CreateUrl();
            BaseUrl = webApiUrl;
            StartOptions startOptions = new StartOptions();
            startOptions.Urls.Add(webApiUrl);
            var startup = new App_Start.Startup(serviceProvider);
            _webAppInstance = WebApp.Start(startOptions, (x) => startup.Configuration(x));
        }
        string CreateUrl()
        {
            string hostUrl = serviceProvider.ServiceSettings.HostURL;
            int portNumber = serviceProvider.ServiceSettings.PortNumber;
            string path = serviceProvider.ServiceSettings.ApplicationPath;
            string protocol = serviceProvider.ServiceSettings.UseHttps ? "https://" : "http://";

            return string.Format("{0}{1}:{2}/{3}", protocol, hostUrl, portNumber, path.TrimStart('/'));

        }
        public void Stop()
        {
            _webAppInstance?.Dispose();
            // Clearing the field is what lets a later Start create a new instance.
            _webAppInstance = null;
        }
        public void Dispose()
        {
            _webAppInstance?.Dispose();
        }
    }
}
