using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.Util;
using Microsoft.Win32;

namespace App.Schematics
{
    /// <summary>
    /// Acquires a card from a Wiegand console reader: the card read is decoded with the chosen
    /// card format, looked up (or made) and reported (CardSelected).
    /// </summary>
    public class ConsoleReaderAcquireControl : XtraUserControl
    {
        private const string PORT_VALUE_NAME = "PortName";

        private readonly ComboBoxEdit cboPort;
        private readonly ComboBoxEdit cboCardFormat;
        private readonly LabelControl lblStatus;
        private ConsoleReaderConnection m_connection;

        public event EventHandler<CardNotificationArgs> CardSelected;

        public ConsoleReaderAcquireControl()
        {
            cboPort = new ComboBoxEdit { Dock = DockStyle.Top };
            cboPort.Properties.Items.AddRange(SerialPort.GetPortNames());
            cboPort.SelectedIndexChanged += (s, e) => OpenReader();
            cboCardFormat = new ComboBoxEdit { Dock = DockStyle.Top };
            lblStatus = new LabelControl { Dock = DockStyle.Top, Text = TS.Translate("Present the new Card to the console reader") };
            Controls.Add(lblStatus);
            Controls.Add(cboCardFormat);
            Controls.Add(cboPort);
        }

        public User AssociatedUser { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode || ClientContext.ClientSession == null) return;
            cboCardFormat.Properties.Items.AddRange(ClientContext.ClientSession.DataServices.Query<CardFormat>().ToList());
        }

        public void SaveSettings(RegistryKey comPortKey)
        {
            comPortKey.SetValue(PORT_VALUE_NAME, cboPort.EditValue as string ?? "");
        }

        public void LoadSettings(RegistryKey comPortKey)
        {
            var port = comPortKey.GetValue(PORT_VALUE_NAME) as string;
            if (!string.IsNullOrEmpty(port) && cboPort.Properties.Items.Contains(port))
                cboPort.EditValue = port;
        }

        private void OpenReader()
        {
            m_connection?.Cleanup();
            m_connection = null;
            if (!(cboPort.EditValue is string port) || port.Length == 0) return;
            try
            {
                m_connection = new ConsoleReaderConnection(port);
                m_connection.CardDataReceived += Connection_CardDataReceived;
                lblStatus.Text = TS.TranslateFS("Present the new Card to the console reader on {0}", port);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, "Unable to open the console reader on {0}", port);
                lblStatus.Text = TS.TranslateFS("Unable to open {0}: {1}", port, ex.Message);
            }
        }

        private void Connection_CardDataReceived(object sender, CardDataReceivedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<CardDataReceivedEventArgs>(Connection_CardDataReceived), sender, e);
                return;
            }

            var format = cboCardFormat.EditValue as CardFormat;
            var cardData = format != null ? format.MangleCardData(e.CardData) : e.CardData;
            var site = AssociatedUser?.Site ?? NavigationState.Instance.FocussedSite;
            var card = ClientContext.ClientSession.Services.UtilityServices.FindOrAddCardByRawData(format, cardData, site).Item1;
            if (card == null)
            {
                lblStatus.Text = TS.TranslateFS("The card read ({0}) matches no Card Template", IXLAVO.Util.HexConverter.ToHex(e.CardData));
                return;
            }
            CardSelected?.Invoke(this, new CardNotificationArgs(card));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_connection?.Cleanup();
                m_connection = null;
            }
            base.Dispose(disposing);
        }
    }
}
