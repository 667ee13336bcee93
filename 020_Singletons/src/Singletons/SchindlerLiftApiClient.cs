/*
 * Wraps a lift-server REST API in static methods that share one HTTP client held by
 * PageDownloader2. ConfigureCertificates must run first. It checks the address, loads the client
 * and CA certificates through CertificateLoader and records the expiry, then rebuilds the shared
 * client only when the address or a path has changed. Each API method builds a relative URL from
 * SchindlerEndpoints constants and hands it, with an HTTP method name and an optional body object,
 * to SendRequestAsync. The method then reports whether the status code was a success, or
 * deserializes the JSON body with Newtonsoft. The four stored settings are static, so every caller
 * in the process shares them.
 */
using IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs;
using IXLAVO.Logging;
using IXLAVO.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Singletons
{
    /// <summary>
    /// Every member is static, so the stored settings, the expiry and the configured client are
    /// process-wide rather than per instance.
    /// </summary>
    internal class SchindlerLiftApiClient
    {
        /// <summary>
        /// Last address and paths passed to StoreCredentials; ConfigureCertificates compares new
        /// arguments against these four values to decide whether the shared client must be rebuilt.
        /// </summary>
        private static string _certificatePath;
        private static string _keyPath;
        private static string _caPath;
        private static string _baseUrl;

        /// <summary>
        /// Expiry of the most recently loaded client certificate. It is set on every successful
        /// load, even when the client is not rebuilt, and left unchanged when loading fails. It is
        /// public and writable by any caller.
        /// </summary>
        public static DateTime CertificateExpiry;

        /// <summary>
        /// Validates the address and certificate files, then configures the shared HTTP client. On
        /// either failure it closes the client and throws; a certificate failure also clears the
        /// stored settings, so the next call with the same settings configures the client again.
        /// </summary>
        public static void ConfigureCertificates(string baseUrl, string certificatePath, string keyPath, string caPath, int timeout)
        {
            if (string.IsNullOrEmpty(baseUrl))
            {
                Log.WriteNamed(LogLevel.Error, Strings.Plugin_SchindlerLift, $"No API address configured");
                // Stores the empty address together with the given paths, so a later call with a
                // real address differs from the stored one and reaches the reconfiguration step.
                StoreCredentials(baseUrl, certificatePath, keyPath, caPath);
                PageDownloader2.Close();
                throw new ArgumentException("An API address is required", nameof(baseUrl));
            }

            var result = CertificateLoader.LoadCertificatePair(certificatePath, keyPath, caPath);
            if (!result.Success)
            {
                Log.WriteNamed(LogLevel.Error, Strings.Plugin_SchindlerLift, "Unable to load certificates: " + result.ErrorMessage);
                StoreCredentials(null, null, null, null);
                PageDownloader2.Close();
                // Rethrows the loader's own exception when it supplied one; otherwise wraps its
                // error message in a plain Exception.
                throw result.Exception ?? new Exception(result.ErrorMessage);
            }

            X509Certificate2 clientCertificate = result.ClientCertificate;
            X509Certificate2 caCertificate = result.CACertificate;
            // GetExpirationDateString returns the certificate's NotAfter moment as a local-time
            // string in the current culture, and DateTime.Parse reads it back with that same
            // culture.
            CertificateExpiry = DateTime.Parse(clientCertificate.GetExpirationDateString());

            // Certificates are loaded on every call, but the client is rebuilt only when the
            // address or one of the three paths differs from the stored values. A changed timeout
            // alone, or new file contents at unchanged paths, keeps the existing client. Example:
            // two calls with identical arguments configure the client once.
            if (_baseUrl != baseUrl || _certificatePath != certificatePath || _keyPath != keyPath || _caPath != caPath)
            {
                StoreCredentials(baseUrl, certificatePath, keyPath, caPath);
                PageDownloader2.ConfigureClient(baseUrl, clientCertificate, caCertificate, timeout);
            }
        }

        /// <summary>
        /// Sends a GET to the ping endpoint and returns true only for a success status code. There
        /// is no catch, so any exception from the send reaches the caller.
        /// </summary>
        public static async Task<bool> PingAsync()
        {
            var response = await PageDownloader2.SendRequestAsync($"{SchindlerEndpoints.PingUrl}", HttpMethod.Get.Method, null);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Overwrites all four stored settings without checking them. Because ConfigureCertificates
        /// compares against these values, calling this with the current settings makes the next
        /// ConfigureCertificates call skip rebuilding the client.
        /// </summary>
        public static void StoreCredentials(string baseUrl, string certificatePath, string keyPath, string caPath)
        {
            _baseUrl = baseUrl;
            _certificatePath = certificatePath;
            _keyPath = keyPath;
            _caPath = caPath;
        }

        /// <summary>
        /// Returns the deserialized body whatever the status code. Null means either an empty or
        /// JSON-null body, which is logged at Debug, or an exception from sending, reading or
        /// parsing, which is swallowed without logging.
        /// </summary>
        public static async Task<SchindlerHolidayResponseDto> PostHolidayAsync(HolidayPostOrPatch request)
        {
            try
            {
                // The using block disposes the response only after its content has been read into
                // a string.
                using (var response = await PageDownloader2.SendRequestAsync(SchindlerEndpoints.HolidaysUrl, HttpMethod.Post.Method, request))
                {
                    var content = await response.Content.ReadAsStringAsync();
                    var returnValue = JsonConvert.DeserializeObject<SchindlerHolidayResponseDto>(content);
                    if (returnValue == null)
                    {
                        Log.WriteNamed(LogLevel.Debug, Strings.Plugin_SchindlerLift, $"Error Deserializing API Response");
                        return null;
                    }
                    else
                    {
                        return returnValue;
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        public static async Task<bool> DeleteHolidayAsync(string holidayExternalId)
        {
            // Builds the URL as holidays base, then external id, then system-type suffix, joined
            // with no separator added here. Any slashes must therefore come from the constants or
            // the id. Exceptions are not caught.
            var response = await PageDownloader2.SendRequestAsync($"{SchindlerEndpoints.HolidaysUrl}" + holidayExternalId + SchindlerEndpoints.ExternalSystemTypeLiftServer, HttpMethod.Delete.Method, null);
            return response.IsSuccessStatusCode;
        }

        public static async Task<SchindlerPermissionGroupResponseDto> PostPermissionGroupAsync(PermissionGroupPostOrPatch request)
        {
            try
            {
                var requestUri = $"{SchindlerEndpoints.PermissionGroupsUrl}";
                using (var response = await PageDownloader2.SendRequestAsync(requestUri, HttpMethod.Post.Method, request))
                {
                    var content = await response.Content.ReadAsStringAsync();
                    var returnValue = JsonConvert.DeserializeObject<SchindlerPermissionGroupResponseDto>(content);
                    if (returnValue == null)
                    {
                        Log.WriteNamed(LogLevel.Debug, Strings.Plugin_SchindlerLift, $"Error Deserializing API Response");
                        return null;
                    }
                    else
                    {
                        return returnValue;
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Updates through an HTTP PUT carrying the full request body, sent to the same
        /// id-plus-suffix URL that DeletePermissionGroupAsync uses.
        /// </summary>
        public static async Task<SchindlerPermissionGroupResponseDto> PatchPermissionGroupAsync(PermissionGroupPostOrPatch request, string permissionGroupExternalId)
        {
            try
            {
                var requestUri = $"{SchindlerEndpoints.PermissionGroupsUrl}" + permissionGroupExternalId + SchindlerEndpoints.ExternalSystemTypeLiftServer;
                using (var response = await PageDownloader2.SendRequestAsync(requestUri, HttpMethod.Put.Method, request))
                {
                    var content = await response.Content.ReadAsStringAsync();
                    var returnValue = JsonConvert.DeserializeObject<SchindlerPermissionGroupResponseDto>(content);
                    if (returnValue == null)
                    {
                        Log.WriteNamed(LogLevel.Debug, Strings.Plugin_SchindlerLift, $"Error Deserializing API Response");
                        return null;
                    }
                    else
                    {
                        return returnValue;
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false for a non-success status code; exceptions from the send are not caught and
        /// reach the caller.
        /// </summary>
        public static async Task<bool> DeletePermissionGroupAsync(string permissionGroupExternalId)
        {
            var requestUri = $"{SchindlerEndpoints.PermissionGroupsUrl}" + permissionGroupExternalId + SchindlerEndpoints.ExternalSystemTypeLiftServer;
            var response = await PageDownloader2.SendRequestAsync(requestUri, HttpMethod.Delete.Method, null);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Same contract as PostHolidayAsync: any status code yields the parsed body, and a null
        /// result or any exception yields null. The response here is not wrapped in a using block.
        /// </summary>
        public static async Task<SchindlerUserResponseDto> PostUserAsync(SchindlerUserPostOrPatch request)
        {
            try
            {
                var requestUri = $"{SchindlerEndpoints.UsersUrl}";
                var response = await PageDownloader2.SendRequestAsync(requestUri, HttpMethod.Post.Method, request);
                var content = await response.Content.ReadAsStringAsync();
                var returnValue = JsonConvert.DeserializeObject<SchindlerUserResponseDto>(content);
                if (returnValue == null)
                {
                    Log.WriteNamed(LogLevel.Debug, Strings.Plugin_SchindlerLift, $"Error Deserializing API Response");
                    return null;
                }
                else
                {
                    return returnValue;
                }
            }
            catch
            {
                return null;
            }
        }

        public static async Task<bool> DeleteUserAsync(string userExternalId)
        {
            // Unlike the other id-based URLs, this one puts the ExternalId segment between the
            // users base and the id, then appends the system-type suffix.
            var requestUri = $"{SchindlerEndpoints.UsersUrl}" + SchindlerEndpoints.ExternalId + userExternalId + SchindlerEndpoints.ExternalSystemTypeLiftServer;
            var response = await PageDownloader2.SendRequestAsync(requestUri, HttpMethod.Delete.Method, null);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Posts an arbitrary body object to the users endpoint and reports only success. Any
        /// exception becomes false, so a transport failure and an error status look the same to the
        /// caller.
        /// </summary>
        public static async Task<bool> SendCommandAsync(object request)
        {
            try
            {
                var response = await PageDownloader2.SendRequestAsync(SchindlerEndpoints.UsersUrl, HttpMethod.Post.Method, request);
                return response.IsSuccessStatusCode;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A JSON array becomes a list, and an empty array gives an empty list rather than null.
        /// Null therefore means only a null or empty body or a swallowed exception. An error status
        /// whose body is not an array throws while parsing and so also returns null.
        /// </summary>
        public static async Task<List<SchindlerTimePatternResponseDto>> GetTimePatternsAsync()
        {
            try
            {
                var response = await PageDownloader2.SendRequestAsync($"{SchindlerEndpoints.TimePatternsUrl}", HttpMethod.Get.Method, null);
                var content = await response.Content.ReadAsStringAsync();
                var returnValue = JsonConvert.DeserializeObject<List<SchindlerTimePatternResponseDto>>(content);
                if (returnValue == null)
                {
                    Log.WriteNamed(LogLevel.Debug, Strings.Plugin_SchindlerLift, $"Error Deserializing API Response");
                    return null;
                }
                else
                {
                    return returnValue;
                }
            }
            catch
            {
                return null;
            }
        }

        public static async Task<SchindlerTimePatternResponseDto> PostTimePatternAsync(TimePatternPost request)
        {
            try
            {
                // Logged at Debug before sending, so the log shows the attempt even when the send
                // then throws and null is returned.
                Log.WriteNamed(LogLevel.Debug, Strings.Plugin_SchindlerLift, $"Posting Time Pattern");
                using (var response = await PageDownloader2.SendRequestAsync(SchindlerEndpoints.TimePatternsUrl, HttpMethod.Post.Method, request))
                {
                    var content = await response.Content.ReadAsStringAsync();
                    var returnValue = JsonConvert.DeserializeObject<SchindlerTimePatternResponseDto>(content);
                    if (returnValue == null)
                    {
                        Log.WriteNamed(LogLevel.Debug, Strings.Plugin_SchindlerLift, $"Error Deserializing API Response");
                        return null;
                    }
                    else
                    {
                        return returnValue;
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        public static async Task<SchindlerTimePatternResponseDto> PatchTimePatternAsync(TimePatternPatch request, string timePatternExternalId)
        {
            try
            {
                // Uses PUT with the full TimePatternPatch body, addressed by external id plus the
                // system-type suffix.
                using (var response = await PageDownloader2.SendRequestAsync($"{SchindlerEndpoints.TimePatternsUrl}" + timePatternExternalId + SchindlerEndpoints.ExternalSystemTypeLiftServer, HttpMethod.Put.Method, request))
                {
                    var content = await response.Content.ReadAsStringAsync();
                    var returnValue = JsonConvert.DeserializeObject<SchindlerTimePatternResponseDto>(content);
                    if (returnValue == null)
                    {
                        Log.WriteNamed(LogLevel.Debug, Strings.Plugin_SchindlerLift, $"Error Deserializing API Response");
                        return null;
                    }
                    else
                    {
                        return returnValue;
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        public static async Task<bool> DeleteTimePatternAsync(string timePatternExternalId)
        {
            // Returns false for a non-success status code; unlike the GET and POST time pattern
            // methods, exceptions are not caught.
            var response = await PageDownloader2.SendRequestAsync($"{SchindlerEndpoints.TimePatternsUrl}" + timePatternExternalId + SchindlerEndpoints.ExternalSystemTypeLiftServer, HttpMethod.Delete.Method, null);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Same handling as GetTimePatternsAsync: a parsed list, an empty list for an empty array,
        /// or null for a null body or any exception.
        /// </summary>
        public static async Task<List<ZoneResponse>> GetZonesAsync()
        {
            try
            {
                var response = await PageDownloader2.SendRequestAsync($"{SchindlerEndpoints.ZonesUrl}", HttpMethod.Get.Method, null);
                var content = await response.Content.ReadAsStringAsync();
                var returnValue = JsonConvert.DeserializeObject<List<ZoneResponse>>(content);
                if (returnValue == null)
                {
                    Log.WriteNamed(LogLevel.Debug, Strings.Plugin_SchindlerLift, $"Error Deserializing API Response");
                    return null;
                }
                else
                {
                    return returnValue;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads every access template in one GET; a parse or transport failure is returned as
        /// null, not as an empty list.
        /// </summary>
        public static async Task<List<AccessTemplate>> GetAccessTemplatesAsync()
        {
            try
            {
                var response = await PageDownloader2.SendRequestAsync($"{SchindlerEndpoints.AccessTemplatesUrl}", HttpMethod.Get.Method, null);
                var content = await response.Content.ReadAsStringAsync();
                var returnValue = JsonConvert.DeserializeObject<List<AccessTemplate>>(content);
                if (returnValue == null)
                {
                    Log.WriteNamed(LogLevel.Debug, Strings.Plugin_SchindlerLift, $"Error Deserializing API Response");
                    return null;
                }
                else
                {
                    return returnValue;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same GET-and-deserialize pattern for elevators, so callers must check for null before
        /// iterating the result.
        /// </summary>
        public static async Task<List<ElevatorInfo>> GetElevatorsAsync()
        {
            try
            {
                var response = await PageDownloader2.SendRequestAsync($"{SchindlerEndpoints.ElevatorsUrl}", HttpMethod.Get.Method, null);
                var content = await response.Content.ReadAsStringAsync();
                var returnValue = JsonConvert.DeserializeObject<List<ElevatorInfo>>(content);
                if (returnValue == null)
                {
                    Log.WriteNamed(LogLevel.Debug, Strings.Plugin_SchindlerLift, $"Error Deserializing API Response");
                    return null;
                }
                else
                {
                    return returnValue;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same pattern for terminals; the response is not disposed here, and any failure is
        /// reported only as null.
        /// </summary>
        public static async Task<List<SchindlerTerminal>> GetTerminalsAsync()
        {
            try
            {
                var response = await PageDownloader2.SendRequestAsync($"{SchindlerEndpoints.TerminalsUrl}", HttpMethod.Get.Method, null);
                var content = await response.Content.ReadAsStringAsync();
                var returnValue = JsonConvert.DeserializeObject<List<SchindlerTerminal>>(content);
                if (returnValue == null)
                {
                    Log.WriteNamed(LogLevel.Debug, Strings.Plugin_SchindlerLift, $"Error Deserializing API Response");
                    return null;
                }
                else
                {
                    return returnValue;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Posts the user to the publish endpoint. As in SendCommandAsync, a thrown exception and
        /// an unsuccessful status both return false.
        /// </summary>
        public static async Task<bool> PublishUserAsync(UserPublish user)
        {
            try
            {
                var response = await PageDownloader2.SendRequestAsync($"{SchindlerEndpoints.Publish}", HttpMethod.Post.Method, user);
                return response.IsSuccessStatusCode;
            }
            catch
            {
                return false;
            }
        }
    }
}
