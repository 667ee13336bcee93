/*
 * Keeps one process-wide HttpClient set up for mutual TLS against one base URL and sends JSON
 * requests through it. ConfigureClient must run before SendRequestAsync: under a lock it disposes
 * any earlier client, then builds a handler that presents the client certificate and accepts the
 * server when normal validation passes or a certificate hash matches the pinned server
 * certificate. SendRequestAsync sends through that shared client, returns successful responses and
 * logs then throws on failure. Close disposes the client, and sends throw until ConfigureClient
 * runs again.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Logging;
using Newtonsoft.Json;

namespace Singletons;

internal class PageDownloader2
{
	/// <summary>
	/// Used only to build the absolute URL that SendRequestAsync logs; it is set on successful
	/// configuration and cleared by Close or a failed configuration.
	/// </summary>
	private static string currentBaseUrl = null;

	public static HttpClient SharedClient = null;

	/// <summary>
	/// ConfigureClient and Close take this lock so neither disposes a client while the other is
	/// swapping it.
	/// </summary>
	private static readonly object SyncRoot = new object();

	public static void ConfigureClient(string baseUrl, X509Certificate2 clientCertificate, X509Certificate2 serverCertificate, int timeoutSeconds)
	{
		object lockObject = PageDownloader2.SyncRoot;
		bool flag = false;
		try
		{
			Monitor.Enter(lockObject, ref flag);
			// Calling ConfigureClient again replaces the existing client rather than adding a
			// second one.
			if (PageDownloader2.SharedClient != null)
			{
				Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(188252) + currentBaseUrl + ResourceStrings.FromMilliseconds(188299) + baseUrl + ResourceStrings.FromMilliseconds(188306));
				PageDownloader2.SharedClient.Dispose();
				PageDownloader2.SharedClient = null;
			}
			Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(188403));
			// This sets the TLS version for the whole process's ServicePointManager, not just this
			// handler.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			try
			{
				CertificateValidator certificateValidator = new CertificateValidator();
				// The pin is the server certificate's hash, normalized exactly as the validator
				// normalizes presented hashes, so a plain string comparison works; a null
				// serverCertificate throws here and lands in the catch below.
				certificateValidator.ExpectedHost = PageDownloader2.NormalizeThumbprint(serverCertificate.GetCertHashString());
				HttpClientHandler handler = new HttpClientHandler
				{
					SslProtocols = SslProtocols.Tls12,
					AllowAutoRedirect = false,
					MaxAutomaticRedirections = 10,
					ServerCertificateCustomValidationCallback = certificateValidator.ValidateCertificate
				};
				handler.ClientCertificates.Add(clientCertificate);
				// Passing true makes disposing the client also dispose the handler.
				HttpClient httpClient = new HttpClient(handler, true);
				httpClient.BaseAddress = new Uri(baseUrl);
				// HttpClient rejects a zero or negative timeout, so timeoutSeconds of 0 throws and
				// leaves the class unconfigured.
				httpClient.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
				// Assigned before the header is added so the catch block can dispose it if that
				// step throws.
				PageDownloader2.SharedClient = httpClient;
				PageDownloader2.SharedClient.DefaultRequestHeaders.Add(ResourceStrings.FromMilliseconds(188470), ResourceStrings.FromMilliseconds(188501));
				currentBaseUrl = baseUrl;
				Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(188524) + baseUrl + ResourceStrings.FromMilliseconds(188631));
			}
			catch (Exception ex)
			{
				// The failure is logged but not rethrown, so the caller only finds out when a
				// later send throws.
				Log.WriteExceptionNamed(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ex, ResourceStrings.FromMilliseconds(188636));
				HttpClient obj = PageDownloader2.SharedClient;
				if (obj != null)
				{
					obj.Dispose();
				}
				PageDownloader2.SharedClient = null;
				PageDownloader2.currentBaseUrl = null;
			}
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(lockObject);
			}
		}
	}

	public static void Close()
	{
		object lockObject = PageDownloader2.SyncRoot;
		bool flag = false;
		try
		{
			Monitor.Enter(lockObject, ref flag);
			if (PageDownloader2.SharedClient != null)
			{
				Log.Write(LogLevel.Trace, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(188707));
				PageDownloader2.SharedClient.Dispose();
				PageDownloader2.SharedClient = null;
			}
			// The base URL is cleared even when no client existed.
			PageDownloader2.currentBaseUrl = null;
		}
		finally
		{
			if (flag)
			{
				Monitor.Exit(lockObject);
			}
		}
	}

	public static async Task<HttpResponseMessage> SendRequestAsync(string url, string method, object body = null)
	{
		// Sending before ConfigureClient or after Close fails at once.
		if (PageDownloader2.SharedClient == null)
		{
			Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(288981));
			throw new Exception(ResourceStrings.FromMilliseconds(289159));
		}
		HttpMethod httpMethod = new HttpMethod(method);
		string requestUrl = new Uri(new Uri(PageDownloader2.currentBaseUrl), url).ToString();
		DateTimeOffset started = DateTimeOffset.Now;
		Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(289250) + method + ResourceStrings.FromMilliseconds(13032) + requestUrl);
		try
		{
			HttpRequestMessage httpRequestMessage = new HttpRequestMessage(httpMethod, url);
			// A GET never carries a body, and null properties are left out of the JSON.
			if (httpMethod != HttpMethod.Get && body != null)
			{
				object value = body;
				JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
				jsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
				string content = JsonConvert.SerializeObject(value, jsonSerializerSettings);
				httpRequestMessage.Content = new StringContent(content, Encoding.UTF8, ResourceStrings.FromMilliseconds(155787));
			}
			HttpResponseMessage response = await PageDownloader2.SharedClient.SendAsync(httpRequestMessage).ConfigureAwait(continueOnCapturedContext: false);
			int elapsedMs = (int)(DateTimeOffset.Now - started).TotalMilliseconds;
			// A successful response is returned undisposed, so the caller owns it.
			if (response.IsSuccessStatusCode)
			{
				Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(289301), method, requestUrl, elapsedMs));
				return response;
			}
			string responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
			// The exception records the relative url, not the absolute one that was logged.
			ApiRequestException error = new ApiRequestException((int)response.StatusCode, url, method, responseText, null);
			Log.WriteExceptionNamed(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), error, string.Format(ResourceStrings.FromMilliseconds(289382), elapsedMs));
			throw error;
		}
		catch (TaskCanceledException ex)
		{
			// A timeout from HttpClient.Timeout arrives as TaskCanceledException; it is wrapped in
			// a general Exception that keeps the original as its inner exception.
			int elapsedMs = (int)(DateTimeOffset.Now - started).TotalMilliseconds;
			Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(289469), method, requestUrl, elapsedMs));
			throw new Exception(string.Format(ResourceStrings.FromMilliseconds(289550), requestUrl, elapsedMs), ex);
		}
		catch (ApiRequestException)
		{
			// Rethrown unchanged so the general handler below does not log an already-logged error
			// a second time.
			throw;
		}
		catch (Exception ex2)
		{
			int elapsedMs = (int)(DateTimeOffset.Now - started).TotalMilliseconds;
			Log.WriteExceptionNamed(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ex2, string.Format(ResourceStrings.FromMilliseconds(289623), requestUrl, method, elapsedMs));
			throw;
		}
	}

	/// <summary>
	/// A null input becomes empty; every occurrence of one resource string is removed and the
	/// result upper-cased, so hashes that differ only in those characters or in case compare equal.
	/// </summary>
	private static string NormalizeThumbprint(string thumbprint)
	{
		string text = thumbprint;
		if (thumbprint == null)
		{
			text = "";
		}
		return text.Replace(ResourceStrings.FromMilliseconds(13032), "").ToUpperInvariant();
	}

	private sealed class CertificateValidator
	{
		public string ExpectedHost;

		internal bool ValidateCertificate(HttpRequestMessage request, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			// Accept at once when platform validation found no errors.
			if (sslPolicyErrors == SslPolicyErrors.None)
			{
				return true;
			}
			if (certificate != null)
			{
				string certHashString = certificate.GetCertHashString();
				if (PageDownloader2.NormalizeThumbprint(certHashString) == ExpectedHost)
				{
					return true;
				}
			}
			// Also accept when any certificate in the chain, such as an issuer, matches the pin.
			if (chain?.ChainElements != null)
			{
				X509ChainElementEnumerator enumerator = chain.ChainElements.GetEnumerator();
				while (enumerator.MoveNext())
				{
					if (PageDownloader2.NormalizeThumbprint(enumerator.Current.Certificate.GetCertHashString()) == ExpectedHost)
					{
						return true;
					}
				}
			}
			Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(288898), sslPolicyErrors));
			// A rejection aborts the handshake, so SendAsync throws and the general catch in
			// SendRequestAsync logs it.
			return false;
		}
	}
}
