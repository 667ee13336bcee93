/*
 * Owns the lifetime of one self-hosted OWIN web server. Start builds the listening URL from the
 * settings, starts the host with OwinStartup.Configure as its pipeline and keeps the returned
 * handle, and Stop disposes that handle. The handle doubles as the running flag, so a repeated
 * Start or Stop does nothing, and a Stop followed by a Start brings up a fresh host.
 */
using Microsoft.Owin.Hosting;
using IXLAVO.Logging;
using IXLAVO.Integriti.Common.Communication;
using System;

namespace ActionCommands
{
    public class WebInterfaceHost
    {
        private IDisposable m_serviceHandle;
        private readonly IXLAVO.Integriti.Common.Communication.WebInterfaceServiceSettings m_settings;
        private readonly IWebInterfaceEnvironment m_requestEnvironment;
        private string baseAddress;

        static WebInterfaceHost()
        {
            string httpListenerType = typeof(Microsoft.Owin.Host.HttpListener.OwinHttpListener).FullName;
        }

        public WebInterfaceHost(WebInterfaceServiceSettings settings, IWebInterfaceEnvironment requestEnvironment)
        {
            m_settings = settings;
            m_requestEnvironment = requestEnvironment;
        }


        public string BaseAddress
        {
            get { return baseAddress; }
            private set { baseAddress = value; }
        }

        public void Start()
        {
            if (m_serviceHandle != null)
                return;
            
            baseAddress = String.Format("http{0}://*:{1}/{2}/", m_settings.UseHTTPS ? "s" : "", m_settings.PortNumber, m_settings.CustomPrefix);

            StartOptions options = new StartOptions();
            options.Urls.Add(baseAddress);

            var startup = new OwinStartup(m_settings, m_requestEnvironment);
            
            m_serviceHandle = WebApp.Start(options, startup.Configure); // Start OWIN host 


            Log.WriteNamed(LogLevel.INFO, WebHelpers.DefaultCookieName, "Started Web Interface Service On Endpoints: {0}", baseAddress);
        }
        

        public void Stop()
        {
            if (m_serviceHandle == null)
                return;

            m_serviceHandle.Dispose();
            // Cleared so that a later Start runs again instead of returning early.
            m_serviceHandle = null;

        }
    }
}
