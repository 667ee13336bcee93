/*
 * Connects to a SIFER station on a serial port so an operator can enrol or pick an access card.
 * Choosing a port opens a SiferHardwareConnection, whose card events drive identification, while a
 * grid lists active cards that have no user. Each read becomes raw card data under the site-code
 * or direct 88 format, is found or created through the utility services, shown in the grid and
 * saved when needed. One timer restores the idle LED colour after a read; another offers to enrol
 * a CSN that was detected but never identified. Double-clicking a row closes the port and raises
 * CardSelected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using SIFERHardwareInterface;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;

namespace App.Schematics
{
    public class SiferStationAcquireControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Raised from OnCardSelected after a grid row is double-clicked and the station connection
        /// has been closed.
        /// </summary>
        public EventHandler<CardNotificationArgs> CardSelected;
        private User associatedUser = null;
        private SiferHardwareConnection siferConnection;
        /// <summary>
        /// Format used for reads that carry SIFER data; null when no SIFER site code format is
        /// visible for the focussed site's partition.
        /// </summary>
        private CardFormat siferSiteCodeFormat = null;
        /// <summary>
        /// Format used when a read has only a CSN; null when no SIFER Direct format exists, which
        /// OnCardIdentified reports but still passes on.
        /// </summary>
        private CardFormat siferDirect88Format = null;

        /// <summary>
        /// Set when OnControlLoad runs before the connection exists, so the constructor can replay
        /// the load afterwards.
        /// </summary>
        private bool loadPending = false;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.ImageComboBoxEdit ComboBoxComPort;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelError;
        private DevExpress.XtraEditors.LabelControl lblInstructions;
        private EntityGrid m_List;
        private DevExpress.XtraEditors.SimpleButton btnScanPorts;
        private System.Windows.Forms.Timer timerLed;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private System.Windows.Forms.Timer timerCsnCheck;
        private DevExpress.XtraEditors.HyperlinkLabelControl lnkDriverHint;
        private DevExpress.XtraEditors.LabelControl lblDriverHint;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        
        /// <summary>
        /// Stops after InitializeComponent in the designer, so no session queries or serial access
        /// happen there.
        /// </summary>
        public SiferStationAcquireControl()
        {
            this.InitializeComponent();
            if (IXLAVO.UI.Misc.ThoroughIsDesignTime(this))
            {
                return;
            }
            SiteKeyword selectedSite = NavigationState.Instance.FocussedSite;
            var siteDefaults = ClientContext.ClientSession.GetSiteDefaults(selectedSite?.ID ?? 1);
            var cardFormats = ClientContext.ClientSession.DataServices.Query<CardFormat>().Where(o => o.CardType == CardTypes.SiferSiteCode).ToList();

            // Formats belonging to another partition are dropped before the count checks, so only
            // formats usable for the focussed site decide the warnings below.
            cardFormats.RemoveAll(format => IXLAVO.Integriti.Common.Util.IsObjectForAnotherPartition(format, selectedSite.PartitionID));
            this.siferSiteCodeFormat = cardFormats.FirstOrDefault();

            this.siferDirect88Format = ClientContext.ClientSession.DataServices.Query<CardFormat>()
                                                                                     .Where(o => o.CardType == CardTypes.SiferDirect).FirstOrDefault();
            if (!cardFormats.Any())
            {
                XtraMessageBox.Show(ParentForm, TS.Translate("There are no SIFER Site code card formats defined.\r\n\r\nAsk your administrator to ensure a SIFER site code card format exists, and that you have permission to view it."), TS.Translate("Card Format Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            else if (cardFormats.Count > 1)
            {
                // With several candidates the first stays selected unless the site defaults name
                // one of them, in which case that one wins.
                XtraMessageBox.Show(ParentForm, TS.Translate("There is more than 1 SIFER Site code card formats defined.\r\n\r\nAsk your administrator to ensure there is only 1 SIFER site code card format in the system."), TS.Translate("Card Format Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                var siteDefaultFormat = siteDefaults.CardFormat.Value == null ? null : cardFormats.Find(format => format.ID == siteDefaults.CardFormat.Value.ID);
                if (siteDefaultFormat != null)
                    siferSiteCodeFormat = siteDefaultFormat;
            }

            this.siferConnection = new SiferHardwareConnection();
            // These handlers may run off the UI thread; only OnCardIdentified marshals itself, the
            // other two just store a CSN and time.
            this.siferConnection.CardIdentifiedEvent += this.OnCardIdentified;
            this.siferConnection.CardDetectedEvent += this.OnCardDetected;
            this.siferConnection.CardRemovedEvent += this.OnCardRemoved;

            this.InitialiseList();
            // Passing a null sender fills the port list but leaves the driver hint rows hidden;
            // they appear only for a real button click.
            this.btnScanPorts_Click(null, null);
            if (this.loadPending == true)
                this.OnControlLoad(null, null);
        }
        public User AssociatedUser
        {
            get { return this.associatedUser; }
            internal set { this.associatedUser = value; }
        }

        /// <summary>
        /// Milliseconds the read colour is held before timerLed restores the idle colour.
        /// </summary>
        private static int cardReadInterval = 750;
        /// <summary>
        /// Idle LED refresh period in milliseconds: 250 * 10 = 2500.
        /// </summary>
        private static int idleInterval = 250 * 10;

        private static Color led2IdleColour = Color.MediumBlue;
        private static Color led1IdleColour = Color.Gray;
        private static Color cardReadColour = Color.Lime;

        /// <summary>
        /// CSN of the latest identified card; OnCardRemoved compares against it so removing that
        /// card does not queue a prompt.
        /// </summary>
        private string lastIdentifiedCsn = "";
        /// <summary>
        /// CSN waiting for identification; timerCsnCheck prompts once it has waited more than 1.5
        /// seconds. Empty means nothing is pending.
        /// </summary>
        private string pendingCsn = "";
        private DateTime pendingCsnTime = DateTime.MinValue;

        void OnCardSelected(Card card)
        {
            // Copying the delegate before the null check keeps a concurrent unsubscribe from
            // nulling it between the check and the call.
            EventHandler<CardNotificationArgs> handler = CardSelected;
            if (handler != null)
                handler(this, new CardNotificationArgs(card));
        }

        private void OnCardRemoved(object sender, CardRemovedEventArgs e)
        {
            // Removal of a card that was never identified restarts the wait, so the enrol prompt
            // follows 1.5 seconds after the card is taken away.
            if (!string.IsNullOrWhiteSpace(e.CSN) && this.lastIdentifiedCsn != e.CSN)
            {
                this.pendingCsn = e.CSN;
                this.pendingCsnTime = DateTime.UtcNow;
            }
        }

        private void OnCardDetected(object sender, CardDetectedEventArgs e)
        {
            this.pendingCsn = e.CSN;
            this.pendingCsnTime = DateTime.UtcNow;
        }

        private void InitialiseList()
        {
            // Lists only cards in an active credential state with no user, sorted newest-modified
            // first so a card just created or freed shows near the top.
            this.m_List.SetFilter(new EntityFilter(typeof(Card)));
            this.m_List.BaseFilter = Filter.And(Filter.AnyOf("State", CredentialBase.ActiveCredentialStates), Filter.IsNull("User"));
            this.m_List.MainView.DoubleClick += this.OnListDoubleClick;
            this.m_List.MainView.SortInfo.Clear();
            this.m_List.MainView.SortInfo.Add(new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.m_List.MainView.Columns["ModifiedDate"], DevExpress.Data.ColumnSortOrder.Descending));
            this.m_List.SetDefaultColumn(nameof(Card.CardNumber));
        }

        private void OnListDoubleClick(object sender, EventArgs e)
        {
            (e as DevExpress.Utils.DXMouseEventArgs).Handled = true;
            GridView view = (GridView)sender;
            Point point = this.m_List.MainView.GridControl.PointToClient(Control.MousePosition);
            GridHitInfo hitInfo = view.CalcHitInfo(point);
            // Negative row handles, which the grid uses for non-data rows, are ignored.
            if (hitInfo.RowHandle >= 0)
            {
                Card card = this.m_List.MainView.GetRow(hitInfo.RowHandle) as Card;
                if (card != null)
                {
                    // The port is closed before CardSelected is raised.
                    if (this.siferConnection != null)
                        this.siferConnection.Close();
                    this.OnCardSelected(card);
                }
            }
        }

        /// <summary>
        /// Opens the chosen port, reports failure through the error label and sends the idle LED
        /// colours and volume to the station.
        /// </summary>
        private void ComboBoxComPort_EditValueChanged(object sender, EventArgs e)
        {
            this.labelError.Visible = false;
            this.lblInstructions.Visible = true;
            this.lblInstructions.Text = "";

            // A cleared selection leaves the labels reset and the connection untouched.
            if (this.ComboBoxComPort.EditValue == null)
                return;
           
            this.timerLed.Stop();

            this.lblInstructions.Text = TS.Translate("Connecting to Console Reader...");
            this.siferConnection.Open(this.ComboBoxComPort.EditValue.ToString());
            this.labelError.Visible = !this.siferConnection.IsOpen;
            this.lblInstructions.Visible = this.siferConnection.IsOpen;

            this.siferConnection.SendRaw(new string[] { String.Format("LED1IDLE {0},{1},{2}", led1IdleColour.R, led1IdleColour.G, led1IdleColour.B), String.Format("LED2IDLE {0},{1},{2}", led2IdleColour.R, led2IdleColour.G, led2IdleColour.B), "VOLUME 255" }, 50);
            // A 50 ms first tick makes timerLed_Tick switch the timer to its idle period almost at
            // once.
            this.timerLed.Interval = 50;
            this.timerLed.Start();

            this.lblInstructions.Text = TS.Translate("Badge / Swipe Card Now...");
        }

        /// <summary>
        /// Lays SIFER data into a 12-byte block. Byte 0 is fixed at 56, input bytes 4 to 6 stay at
        /// 4 to 6, input bytes 0 to 3 move to 8 to 11, and the rest stay zero. The input must hold
        /// at least 7 bytes.
        /// </summary>
        private byte[] ConvertSiferData(byte[] siferData)
        {
            byte[] result = new byte[12];
            Array.Clear(result, 0, result.Length);
            result[0] = 56;
            result[4] = siferData[4];
            result[5] = siferData[5];
            result[6] = siferData[6];
            result[8] = siferData[0];
            result[9] = siferData[1];
            result[10] = siferData[2];
            result[11] = siferData[3];

            return result;
        }

        /// <summary>
        /// Handles a card read: flashes the LED and beeps, builds raw data for the matching format,
        /// finds or creates the card, updates the grid filter and saves the card when it changed.
        /// </summary>
        private void OnCardIdentified(object sender, CardIdentifiedEventArgs e)
        {
            // These updates happen before marshalling to the UI thread, so timerCsnCheck sees the
            // CSN as handled without waiting for the queued call.
            this.pendingCsn = "";
            this.lastIdentifiedCsn = e.CSN;
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<CardIdentifiedEventArgs>(this.OnCardIdentified), new object[]{sender, e});
                return;
            }

            this.timerLed.Stop();
            // The read colour is sent with 750 + 100 = 850 as its last field; the timer fires at
            // 750 and sends the idle colour.
            this.timerLed.Interval = cardReadInterval;
            this.timerLed.Start();
            this.siferConnection.SendRaw(String.Format("R{0},{1},{2},{3}", cardReadColour.R, cardReadColour.G, cardReadColour.B, cardReadInterval + 100));
            this.siferConnection.SendRaw("B3720,250,255");

            CardFormat cardFormat = this.siferSiteCodeFormat;
            byte[] rawData = e.RawBytes;

            // Empty raw bytes also count as all zero here, so a read with no data but a CSN takes
            // the CSN path.
            if (!e.RawBytes.Any(value => value != 0) && !string.IsNullOrWhiteSpace(e.CSN)) //Not a Siffer or 88-bit Weigand Card
            {
                if (this.siferDirect88Format == null)
                {
                    var message = TS.TranslateFS("A non-SIFER card was detected, but there are no SIFER Direct 88 Card Formats in the system..\r\nCard Details:\r\n\r\n    CSN: {0}", e.CSN);
                    MessageBox.Show(this, message, TS.Translate("Missing Card Format"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                cardFormat = siferDirect88Format;
                rawData = this.CsnToRawData(e.CSN);
            }
            else if (this.siferSiteCodeFormat != null && rawData.Length > 0)
            {
                rawData = this.ConvertSiferData(rawData);
            }

            SiteKeyword selectedSite = NavigationState.Instance.FocussedSite;

            // When the associated user is in another partition than the focussed site and has a
            // site, the card is created under the user's site.
            if (this.AssociatedUser != null && selectedSite.PartitionID != this.AssociatedUser.Partition && this.AssociatedUser.Site != null)
                selectedSite = this.AssociatedUser.Site;

            var result = ClientContext.ClientSession.Services.UtilityServices.FindOrAddCardByRawData(cardFormat, rawData, selectedSite);
            Card card = result.Item1;
            bool found = false;

            // A returned card with no serial number takes the read CSN and is marked for saving,
            // whatever the find result.
            if (card != null && string.IsNullOrWhiteSpace(card.CardSerialNumber) && !string.IsNullOrWhiteSpace(e.CSN))
            {
                card.CardSerialNumber = e.CSN;
                found = true;
            }
            switch (result.Item2)
            {
                case IXLAVO.Integriti.DbObjects.CredentialBase.FindResult.FoundAndAvailable:
                    this.m_List.MainView.ClearColumnsFilter();
                    found = true;
                    break;
                case IXLAVO.Integriti.DbObjects.CredentialBase.FindResult.NoMatchingTemplates:
                    string templateMessage = TS.TranslateFS("A card was detected, but it does not match any Card Templates.\r\nCard Details:\r\n\r\n    Raw Data: {0}\r\n\r\n    Site Code: {1}\r\n\r\n    Number: {2}\r\n\r\nEnsure there is a Card Template with a matching card format and site code.", HexConverter.ToHex(rawData), e.DataAsSiteCode, e.DataAsCardNumber);
                    MessageBox.Show(this, templateMessage, TS.Translate("Missing Card Template"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                // A new card is narrowed in the grid by number but is saved here only if the CSN
                // step above set found.
                case IXLAVO.Integriti.DbObjects.CredentialBase.FindResult.CreatedNew:
                    this.m_List.MainView.ClearColumnsFilter();
                    this.m_List.MainView.Columns["CardNumber"].FilterInfo = new ColumnFilterInfo(new DevExpress.Data.Filtering.BinaryOperator("CardNumber", card.CardNumber));
                    break;
                case IXLAVO.Integriti.DbObjects.CredentialBase.FindResult.FoundAllocated:
                    string userMessage = TS.TranslateFS("Card Number: {0} ({1})\r\nis marked as '{2}' and allocated to '{3}'.\r\n\r\nClick 'OK' to remove the card from the existing user", card.CardNumber, card.CardType == null ? "" : card.CardType.Name, card.State, card.User == null ? "" : card.User.ToString());
                    // Only OK detaches the card from its user and saves it; Cancel leaves the card
                    // and grid unchanged.
                    if (DialogResult.OK == MessageBox.Show(this, userMessage, TS.Translate("Card belongs to an Existing User"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                    {
                        card.User = null;
                        found = true;
                        this.m_List.MainView.ClearColumnsFilter();
                        this.m_List.MainView.Columns["CardNumber"].FilterInfo = new ColumnFilterInfo(new DevExpress.Data.Filtering.BinaryOperator("CardNumber", card.CardNumber));
                    }
                    break;
            }

            if (found)
            {
                ClientContext.ClientSession.DataServices.SaveEntity(card);
            }
        }

        /// <summary>
        /// Packs hex CSN text into 12 bytes: byte 0 holds the bit count and the CSN bytes fill from
        /// the end in reverse. For example "0A0B0C0D" gives 4 bytes, so result[0] = 32, result[11]
        /// = 0x0A, result[10] = 0x0B, result[9] = 0x0C, result[8] = 0x0D.
        /// </summary>
        private byte[] CsnToRawData(string csn)
        {
            byte[] csnBytes = HexConverter.FromHex(csn);
            byte[] result = new byte[12];
            result[0] = (byte)(csnBytes.Length * 8);
            for (int index = 0; index <= 11; index++)
            {
                if (csnBytes.Length > index)
                    result[result.Length - 1 - index] = csnBytes[index];
            }

            return result;
        }

        private void OnControlLoad(object sender, EventArgs e)
        {
            // A load that arrives before the constructor creates the connection is deferred
            // through loadPending.
            if (this.siferConnection == null)
            {
                this.loadPending = true;
                return;
            }

            if (!DesignMode)
            {
                // Picks the first port both reported by the hardware connection and present on the
                // system; setting EditValue fires ComboBoxComPort_EditValueChanged, which opens
                // it.
                string port = this.siferConnection.GetDetectedPorts().Intersect(SerialPort.GetPortNames()).FirstOrDefault();

                if (!string.IsNullOrEmpty(port))
                {
                    this.ComboBoxComPort.EditValue = port;
                }
            }

            if (this.ParentForm == null)
            {
                return;
            }
            // Without a parent form no closing hook is attached, so the port stays open until
            // something else closes it.
            this.ParentForm.FormClosing += this.ParentForm_FormClosing;
        }

        /// <summary>
        /// Unhooks all three card events before closing so no read is handled against a closing
        /// form.
        /// </summary>
        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.siferConnection != null)
            {
                this.siferConnection.CardIdentifiedEvent -= this.OnCardIdentified;
                this.siferConnection.CardDetectedEvent -= this.OnCardDetected;
                this.siferConnection.CardRemovedEvent -= this.OnCardRemoved;
                this.siferConnection.Close();
            }
        }

        /// <summary>
        /// Rebuilds the port list from the current system ports, which clears it when none exist.
        /// </summary>
        private void btnScanPorts_Click(object sender, EventArgs e)
        {
            if (sender == this.btnScanPorts)
            {
                this.layoutControlItem6.Visibility = LayoutVisibility.Always;
                this.layoutControlItem7.Visibility = LayoutVisibility.Always;
            }
            this.ComboBoxComPort.Properties.Items.Clear();
            foreach (string portName in SerialPort.GetPortNames())
            {
                this.ComboBoxComPort.Properties.Items.Add(new ImageComboBoxItem(portName));
            }
        }

        /// <summary>
        /// Switches to the 2500 ms idle period and sends the idle colour with 2500 * 2 = 5000 as
        /// its last field. Send errors are swallowed so a closed port does not stop the UI timer.
        /// </summary>
        private void timerLed_Tick(object sender, EventArgs e)
        {
            try
            {
                this.timerLed.Interval = idleInterval;
                this.siferConnection.SendRaw(String.Format("R{0},{1},{2},{3}", led2IdleColour.R, led2IdleColour.G, led2IdleColour.B, this.timerLed.Interval * 2));
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Runs from construction at the default timer interval. A CSN still pending after 1.5
        /// seconds is cleared before the prompt, so it is asked about only once.
        /// </summary>
        private void timerCsnCheck_Tick(object sender, EventArgs e)
        {
            if (this.pendingCsn.Length > 0 && this.pendingCsnTime + TimeSpan.FromSeconds(1.5) < DateTime.UtcNow)
            {
                this.pendingCsnTime = DateTime.MinValue;
                string csn = this.pendingCsn;
                this.pendingCsn = "";

                string message = TS.TranslateFS("An unidentifiable non-SIFER card was detected, \r\nCard Details:\r\n\r\n    CSN: {0}\r\n\r\n Enroll this card as a CSN credential?", csn);
                if(DialogResult.Yes == MessageBox.Show(this, message, TS.Translate("Missing Card Format"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    CardIdentifiedEventArgs args = new CardIdentifiedEventArgs { CSN = csn, SiferData = "" };
                    // Yes feeds the CSN through the same identification path as a hardware read.
                    OnCardIdentified(null, args);
                }
            }
        }
        /// <summary>
        /// Opens the technical portal address through the shell's default handler.
        /// </summary>
        private void lnkDriverHint_Click(object sender, EventArgs e)
        {
            Process.Start("https://vendor-portal.example/Technical-Portal");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the driver hint rows start visible only in layout customization until
        /// the scan button is clicked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiferStationAcquireControl));
            this.ComboBoxComPort = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.lnkDriverHint = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.lblDriverHint = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lblInstructions = new DevExpress.XtraEditors.LabelControl();
            this.labelError = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnScanPorts = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.timerLed = new System.Windows.Forms.Timer(this.components);
            this.timerCsnCheck = new System.Windows.Forms.Timer(this.components);
            this.m_List = new EntityGrid();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ComboBoxComPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // ComboBoxComPort
            // 
            this.ComboBoxComPort.Location = new System.Drawing.Point(184, 7);
            this.ComboBoxComPort.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ComboBoxComPort.Name = "ComboBoxComPort";
            this.ComboBoxComPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ComboBoxComPort.Size = new System.Drawing.Size(463, 26);
            this.ComboBoxComPort.StyleController = this.layoutControl1;
            this.ComboBoxComPort.TabIndex = 0;
            this.ComboBoxComPort.ToolTip = "Select Com port which console reader is connected to.";
            this.ComboBoxComPort.EditValueChanged += new System.EventHandler(this.ComboBoxComPort_EditValueChanged);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.lnkDriverHint);
            this.layoutControl1.Controls.Add(this.lblDriverHint);
            this.layoutControl1.Controls.Add(this.panelControl1);
            this.layoutControl1.Controls.Add(this.m_List);
            this.layoutControl1.Controls.Add(this.labelControl2);
            this.layoutControl1.Controls.Add(this.btnScanPorts);
            this.layoutControl1.Controls.Add(this.ComboBoxComPort);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(1244, 541);
            this.layoutControl1.TabIndex = 8;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // lnkDriverHint
            // 
            this.lnkDriverHint.Location = new System.Drawing.Point(7, 70);
            this.lnkDriverHint.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.lnkDriverHint.Name = "lnkDriverHint";
            this.lnkDriverHint.Size = new System.Drawing.Size(112, 19);
            this.lnkDriverHint.StyleController = this.layoutControl1;
            this.lnkDriverHint.TabIndex = 11;
            this.lnkDriverHint.Text = TS.Translate("Technical Portal");
            this.lnkDriverHint.Click += new System.EventHandler(this.lnkDriverHint_Click);
            // 
            // lblDriverHint
            // 
            this.lblDriverHint.Location = new System.Drawing.Point(7, 49);
            this.lblDriverHint.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.lblDriverHint.Name = "lblDriverHint";
            this.lblDriverHint.Size = new System.Drawing.Size(1092, 19);
            this.lblDriverHint.StyleController = this.layoutControl1;
            this.lblDriverHint.TabIndex = 10;
            this.lblDriverHint.Text = TS.Translate("If the SIFER station is not appearing, please ensure that the driver has been installed. This is available on the Technical Portal on the Northwind Systems website.");
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.lblInstructions);
            this.panelControl1.Controls.Add(this.labelError);
            this.panelControl1.Location = new System.Drawing.Point(700, 7);
            this.panelControl1.MinimumSize = new System.Drawing.Size(0, 40);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(537, 40);
            this.panelControl1.TabIndex = 9;
            // 
            // lblInstructions
            // 
            this.lblInstructions.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Appearance.Options.UseFont = true;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(286, 39);
            this.lblInstructions.TabIndex = 5;
            this.lblInstructions.Text = TS.Translate("Instructions go here");
            this.lblInstructions.Visible = false;
            // 
            // labelError
            // 
            this.labelError.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelError.Appearance.ForeColor = System.Drawing.Color.Red;
            this.labelError.Appearance.Options.UseFont = true;
            this.labelError.Appearance.Options.UseForeColor = true;
            this.labelError.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelError.Location = new System.Drawing.Point(0, 0);
            this.labelError.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(382, 29);
            this.labelError.TabIndex = 4;
            this.labelError.Text = TS.Translate("Com port open error text goes here");
            this.labelError.Visible = false;
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Location = new System.Drawing.Point(7, 495);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(385, 39);
            this.labelControl2.StyleController = this.layoutControl1;
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = TS.Translate("Click card number to select");
            // 
            // btnScanPorts
            // 
            this.btnScanPorts.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnScanPorts.ImageOptions.Image")));
            this.btnScanPorts.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnScanPorts.Location = new System.Drawing.Point(649, 7);
            this.btnScanPorts.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnScanPorts.Name = "btnScanPorts";
            this.btnScanPorts.Size = new System.Drawing.Size(49, 32);
            this.btnScanPorts.StyleController = this.layoutControl1;
            this.btnScanPorts.TabIndex = 7;
            this.btnScanPorts.ToolTip = "Scan for new COM ports";
            this.btnScanPorts.Click += new System.EventHandler(this.btnScanPorts_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 5;
            this.layoutControlGroup1.Size = new System.Drawing.Size(1244, 541);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ComboBoxComPort;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(642, 42);
            this.layoutControlItem1.Text = TS.Translate("SIFER Station Com Port:");
            this.layoutControlItem1.TextSize = new System.Drawing.Size(174, 19);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnScanPorts;
            this.layoutControlItem2.Location = new System.Drawing.Point(642, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(51, 42);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.labelControl2;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 488);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(1232, 41);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.panelControl1;
            this.layoutControlItem5.Location = new System.Drawing.Point(693, 0);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(539, 42);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.lblDriverHint;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 42);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(1232, 21);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            this.layoutControlItem6.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.lnkDriverHint;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 63);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(1232, 21);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            this.layoutControlItem7.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
            // 
            // timerLed
            // 
            this.timerLed.Interval = 750;
            this.timerLed.Tick += new System.EventHandler(this.timerLed_Tick);
            // 
            // timerCsnCheck
            // 
            this.timerCsnCheck.Enabled = true;
            this.timerCsnCheck.Tick += new System.EventHandler(this.timerCsnCheck_Tick);
            // 
            // m_List
            // 
            this.m_List.RefreshType = IXLAVO.Integriti.SharedTypes.RPCInterfaces.EntityRefreshTypes.None;
            this.m_List.AllowFilter = true;
            this.m_List.AllowModifyColumns = true;
            this.m_List.AllowSort = true;
            this.m_List.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_List.ListEmptyText = null;
            this.m_List.Location = new System.Drawing.Point(7, 91);
            this.m_List.Margin = new System.Windows.Forms.Padding(6);
            this.m_List.Name = "m_List";
            this.m_List.AutoLoad = true;
            this.m_List.Size = new System.Drawing.Size(1230, 402);
            this.m_List.TabIndex = 6;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.m_List;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 84);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(1232, 404);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // SiferStationAcquireControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ctlSiferStationAcquire";
            this.Size = new System.Drawing.Size(1244, 541);
            this.Load += new System.EventHandler(this.OnControlLoad);
            ((System.ComponentModel.ISupportInitialize)(this.ComboBoxComPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            this.layoutControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
