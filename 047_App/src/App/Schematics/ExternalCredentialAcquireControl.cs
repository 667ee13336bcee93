using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// One credential generator's tab of the credential acquire window: the operator picks one of
    /// the plugin's devices of the acquire control's module type, works in the acquire control,
    /// and saves. Saving keeps the server's credential session, puts the credentials generated on
    /// the client onto the user's cards and reports the cards (CredentialsSaved).
    /// </summary>
    public class ExternalCredentialAcquireControl : XtraUserControl, ICredentialAcquireHost
    {
        /// <summary>
        /// Key of the external credential data encrypted for the client. Its callers do not pin
        /// down its value; the stand-in is the empty key the other credential code uses.
        /// </summary>
        public static readonly Guid EncryptionKey = Guid.Empty;

        /// <summary>What a session warning carries: the generator, the control holding the session and this control's Tag.</summary>
        public class CredentialSessionArgs
        {
            public IExternalCredentialGenerator CredGenerator { get; set; }
            public ExpiringControlBase ControlWithCredSession { get; set; }
            public object ControlTag { get; set; }
        }

        private readonly IExternalCredentialGenerator m_credGen;
        private readonly User m_user;
        private readonly IAcquireControl m_acquireControl;
        private readonly ComboBoxEdit cboDevice;
        private readonly SimpleButton btnSave;

        public event EventHandler<CardNotificationArgs> CredentialsSaved;
        /// <summary>The generator's credential session has expired (sender: the acquire control).</summary>
        public event EventHandler<EventArgs<IExternalCredentialGenerator>> GeneratorChanged;
        /// <summary>The generator's credential session will expire soon (sender: the acquire control).</summary>
        public event EventHandler<EventArgs<CredentialSessionArgs>> SessionChanged;

        public ExternalCredentialAcquireControl(IExternalCredentialGenerator credGen, User user, IAcquireControl acquireControl)
        {
            m_credGen = credGen;
            m_user = user;
            m_acquireControl = acquireControl;

            var control = (Control)acquireControl;
            control.Dock = DockStyle.Fill;
            cboDevice = new ComboBoxEdit { Dock = DockStyle.Top };
            cboDevice.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cboDevice.SelectedIndexChanged += cboDevice_SelectedIndexChanged;
            btnSave = new SimpleButton { Dock = DockStyle.Bottom, Text = TS.Translate("Save Credentials") };
            btnSave.Click += (s, e) => SaveCredentials(true);
            Controls.Add(control);
            Controls.Add(btnSave);
            Controls.Add(cboDevice);

            if (acquireControl is ExpiringControlBase expiring)
            {
                expiring.SessionExpiring += (s, e) => SessionChanged?.Invoke(s, new EventArgs<CredentialSessionArgs>(new CredentialSessionArgs { CredGenerator = m_credGen, ControlWithCredSession = expiring, ControlTag = Tag }));
                expiring.SessionExpired += (s, e) => GeneratorChanged?.Invoke(s, new EventArgs<IExternalCredentialGenerator>(m_credGen));
            }
        }

        /// <summary>Lists the generator's devices and selects the first one.</summary>
        public void Initialize()
        {
            m_acquireControl.Initialize(m_user, m_credGen, this);
            var devices = ClientContext.ClientSession.DataServices.CreateQuery<IntegratedDevice>()
                .Where(Filter.Equal("PluginGuid", m_credGen.PluginId)).List()
                .Where(d => m_acquireControl.ModuleType.IsInstanceOfType(d) && (d as IntegratedDeviceEndpoint)?.Disabled != true)
                .OrderBy(d => d.Name).ToList();
            cboDevice.Properties.Items.Clear();
            cboDevice.Properties.Items.AddRange(devices);
            if (devices.Count > 0)
                cboDevice.SelectedIndex = 0;
        }

        private void cboDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            var device = cboDevice.SelectedItem as IntegratedDevice;
            if (device == null || device == m_acquireControl.Device) return;

            m_acquireControl.UpdateExternalCredentialSessionId = Guid.Empty;
            m_acquireControl.DeviceInfo = device.ConvertDeviceInfo();
            m_acquireControl.ExistingThirdPartyUserId = FindThirdPartyUserId(device);
            m_acquireControl.Device = device;
        }

        /// <summary>The user's id on the device's system (the device's own, else its parent's).</summary>
        private ThirdPartyEntityId FindThirdPartyUserId(IntegratedDevice device)
        {
            if (m_user == null) return null;
            var ids = ClientContext.ClientSession.DataServices.CreateQuery<ThirdPartyEntityId>()
                .Where(Filter.Equal("Entity_ID", m_user.EntityID)).List();
            var parentId = (device as IntegratedDeviceEndpoint)?.Parent?.ID;
            return ids.FirstOrDefault(id => id.IntegratedDevice_ID == device.ID) ?? ids.FirstOrDefault(id => id.IntegratedDevice_ID == parentId);
        }

        public void SetSaveButtonVisible(bool visible)
        {
            btnSave.Visible = visible;
        }

        public void SaveCredentials(bool success, string message = "", string details = "")
        {
            if (!success) return;

            var cards = new List<Card>();
            var device = m_acquireControl.Device;
            var sessionId = m_acquireControl.UpdateExternalCredentialSessionId;
            if (sessionId != Guid.Empty && device != null)
            {
                AddCard(cards, ClientContext.ClientSession.Services.IntegrationServices.PersistUpdateExternalCredentialSession(sessionId, device));
                m_acquireControl.UpdateExternalCredentialSessionId = Guid.Empty;
            }

            var userCards = m_user?.Cards ?? new List<Card>();
            var generated = m_acquireControl.GetCredentialData();
            foreach (var data in generated)
            {
                var card = userCards.FirstOrDefault(c => c.ExternalCredentials.Any(x => x.ID == data.ID))
                        ?? userCards.FirstOrDefault(c => !string.IsNullOrEmpty(data.ExternalCardNumber) && c.CardNumber == data.ExternalCardNumber)
                        ?? new Card { CardNumber = data.ExternalCardNumber, User = m_user };
                card.ExternalCredentials.RemoveAll(x => x.ID == data.ID);
                card.ExternalCredentials.Add(data);
                data.Card = card;
                if (!cards.Contains(card)) cards.Add(card);
            }

            var revoked = m_acquireControl.GetSessionIds();
            foreach (var card in userCards.Where(c => c.ExternalCredentials.Any(x => revoked.Contains(x.ID))).ToList())
            {
                card.ExternalCredentials.RemoveAll(x => revoked.Contains(x.ID));
                if (!cards.Contains(card)) cards.Add(card);
            }

            if (cards.Count == 0)
                AddCard(cards, m_acquireControl.EmptySessionId());

            CredentialsSaved?.Invoke(this, new CardNotificationArgs(cards, generated.Count > 0 || revoked.Count > 0, message, details));
        }

        private static void AddCard(List<Card> cards, Guid cardId)
        {
            if (cardId == Guid.Empty || cards.Any(c => c.ID == cardId)) return;
            var card = ClientContext.ClientSession.DataServices.GetObjectById<Card>(cardId);
            if (card != null) cards.Add(card);
        }
    }
}
