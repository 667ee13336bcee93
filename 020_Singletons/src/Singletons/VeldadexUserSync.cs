using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    public static class VeldadexSettingsUserExtensions
    {
        /// <summary>
        /// Whether the user belongs in the elevator system: the custom field named by
        /// VeldadexCF_IsVeldadexUser holds true (a bool or its text). With no field named, every user does.
        /// </summary>
        public static bool IsVeldadexUser(this VeldadexElevatorIntegrationServiceSettings settings, User user)
        {
            if (string.IsNullOrWhiteSpace(settings.VeldadexCF_IsVeldadexUser)) return true;
            object value = user.CustomFieldAccessor.GetValue(settings.VeldadexCF_IsVeldadexUser);
            return value is bool flag ? flag : bool.TryParse(value as string, out flag) && flag;
        }
    }

    public partial class EntitySyncWorker
    {
        private void DownloadToCardholderController(User user) => mVeldadexClient.SyncPersonAsync(user).GetAwaiter().GetResult();

        private void SendDeletecardholderCommand(long userId) => mVeldadexClient.RemovePersonById(userId).GetAwaiter().GetResult();
    }

    /// <summary>The full download run when the user sync starts: every user that belongs in the elevator system is sent.</summary>
    internal class VeldadexSyncService
    {
        private readonly VeldadexElevatorService service;

        public VeldadexSyncService(VeldadexElevatorService service) { this.service = service; }

        public void RunSync()
        {
            using (ISession session = service.Context.GetSession())
            {
                foreach (User user in session.CreateLinqQuery<User>().ToList())
                    if (service.ElevatorSettings.IsVeldadexUser(user))
                        service.VeldadexApi.SyncPersonAsync(user).GetAwaiter().GetResult();
            }
            service.VeldadexServiceStatusData.InitialSyncComplete = true;
            service.PublishServiceData();
        }
    }

    public partial class VeldadexElevatorClient
    {
        /// <summary>
        /// Opens a new session with the elevator service: a new session key, which the service saves
        /// (CurrentIdChanged), and the client's credentials rebuilt from it the way CreateHttpClient builds them.
        /// </summary>
        private Task InitialiseAsync(HttpClient http)
        {
            ClientId = Guid.NewGuid();
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
                ResourceStrings.FromMilliseconds(172668),
                Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format(ResourceStrings.FromMilliseconds(172679), ClientId))));
            return Task.CompletedTask;
        }

        /// <summary>Switching on opens a session; switching off logs the session out.</summary>
        private async Task SetEnabledAsync(bool enabled)
        {
            if (!enabled)
            {
                await LogoutAsync(false).ConfigureAwait(false);
                return;
            }
            using (var http = CreateHttpClient())
                await InitialiseAsync(http).ConfigureAwait(false);
        }

        /// <summary>The card format a site gives its cards (its own or inherited site defaults).</summary>
        private CardFormat DefaultCardFormatOf(SiteKeyword site)
        {
            using (ISession session = elevatorService.Context.GetSession())
                return ControllerIdAllocator.LoadSiteDefaults(session, site.ID).CardFormat.Value;
        }
    }
}
