/*
 * Wraps the elevator system's HTTP API: each public method builds a request object and passes it
 * to SendRequestAsync, which opens a fresh HttpClient from CreateHttpClient, posts the request as
 * JSON and turns the reply into a typed response or an exception. Client certificates come either
 * from the machine store or from the PFX held in the service data, and EnsureCertificateAsync can
 * fetch a new one. ParseFloorList reads floor numbers against the floors the parent service
 * allows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using IXLAVO.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Singletons
{
    public class Veldadex1KClient
    {
		/// <summary>
		/// Only the three-argument constructor sets this; ParseFloorList reads it, so it needs a
		/// client built that way.
		/// </summary>
		private VeldadexElevatorService2 parentService;
        public IXLAVO.Integriti.Common.Communication.Veldadex1KElevatorIntegrationServiceSettings ElevatorSettings;

        private IXLAVO.Integriti.Common.Communication.Veldadex1KServiceData serviceData;

		public Veldadex1KClient(IXLAVO.Integriti.Common.Communication.Veldadex1KElevatorIntegrationServiceSettings settings, IXLAVO.Integriti.Common.Communication.Veldadex1KServiceData data)
		{
			ElevatorSettings = settings;
			serviceData = data;
		}

		public Veldadex1KClient(IXLAVO.Integriti.Common.Communication.Veldadex1KElevatorIntegrationServiceSettings settings, IXLAVO.Integriti.Common.Communication.Veldadex1KServiceData data, VeldadexElevatorService2 parent)
		{
			parentService = parent;
			ElevatorSettings = settings;
			serviceData = data;
		}

		public static readonly Version ProtocolVersion = new Version(1, 0);

		public async Task<GetBuildingConfigurationResponse> GetBuildingConfigurationAsync()
        {
			return await SendRequestAsync(new GetBuildingConfigurationRequest());
		}

        public async Task<List<Language>> GetLanguagesAsync()
        {
			return (await SendRequestAsync(new GetLanguagesRequest())).Languages;
		}

        public async Task<GetProfileResponse> GetProfileAsync()
        {
			return await SendRequestAsync(new GetProfileRequest());
		}

        public async Task<List<Person>> GetPersonsAsync()
        {
			return (await SendRequestAsync(new GetPersonsRequest())).People;
		}

        /// <summary>
        /// Both bounds are formatted with the same format string and joined with fixed text into a
        /// query, which SendRequestAsync gets as its path argument.
        /// </summary>
        public async Task<List<AccessLogEntryBase>> GetAccessLogsAsync(DateTimeOffset from, DateTimeOffset to)
        {
			string query = ResourceStrings.FromMilliseconds(296878) + from.ToString(ResourceStrings.FromMilliseconds(3390)) + ResourceStrings.FromMilliseconds(296901) + to.ToString(ResourceStrings.FromMilliseconds(3390)) + ResourceStrings.FromMilliseconds(296924);
			return (await SendRequestAsync(new GetAccessLogsRequest(), query)).AccessLogs;
		}

        public async Task<PingVELDADEXSystemResponse> PingSystemAsync()
        {
			return await SendRequestAsync(new PingVELDADEXSystemRequest());
		}

        /// <summary>
        /// Runs synchronously and returns an already completed task. It does nothing when
        /// machine-store certificates are used or no PFX can be extracted.
        /// </summary>
        public Task EnsureCertificateAsync()
        {
			if (ElevatorSettings.UseLocallyInstalledCertificates)
			{
				return Task.CompletedTask;
			}

			X509Certificate2 clientCertificate = Veldadex1KCertificateService.ExtractPfxCertificate(serviceData);
			if (clientCertificate != null)
			{
				// A new certificate is fetched when the current one was recently issued, or when a
				// marker file exists.
				if (Veldadex1KCertificateService.IsRecentlyIssued(serviceData) || File.Exists(ResourceStrings.FromMilliseconds(249780)))
				{
					Log.Write(LogLevel.INFO, ResourceStrings.FromMilliseconds(249851) + ElevatorSettings.Name + clientCertificate.NotAfter);
					Veldadex1KCertificateService.RetrieveCertificateCore(ElevatorSettings, serviceData, out IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KCertificateDetails certificateDetails);
					// Deleting the marker afterwards means it forces at most one retrieval.
					if (File.Exists(ResourceStrings.FromMilliseconds(249780)))
					{
						File.Delete(ResourceStrings.FromMilliseconds(249780));
					}
				}
			}
			return Task.CompletedTask;
		}

        public async Task<CreateProfileResponse> CreateProfileAsync()
        {
			return await SendRequestAsync(new CreateProfileRequest());
		}

        public async Task CreateOrUpdatePersonAsync(Person person)
        {
            CreateOrUpdatePersonRequest request = new CreateOrUpdatePersonRequest();
            List<Person> personList = new List<Person>();
            personList.Add(person);
            request.People = personList;
            await SendRequestAsync(request);
        }

        public async Task OverwriteAllPersonsAsync(List<Person> persons)
        {
            OverwriteAllPersonsRequest request = new OverwriteAllPersonsRequest();
            request.People = persons;
            await SendRequestAsync(request);
        }

        /// <summary>
        /// The deletion request carries a Person with only ExternalPersonTag set, the id as decimal
        /// text, so id 42 sends tag "42".
        /// </summary>
        public async Task DeletePersonAsync(long personId)
        {
            List<Person> personList = new List<Person>();
            Person person = new Person();
            person.ExternalPersonTag = Convert.ToString(personId);
            personList.Add(person);
            DeletePersonRequest personRequest = new DeletePersonRequest();
            personRequest.People = personList;
            await SendRequestAsync(personRequest);
        }
		
		public async Task DeleteProfileAsync()
		{
			await SendRequestAsync(new DeleteProfileRequest());
		}

        public async Task UpdateProfileAsync(UpdateProfileRequest request)
        {
            await SendRequestAsync(request);
        }

        /// <summary>
        /// Copies each argument onto one SendSwipeRequest and sends it; nothing from the response
        /// is returned.
        /// </summary>
        public async Task SendSwipeAsync(string readerId, string username, string externalId, int facility, int card, int cluster, bool swipeDirection)
		{
			SendSwipeRequest request = new SendSwipeRequest();
			request.Cluster = cluster;
			request.Facility = facility;
			request.Card = card;
			request.ReaderId = readerId;
			request.Username = username;
			request.ExternalId = externalId;
			request.SwipeDirection = swipeDirection;
			await SendRequestAsync(request);
        }

		/// <summary>
		/// Builds a new handler and client on each call; SendRequestAsync disposes the client when
		/// its request finishes.
		/// </summary>
		private HttpClient CreateHttpClient()
        {
			var requestHandler = new WebRequestHandler();
			// Only TLS 1.2 is offered in the handshake.
			requestHandler.SslProtocols = SslProtocols.Tls12;
			HttpClient client = new HttpClient(requestHandler);
			// The timeout is text wrapped around CommTimeout and read by TimeSpan.Parse, which
			// throws FormatException if the result is not a valid time span.
			client.Timeout = TimeSpan.Parse(ResourceStrings.FromMilliseconds(250039) + ElevatorSettings.CommTimeout + ResourceStrings.FromMilliseconds(250056));

			if (ElevatorSettings.UseLocallyInstalledCertificates)
			{
				// Automatic lets the handler pick a suitable certificate from the local store
				// itself.
				requestHandler.ClientCertificateOptions = ClientCertificateOption.Automatic;
				return client;
			}

			var clientCertificate = Veldadex1KCertificateService.ExtractPfxCertificate(serviceData);
			requestHandler.ClientCertificateOptions = ClientCertificateOption.Manual;
			// With Manual options and no extracted certificate, the connection is made with no
			// client certificate.
			if (clientCertificate != null)
			{
				requestHandler.ClientCertificates.Add(clientCertificate);
			}
			return client;
		}

		/// <summary>
		/// Resolves to null for either of two fixed reply bodies, or for an OK or NoContent reply
		/// that deserializes to null. Throws ResponseException on 401 or when the response lists
		/// errors, and a plain Exception when the body is not valid JSON for TResponse.
		/// </summary>
		private async Task<TResponse> SendRequestAsync<TResponse>(RequestBase<TResponse> request, string path = "") where TResponse : ResponseBase
		{
			using (HttpClient client = CreateHttpClient())
			using (AutoLog autoLog = new AutoLog(LogLevel.DEBUG, ResourceStrings.FromMilliseconds(1800), ResourceStrings.FromMilliseconds(167087) + ElevatorSettings.Name + ResourceStrings.FromMilliseconds(285261) + request.GetType().Name + ResourceStrings.FromMilliseconds(285286)))
			{
				// Every request sets BaseAddress from the configured address. The target is then
				// resolved from SendJsonAsync and the path argument.
				if (client.BaseAddress == null)
				{
					client.BaseAddress = new Uri(ElevatorSettings.AKapi_BaseURL);
				}
				var response = await HttpClientExtensions2.SendJsonAsync<RequestBase<TResponse>>(client, request, path);
				// The body is read before any status check, so it can be logged even for failed
				// calls.
				string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				Log.Write(LogLevel.VERBOSE, ResourceStrings.FromMilliseconds(296927) + response.StatusCode + json);
				autoLog.AppendToMessage(ResourceStrings.FromMilliseconds(1800), ResourceStrings.FromMilliseconds(297063) + typeof(TResponse).Name + response.StatusCode + json);
				// All deserializing here, including the 401 error body, uses this converter with
				// its fixed date format.
				var dateConverter = new IsoDateTimeConverter();
				dateConverter.DateTimeFormat = ResourceStrings.FromMilliseconds(297140);

				// A 401 body is parsed only as ResponseBase, since it may not match the shape of
				// TResponse.
				if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
				{
					throw new ResponseException(JsonConvert.DeserializeObject<ResponseBase>(json, dateConverter));
				}

				if (json.Equals(ResourceStrings.FromMilliseconds(297181)) || json.Equals(ResourceStrings.FromMilliseconds(297248)))
				{
					return null;
				}

				TResponse result = null;
				try
				{
					result = JsonConvert.DeserializeObject<TResponse>(json, dateConverter);
				}
				catch (Exception e)
				{
					Log.WriteException(LogLevel.WARN, e, ResourceStrings.FromMilliseconds(297329) + json);
					// The parse error is logged with the body, then replaced by a new exception
					// whose message carries the body but not the original error.
					throw new Exception(ResourceStrings.FromMilliseconds(297547) + json);
				}
				if (result == null)
				{
					// A null result on OK or NoContent counts as success with nothing returned.
					if (response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.NoContent)
					{
						return null;
					}
				}

				autoLog.AppendToMessage(ResourceStrings.FromMilliseconds(5261) + ResponseException.BuildMessage(result));
				// Other status codes are not checked directly; a call fails here only when the
				// response reports at least one error.
				var errors = result.Errors;
				if (errors != null)
				{
					if (errors.Any())
					{
						throw new ResponseException(result);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Splits on commas, trims each item and keeps only integers the parent service allows, in
		/// input order and with duplicates kept. With allowed floors {3, 7}, "3, 5,x,3" gives [3,
		/// 3]: 5 is dropped silently, and x is logged as a warning. Null or empty input gives an
		/// empty list.
		/// </summary>
		public List<int> ParseFloorList(string floors)
		{
			var result = new List<int>();
			if (string.IsNullOrEmpty(floors))
			{
				return result;
			}
			foreach (var item in floors.Split(','))
			{
				if (int.TryParse(item.Trim(), out int requestedFacility))
				{
					if (parentService.AllowedFloors.Contains(requestedFacility))
					{
						result.Add(requestedFacility);
					}
				}
				else
				{
					Log.Write(LogLevel.WARN, ResourceStrings.FromMilliseconds(250079) + item + ResourceStrings.FromMilliseconds(250184));
				}
			}
			return result;
		}
    }
}
