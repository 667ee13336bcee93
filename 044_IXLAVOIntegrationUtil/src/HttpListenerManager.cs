/*
 * Wraps HttpListener as an abstract base for HTTP endpoints that answer requests through a
 * subclass's ProcessRequest. The constructors store the credentials and security mode, then init
 * registers the URL prefixes and picks the listener's authentication scheme. Start begins an
 * asynchronous accept loop: each callback first re-arms the next accept, then runs CheckSecurity
 * and, if that passes, ProcessRequest. Every SendResponse sets SendResponseAttempted on the
 * request container, and a request that ends without that flag gets a 500 fallback reply. The
 * Bearer mode compares the request header with the token and expiry held in
 * m_bearerAuthenticationData.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Text;
using System.Runtime.CompilerServices;
using App.Instances;
using IXLAVO.Logging;
namespace IXLAVO.Integration.Util
{
	public abstract class HttpListenerManager : IDisposable
	{
		public HttpListenerManager(int listenerPort, HttpListenerManager.SecurityTypes securityType, string username, string password, LoggingOracle loggingOracle)
		{
			this.m_loggingOracle = loggingOracle;
			this.m_securityType = securityType;
			this.m_username = username;
			this.m_password = password;
			string prefixFormat = "http{0}://*:{1}/";
			string schemeSuffix;
			if (this.m_securityType != HttpListenerManager.SecurityTypes.HTTPS)
			{
				schemeSuffix = "";
			}
			else
			{
				schemeSuffix = "s";
			}
			string[] prefixes = new string[]
			{
				string.Format(prefixFormat, schemeSuffix, listenerPort)
			};
			// These constructors leave the reply content type at its "text/plain" default.
			this.init(prefixes);
		}

		public HttpListenerManager(string[] prefixes, HttpListenerManager.SecurityTypes securityType, string username, string password, LoggingOracle loggingOracle)
		{
			this.m_loggingOracle = loggingOracle;
			this.m_securityType = securityType;
			this.m_username = username;
			this.m_password = password;
			this.init(prefixes);
		}

		/// <summary>
		/// The chained constructor runs init first, so only the reply content type is decided here.
		/// </summary>
		public HttpListenerManager(string[] prefixes, HttpListenerManager.SecurityTypes securityType, string username, string password, LoggingOracle loggingOracle, HttpListenerManager.DataFormat dataFormat) : this(prefixes, securityType, username, password, loggingOracle)
		{
			switch (dataFormat)
			{
			case HttpListenerManager.DataFormat.XML:
				this.m_responseContentType = "application/xml";
				break;
			case HttpListenerManager.DataFormat.JSON:
				this.m_responseContentType = "Application/JSON";
				break;
			default:
				this.m_responseContentType = "text/plain";
				break;
			}
		}

		private void init(string[] prefixes)
		{
			this.m_listener = new HttpListener();
			foreach (string item in prefixes)
			{
				this.m_listener.Prefixes.Add(item);
			}
			// HTTPS also uses Basic credentials; the encryption comes from the https prefix.
			// Bearer and None leave the listener's default Anonymous scheme, so Bearer is checked
			// by hand in CheckSecurity.
			if (this.m_securityType == HttpListenerManager.SecurityTypes.Basic || this.m_securityType == HttpListenerManager.SecurityTypes.HTTPS)
			{
				this.m_listener.AuthenticationSchemes = AuthenticationSchemes.Basic;
				return;
			}
			if (this.m_securityType == HttpListenerManager.SecurityTypes.Digest)
			{
				this.m_listener.AuthenticationSchemes = AuthenticationSchemes.Digest;
			}
		}
		
		public TimeSpan BearerTokenLifeSpan { get; set; } = TimeSpan.FromHours(1);
		public TimeSpan RefreshTokenLifeSpan { get; set; } = TimeSpan.FromDays(1);

		/// <summary>
		/// Holds the token and expiry that CheckSecurity compares in Bearer mode; this class only
		/// reads them.
		/// </summary>
		protected BearerAuthenticationData m_bearerAuthenticationData = new BearerAuthenticationData();

		public bool Start()
		{
			// Failures are logged and reported as false rather than thrown.
			try
			{
				ListenerRegistry.Register(this);
				this.m_listener.Start();
				// The listener is passed as the async state so the callback can read it back from
				// the result.
				this.m_listener.BeginGetContext(new AsyncCallback(this.ListenerCallback), this.m_listener);
				// Set only after a successful start, so Stop does nothing after a failed Start.
				this.m_listening = true;
				return true;
			}
			catch (Exception ex)
			{
				this.m_loggingOracle.WriteExceptionToLog(LogLevel.Error, "Error Starting HTTP Listener", ex);
			}
			return false;
		}

		public void Stop()
		{
			// Makes repeated Stop calls harmless.
			if (!this.m_listening)
			{
				return;
			}
			this.m_listening = false;
			try
			{
				this.m_listener.Stop();
			}
			catch (Exception ex)
			{
				this.m_loggingOracle.WriteExceptionToLog(LogLevel.Error, "Error Stopping HTTP Listener", ex);
			}
		}

		private void ListenerCallback(IAsyncResult result)
		{
			try
			{
				HttpListener httpListener = (HttpListener)result.AsyncState;
				// After Stop, the pending accept completes with the listener no longer listening,
				// and returning here without re-arming ends the loop.
				if (!httpListener.IsListening)
				{
					return;
				}
				HttpListenerContext httpListenerContext = null;
				try
				{
					httpListenerContext = httpListener.EndGetContext(result);
				}
				catch (Exception ex)
				{
					this.m_loggingOracle.WriteExceptionToLog(LogLevel.Error, "HttpListenerManager.ListenerCallback.HttpListenerCore.EndGetContext", ex);
				}
				finally
				{
					// Re-arming in finally keeps the accept loop running even when EndGetContext
					// throws. Requests can therefore be handled concurrently on pool threads, and
					// ProcessRequest must allow for that.
					httpListener.BeginGetContext(new AsyncCallback(this.ListenerCallback), httpListener);
				}
				HttpListenerRequest request = httpListenerContext.Request;
				HttpListenerResponse response = httpListenerContext.Response;
				ListenerURLInfo listenerURLInfo = new ListenerURLInfo(request);
				ListenerRequestContainer requestContainer = new ListenerRequestContainer
				{
					Request = request,
					Response = response,
					URLInfo = listenerURLInfo
				};
				try
				{
                    if (!this.CheckSecurity(httpListenerContext, requestContainer))
                    {
                        return;
                    }
                    this.ProcessRequest(requestContainer);
				}
				catch (Exception ex)
				{
                    this.m_loggingOracle.WriteExceptionToLog(LogLevel.Error, string.Format("Error Processing Request for url = {0}", requestContainer.URLInfo.URL), ex);
				}
				finally
				{
                    // Makes sure every request gets some reply, even when ProcessRequest throws or
                    // never sends one.
                    if (!requestContainer.SendResponseAttempted)
                    {
                        this.SendFallbackResponse(requestContainer);
                        this.m_loggingOracle.WriteToLog(LogLevel.Warning, string.Format("Sending Fallback Response for url = {0}", requestContainer.URLInfo.URL));
                    }
				}
			}
			catch (Exception ex)
			{
				// Stops any other exception from escaping the thread-pool callback.
				this.m_loggingOracle.WriteExceptionToLog(LogLevel.Error, "Error in Listner UnPack Callback", ex);
			}
		}
		
		protected LoggingOracle m_loggingOracle;
		
		private HttpListener m_listener;
		
		private bool m_listening;
		
		protected HttpListenerManager.SecurityTypes m_securityType;
		
		protected string m_username;
		
		protected string m_password;

		private string m_responseContentType = "text/plain";

		/// <summary>
		/// On every false return a rejection has already been sent, so the caller simply returns
		/// and the fallback is skipped.
		/// </summary>
		protected virtual bool CheckSecurity(HttpListenerContext context, ListenerRequestContainer requestContainer)
		{
			if (this.m_securityType == HttpListenerManager.SecurityTypes.None)
			{
				return true;
			}
			// OPTIONS requests, such as preflight checks, get the same status code but an empty
			// body.
			bool isOptionsRequest = requestContainer.Request.HttpMethod.ToUpper() == "OPTIONS";
			if (this.m_securityType == HttpListenerManager.SecurityTypes.Basic || this.m_securityType == HttpListenerManager.SecurityTypes.HTTPS)
			{
				HttpListenerBasicIdentity httpListenerBasicIdentity = (HttpListenerBasicIdentity)context.User.Identity;
				if (httpListenerBasicIdentity == null)
				{
					this.SendResponse(requestContainer, isOptionsRequest ? "" : "Basic Authentication not provided.", HttpStatusCode.Forbidden);
					return false;
				}
				string name = httpListenerBasicIdentity.Name;
				string password = httpListenerBasicIdentity.Password;
				// Name and password must both match the configured values exactly, using
				// case-sensitive ordinal string comparison.
				if (name != this.m_username || password != this.m_password)
				{
					// The log shows the URL, method, received name and expected name, with "****"
					// standing in for the expected password and as a separator; the received
					// password is not logged.
					this.m_loggingOracle.WriteToLog(LogLevel.Warning, string.Format("Security Check Failed for Client : {0}  {5} Received = {1} : {2} {5} Expected = {3} : {4}", new object[]
					{
						requestContainer.URLInfo.URL,
						requestContainer.Request.HttpMethod,
						name,
						this.m_username,
						"****",
						"****"
					}));
					this.SendResponse(requestContainer, isOptionsRequest ? "" : "Basic Authentication Failed.", HttpStatusCode.Forbidden);
					return false;
				}
			}
			else if (this.m_securityType == HttpListenerManager.SecurityTypes.Digest)
			{
				WindowsIdentity windowsIdentity = (WindowsIdentity)context.User.Identity;
				if (windowsIdentity == null)
				{
					this.SendResponse(requestContainer, isOptionsRequest ? "" : "Basic Authentication not provided.", HttpStatusCode.Forbidden);
					return false;
				}
				string windowsName = windowsIdentity.Name;
				if (string.IsNullOrEmpty(windowsName) || windowsName != this.m_username)
				{
					this.SendResponse(requestContainer, isOptionsRequest ? "" : "Basic Authentication Failed.", HttpStatusCode.Forbidden);
					return false;
				}
			}
			else if (this.m_securityType == HttpListenerManager.SecurityTypes.Bearer)
			{
				// A header such as "Bearer abc" splits into exactly two parts. A missing header
				// gives null, and extra spaces give more than two parts; both are rejected.
				string[] authorizationParts = requestContainer?.Request?.Headers?.Get("Authorization")?.Split(new char[]
				{
					' '
				});
				if ((authorizationParts == null ? true : authorizationParts.Count<string>() != 2) || authorizationParts[0] != "Bearer")
				{
					this.SendResponse(requestContainer, isOptionsRequest ? "" : "Bearer Authentication not provided.", HttpStatusCode.Unauthorized);
					return false;
				}
				// Expiry is checked before the token, so an expired token gets the expiry message
				// even when it matches.
				if (DateTimeOffset.Now > this.m_bearerAuthenticationData.TokenExpiryTime)
				{
					this.SendResponse(requestContainer, isOptionsRequest ? "" : "Auth Token has Expired.", HttpStatusCode.Unauthorized);
					return false;
				}
				if (this.m_bearerAuthenticationData.Token != authorizationParts[1])
				{
					this.SendResponse(requestContainer, isOptionsRequest ? "" : "Bearer Authentication Failed.", HttpStatusCode.Unauthorized);
					return false;
				}
			}
			else
			{
				// Reached only by a SecurityTypes value outside the named members, for example an
				// integer cast to the enum.
				this.SendResponse(requestContainer, isOptionsRequest ? "" : "Unsupported Security Type: ", HttpStatusCode.InternalServerError);
				return false;
			}
			return true;
		}

		protected virtual void SendFallbackResponse(ListenerRequestContainer requestContainer)
		{
			this.SendResponse(requestContainer, "Server Failed to Respond.", HttpStatusCode.InternalServerError);
		}

		protected virtual void SendResponse(ListenerRequestContainer requestContainer, string responseMessage, HttpStatusCode responseStatusCode)
		{
			this.SendResponse(requestContainer, responseMessage, responseStatusCode, this.m_responseContentType);
		}

		protected virtual void SendResponse(ListenerRequestContainer requestContainer, string responseMessage, HttpStatusCode responseStatusCode, string contentType = "text/plain")
		{
			HttpListenerResponse response = requestContainer.Response;
			response.StatusCode = (int)responseStatusCode;
			// The charset is always appended, for example "application/xml; charset=utf-8".
			response.ContentType = contentType + "; charset=utf-8";
			// The flag is set before Close, so a Close that throws still counts as an attempt and
			// the fallback is not sent.
			requestContainer.SendResponseAttempted = true;
			// Writes the UTF-8 body and closes the response without blocking on the send.
			response.Close(Encoding.UTF8.GetBytes(responseMessage), false);
		}

		protected string RetrieveRequestContentString(ListenerRequestContainer requestContainer)
		{
			string result = null;
			// Decodes the body with the encoding the request declares; reading consumes the input
			// stream, so this can only be done once per request.
			using (System.IO.StreamReader streamReader = new System.IO.StreamReader(requestContainer.Request.InputStream, requestContainer.Request.ContentEncoding))
			{
				result = streamReader.ReadToEnd();
			}
			return result;
		}
		
		/// <summary>
		/// Implementations should reply through SendResponse; otherwise the callback sends the 500
		/// fallback.
		/// </summary>
		protected abstract void ProcessRequest(ListenerRequestContainer requestContainer);

		protected virtual void Dispose(bool disposing)
		{
			// Guards against closing the listener twice; the finalizer path also closes it.
			if (!this.disposedValue)
			{
				this.m_listener.Close();
				this.disposedValue = true;
			}
		}

		~HttpListenerManager()
		{
			this.Dispose(false);
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool disposedValue = false;
		
		public enum SecurityTypes
		{
			Basic,
			Digest,
			HTTPS,
			Bearer,
			/// <summary>
			/// None is fixed at 10, while the other members take 0 to 3 in order.
			/// </summary>
			None = 10
		}

		public enum DataFormat
		{
			Plain,
			XML,
			JSON
		}
	}
}
