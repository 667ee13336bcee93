/*
 * Runs an HTTP listener for the XML web service and hands each incoming request to a
 * RequestHandler2. Start caches the typed settings. TryStart builds the listener from those
 * settings, starts it and queues the first asynchronous request. Each OnGetContext callback ends
 * its request, queues the next one and then handles the current one, so requests keep arriving
 * while one is being processed. CheckLicense rebuilds the message list that every new handler
 * receives. Reset stops the listener and reports the Stopped state.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Singletons
{
    /// <summary>
    /// Describes the logic for running a communication service xml web server
    /// </summary>
    class WebServiceListener : CommunicationServiceBase
    {
        #region Properties and Threads
        /// <summary>
        /// Http listener to use
        /// </summary>
        private HttpListener _httpListener = null;

        /// <summary>
        /// The settings of the server
        /// </summary>
        private XMLWebServiceServiceSettings _xmlWebServiceServiceSettings = null;

        /// <summary>
        /// Licence messages handed to each request
        /// </summary>
        private List<string> _licenceExceeded = new List<string>();
        #endregion

        #region Methods

        /// <summary>
        /// Prepares the server to run
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="databaseManager"></param>
        public override void Start(CommunicationServiceSettings settings, DatabaseManager databaseManager)
        {
            // The base call has to run first because it fills this.settings, which the cast below
            // reads.
            base.Start(settings, databaseManager);

            // SetupListener and GetSecurityWarning dereference this field, so Start must run
            // before them. The cast throws if the settings are of another type.
            _xmlWebServiceServiceSettings = (XMLWebServiceServiceSettings)this.settings;
        }

        /// <summary>
        /// Checks for security risk warnings related to this service
        /// </summary>
        /// <returns></returns>
        public override SystemSecurityWarning GetSecurityWarning()
        {
            SystemSecurityWarning warning = base.GetSecurityWarning();
            // A warning from the base class takes precedence, so the checks below run only when
            // the base finds nothing.
            if (warning != null)
                return warning;

            List<string> issues = new List<string>();
            // Priority starts at Medium and becomes High only when security is switched off
            // entirely. A non-HTTPS type alone keeps it at Medium.
            WarningPriority priority = WarningPriority.Medium;

            if (!(_xmlWebServiceServiceSettings.UseSecurity))
            {
                issues.Add(3157151.ToIntegritiStringId());
                priority = WarningPriority.High;
            }

            // This is checked even when security is off. For example, security off with type Basic
            // lists two issues at High priority.
            if (_xmlWebServiceServiceSettings.SecurityType != SecurityTypeOpt.HTTPS)
            {
                issues.Add(3157341.ToIntegritiStringId());
            }

            // With security on and type HTTPS no issue is added, and null means there is no
            // warning.
            if (!issues.Any())
                return null;

            warning = new SystemSecurityWarning(WarningType.CommunicationInsecure);
            warning.Priority = priority;
            // The issues are joined with a separator string and placed into a details template.
            warning.Details = 3153126.ToIntegritiStringId().FormatSmart(string.Join(3153217.ToIntegritiStringId(), issues));

            return warning;
        }

        /// <summary>
        /// Creates the listener.
        /// </summary>
        private void SetupListener()
        {
            // A new listener is created on each call and replaces whatever the field held before.
            _httpListener = new HttpListener();

            if (_xmlWebServiceServiceSettings.UseSecurity)
            {
                if (_xmlWebServiceServiceSettings.SecurityType == SecurityTypeOpt.HTTPS)
                {
                    // The HTTPS prefix comes from a resource format string, with the port number
                    // as its argument.
                    _httpListener.Prefixes.Add(string.Format(ResourceStrings.FromMilliseconds(157680), _xmlWebServiceServiceSettings.PortNumber));
                }
                else
                {
                    // Secured types other than HTTPS still listen on plain http, on every host
                    // name for the configured port.
                    _httpListener.Prefixes.Add("http://*:" + (_xmlWebServiceServiceSettings.PortNumber) + "/");
                }

                // HTTPS also asks for Basic authentication. Digest is set separately. Any other
                // security type leaves the listener's default scheme.
                if (_xmlWebServiceServiceSettings.SecurityType == SecurityTypeOpt.Basic || _xmlWebServiceServiceSettings.SecurityType == SecurityTypeOpt.HTTPS)
                {
                    _httpListener.AuthenticationSchemes = AuthenticationSchemes.Basic;
                }

                if (_xmlWebServiceServiceSettings.SecurityType == SecurityTypeOpt.Digest)
                {
                    _httpListener.AuthenticationSchemes = AuthenticationSchemes.Digest;
                }
            }
            else
            {
                // Without security, the listener uses plain http and no authentication scheme is
                // set.
                _httpListener.Prefixes.Add("http://*:" + (_xmlWebServiceServiceSettings.PortNumber) + "/");
            }
        }

        /// <summary>
        /// Creates and starts the listener and waits for the first request.
        /// </summary>
        protected override bool TryStart()
        {
            try
            {
                SetupListener();
                // Start can throw, for example when the port is in use or the prefix is not
                // permitted. The catch below then reports an error state.
                _httpListener.Start();
                currentState2 = Level2.On;
                // The listener itself is passed as the async state. The callback therefore uses
                // the instance that queued the request, even after the field is replaced or
                // cleared.
                _httpListener.BeginGetContext(OnGetContext, _httpListener);
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Running, null), true);
                return true;
            }
            catch (Exception e)
            {
                // On failure the state becomes Maximum and subscribers get an Error state carrying
                // the exception message.
                currentState2 = Level2.Maximum;
                Log.WriteException(LogLevel.Error, e, "[{0}]Failed to start http listener", settings.Name);
                RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Error, e.Message), true);
                return false;
            }
        }

        /// <summary>
        /// Stops the server
        /// </summary>
        public override void Reset()
        {
            // None means the service never started, so there is nothing to stop and no state
            // change is raised.
            if (currentState2 == Level2.None)
                return;

            currentState2 = Level2.Off;

            try
            {
                // The local copy and the null-conditional call avoid a NullReferenceException when
                // the field is already null, such as after an earlier Reset.
                var temp = _httpListener;
                temp?.Stop();
                _httpListener = null;
            }
            catch (Exception e)
            {
                // A failed stop is only logged, and Stopped is still raised below.
                Log.WriteException(LogLevel.Error, e, "[{0}]Failed to stop http listener", settings.Name);
            }

            RaiseStateChanged(new ServiceStateEventArgs(settings.ID, RunningStates.Stopped, null), true);
        }

        /// <summary>
        /// Checks which service features the licence allows
        /// </summary>
        /// <returns></returns>
        public override bool CheckLicense()
        {
            // A new list replaces the old one instead of clearing it, so handlers already created
            // keep the list they were given.
            _licenceExceeded = new List<string>();

            if (LicenseManager2.Instance.HasFeature(FeatureType.CommServicesIsEnabled))
            {
                _licenceExceeded.Add($"License does not allow ({EnumDescriptionTypeConverter.GetEnumDescription(FeatureType.CommServicesIsEnabled)})");
            }
            if (LicenseManager2.Instance.HasFeature(FeatureType.CommServicesCardUpload))
            {
                _licenceExceeded.Add($"License does not allow ({EnumDescriptionTypeConverter.GetEnumDescription(FeatureType.CommServicesCardUpload)})");
            }
            if (LicenseManager2.Instance.HasFeature(FeatureType.CommServicesCardDownload))
            {
                _licenceExceeded.Add($"License does not allow ({EnumDescriptionTypeConverter.GetEnumDescription(FeatureType.CommServicesCardDownload)})");
            }
            if (LicenseManager2.Instance.HasFeature(FeatureType.CommServicesEventUpload))
            {
                _licenceExceeded.Add($"License does not allow ({EnumDescriptionTypeConverter.GetEnumDescription(FeatureType.CommServicesEventUpload)})");
            }
            if (LicenseManager2.Instance.HasFeature(FeatureType.CommServicesEventDownload))
            {
                _licenceExceeded.Add($"License does not allow ({EnumDescriptionTypeConverter.GetEnumDescription(FeatureType.CommServicesEventDownload)})");
            }

            // When none of the checks above added a message, one resource message is stored and
            // the method returns false. Otherwise it returns true.
            if (_licenceExceeded.Count == 0)
            {
                _licenceExceeded.Add(ResourceStrings.FromMilliseconds(118102));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles a client connecting to the interface
        /// </summary>
        /// <param name="result"></param>
        private void OnGetContext(IAsyncResult result)
        {
            try
            {
                var listener = (HttpListener)result.AsyncState;
                // Stopping the listener completes the pending call. Returning here keeps a stopped
                // listener from being asked for another request.
                if (!listener.IsListening)
                    return;

                HttpListenerContext context = listener.EndGetContext(result);

                //Immediately await the request for another
                IAsyncResult initiateGetContext = listener.BeginGetContext(OnGetContext, listener);

                // The request is handled synchronously on this callback thread, while the next
                // request, already queued, can arrive concurrently. The handler gets the current
                // licence list and the base settings cast again.
                var handler = new RequestHandler2(context, this.context, _licenceExceeded, (XMLWebServiceServiceSettings)settings);
                handler.HandleRequest2();
            }
            catch (Exception e)
            {
                // Exceptions are logged only at Debug level. If one occurs before the next
                // BeginGetContext, no further request is queued.
                Log.WriteException(LogLevel.Debug, e, "Failed to process context request");
            }
        }
        #endregion
    }
}
