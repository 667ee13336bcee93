/*
 * Ends visitor visits when visitor cards are scanned, with three input sources on separate tabs: a
 * door that the server watches for this host (EndVisit), a console card reader on a serial port
 * (ConsoleReaderConnection), and a station driven through SiferHardwareConnection. Each tab's
 * Shown handler turns on its own source and turns off the other two. Scans from either serial
 * source are resolved to a Card by FindOrAddCardByRawData and, when a usable card comes back,
 * handed to this_VisitorScannedIntegritiCard. That method checks out the visitor's open visit, or
 * detaches the card from its user when there is no open visit. The selections are restored from
 * the current user's registry when the visitor list loads and saved when the form closes, and
 * cleanupForm releases the server registration and both connections.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using Microsoft.Win32;
using SIFERHardwareInterface;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    /// <summary>
    /// Dialog for ending visits by scanning the visitors' cards.
    /// </summary>
    public partial class EndVisitForm : XtraForm
    {
        /// <summary>
        /// Configuration whose ID scopes both the visitor list query and every EndVisit
        /// registration sent to the server.
        /// </summary>
        private readonly VisitorManagementConfiguration mcVisit;
        /// <summary>
        /// Also used as the timer interval after a scan; the flash command adds 100, so the reader
        /// LED is told to flash for 850 ms and the timer resets it after 750 ms.
        /// </summary>
        private static readonly int responseTimeRedMilliseconds = 750; // How long the reader LED flashes for after a card is read
        /// <summary>
        /// testColorTimer_Tick switches the interval to this value and doubles it for the LED
        /// duration, so the idle colour is resent every 2500 ms with a 5000 ms duration.
        /// </summary>
        private static readonly int responseTimeBlueMilliseconds = 2500; // Interval for refreshing the idle reader LED
        private static readonly Color FlashColourIdle = Color.MediumBlue; // used when resetting the reader LEDs
        private static readonly Color FlashColourActive = Color.Gray; // idle colour of the first reader LED
        private static readonly Color FlashColourWaiting = Color.Lime; // flashed when a card is read

        // Card related Fields for SIFER version
        private string cardLast = "";
        /// <summary>
        /// CSN of a card that was detected or removed but not yet identified; an empty string means
        /// nothing is pending, and HardwareConnection_CardIdentifiedEvent clears it so only
        /// unidentified cards reach the prompt in timerClearBackupCardRead_Tick.
        /// </summary>
        private string cardLastNonSifer = "";
        /// <summary>
        /// UTC time when cardLastNonSifer was last set; the prompt waits until 1.5 seconds have
        /// passed since this time.
        /// </summary>
        private DateTime cardLastReadTime = DateTime.MinValue;

        /// <summary>
        /// Registry value names written under RegistryKeys.IntegritiPath in HKEY_CURRENT_USER, so
        /// each Windows user gets their own remembered selections.
        /// </summary>
        private const string RegistryKeyLastUsedReaderDeviceVisitorManagement = "LastUsedReaderDeviceVisitorManagement";
        private const string RegistryKeyLastUsedDirectionReaderDeviceVisitorManagement = "LastUsedDirectionReaderDeviceVisitorManagement";
        private const string RegistryKeyLastUsedComPortVisitorManagement = "LastUsedComPortVisitorManagement";

        /// <summary>
        /// Stored values are only ever overwritten, never deleted, so clearing a selection keeps
        /// the previous saved value.
        /// </summary>
        private const string RegistryKeyLastUsedCardFormatVisitorManagement = "LastUsedCardFormatVisitorManagement";
        private const string RegistryKeyLastUsedSiferComPortVisitorManagement = "LastUsedSiferComPortVisitorManagement";

        /// <summary>
        /// This is the host Name form the client we want to clear
        /// </summary>
        private readonly string hostName;

        /// <summary>
        /// Serial console reader connection; it is replaced whenever the console reader COM port
        /// changes, and cleanupForm sets it to null.
        /// </summary>
        private ConsoleReaderConnection visitorManagerReaderPollService;

        /// <summary>
        /// The user associated with the card when the visitor enrolled.
        /// </summary>
        public User AssociatedUser { get; internal set; }

        // Sifer vars
        private SiferHardwareConnection visitorConnection;

        private CardFormat siferCardFormat; // the SIFER site code card format
        private CardFormat integritiCardFormat; // the Direct88 card format used for non-SIFER cards
        /// <summary>
        /// Set when FrmVisitorManagement_ReaderConnect runs before visitorConnection exists, so
        /// initSiferConnection can auto-select a port once the connection is created.
        /// </summary>
        private bool pendingConnectionOnShown;

        /// <summary>
        /// InitializeComponent must run first, because the controls it creates are used right away
        /// to set the instruction text.
        /// </summary>
        public EndVisitForm(VisitorManagementConfiguration visitorConfig)
        {
            InitializeComponent();

            mcVisit = visitorConfig;
            // The host name identifies this client to the server in EndVisit and CloseEndVisit, so
            // only this workstation's registration is affected.
            hostName = Util.GetHostName();
            lblInstructions.Text = TS.Translate(@"Please Select Relevant Card Reader and Scan Visitor Cards to Check them out. Visitors that still have cards will be displayed below.");
        }

        /// <summary>
        /// Shows the dialog modally and disposes it when it closes; the visitor configuration
        /// decides which visits are listed and ended.
        /// </summary>
        public static void ShowForm(VisitorManagementConfiguration visitorConfig)
        {
            using (EndVisitForm frm = new EndVisitForm(visitorConfig))
            {
                frm.ShowDialog();
            };
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            // The result is set before Close so that ShowDialog returns OK to the caller.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
            saveDoorDirectionAndReaderSettings();
            cleanupForm();
        }

        /// <summary>
        /// Runs for every way of closing the form, including the title bar, so settings are saved
        /// and connections released even without the Done button.
        /// </summary>
        void FrmEndVisit_FormClosing(object sender, FormClosingEventArgs e)
        {
            saveDoorDirectionAndReaderSettings();
            cleanupForm();
        }

        /// <summary>
        /// Releases resources in this order: the server-side door registration for this host, then
        /// the serial station connection, then the console reader handler and connection.
        /// visitorManagerReaderPollService is set to null afterwards so a second call skips it.
        /// </summary>
        private void cleanupForm()
        {
            ClientContext.ClientSession.Services.VisitorManagementServices.CloseEndVisit(hostName);
            closeSiferConnection();
            detachConsoleReader();
            if (visitorManagerReaderPollService != null)
            {
                visitorManagerReaderPollService.Cleanup();
                visitorManagerReaderPollService = null;
            }
        }

        private void FrmEndVisit_Load(object sender, EventArgs e)
        {
            // Fills the direction combo from the DoorDirection enum, which gives the restored or
            // default direction values items to match.
            ActionHelpers.PopulateEnumItems(imageComboBoxEditReaderDirection.Properties, typeof(VisitorManagementConfiguration.DoorDirection));
        }

        private void ctlEntityListEndVisitors_Load(object sender, EventArgs e)
        {
            // In the designer there is no client session, so the setup that queries the server is
            // skipped.
            if (DesignMode)
            {
                return;
            }
            // Direction stays disabled until a door is chosen;
            // irHyperlinkEditSelectDoor_EditValueChanged turns it back on.
            imageComboBoxEditReaderDirection.Enabled = false;
            ctlEntityListEndVisitors_Setup();
        }

        private void ctlEntityListEndVisitors_Setup()
        {
            // Restoring settings sets editor values, which fires their EditValueChanged handlers
            // (for example, opening the console reader port) before startEndVisit registers the
            // restored door.
            loadDoorDirectionAndReaderSettings();
            startEndVisit();

            // Display the list of visitors that have not checked out.
            var query = Filter.And(Filter.Equal("IsVisitor", true),
                    Filter.CollectionContains("Cards", Filter.Subquery(typeof(Card), "ID").Where(Filter.AnyOf("State", CredentialBase.ActiveCredentialStates))),
                    Filter.AnyOf("ID", Filter.Subquery(typeof(VisitorManagerVisit), "Visitor")
                        .Where(Filter.Equal("AssociatedVisitConfiguration", mcVisit.ID))));

            // The query selects users who are visitors, who still hold at least one card in an
            // active credential state, and who appear as the visitor on any visit of this
            // configuration. A visitor drops off the list once none of their cards is active.
            this.ctlEntityListEndVisitors.ApplyItemPermissions(new App.Grid.ListQuery(typeof(User), query));
            string[] gridViewColsToShow = { "Name" };

            // Every column is hidden first and then only the ones named in gridViewColsToShow are
            // shown again, so a column added to the layout stays hidden unless it is added to that
            // array.
            var gridView = this.ctlEntityListEndVisitors.Grid;

            // Hide the columns we don't need
            foreach (DevExpress.XtraGrid.Columns.GridColumn col in gridView.Columns)
            {
                col.Visible = false;
            }

            // Display the columns we do need
            foreach (DevExpress.XtraGrid.Columns.GridColumn col in gridView.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Where(col =>
                gridViewColsToShow.Any(c => c.Equals(col.FieldName))))
            {
                col.Visible = true;
            }

        }

        /// <summary>
        /// Ends a visit for a scanned card. Cards with no user are ignored. Otherwise the first
        /// visit for that user with a check-in time and no check-out time is checked out under the
        /// current operator. If no open visit exists, the card is detached from the user instead.
        /// </summary>
        private void this_VisitorScannedIntegritiCard(Card card)
        {
            // We want to find out which visit record is associated with this card number
            if (card.User is null)
            {
                // The card doesn't have a visitor associated with it.
                return;
            }

            // First find the open visitor visit that has the given visitor
            var query = Filter.And(Filter.IsNull("CheckOutTime"),
                                   Filter.IsNotNull("CheckInTime"),
                                   Filter.Equal("Visitor.ID", card.User.ID));

            // FirstResult picks one visit; if a visitor has several open visits, one scan checks
            // out only that one.
            VisitorManagerVisit visit = ClientContext.ClientSession.DataServices.CreateQuery<VisitorManagerVisit>().Where(query).FirstResult();

            Operator currentOperator = ClientContext.ClientSession.CurrentOperator;

            if (visit != null && visit != null)
            {
                ClientContext.ClientSession.Services.VisitorManagementServices.CheckOut(visit.ID, currentOperator.ID);
            }
            else
            {
                SendVisitorEndRequestToServer(card);
            }
        }


        /// <summary>
        /// Removes the card from the user's Cards collection and clears the card's user, then saves
        /// the user only when change tracking reports a difference. A card with no user is left
        /// untouched.
        /// </summary>
        private void SendVisitorEndRequestToServer(Card card)
        {
            User user = card.User;
            if (user != null)
            {
                user.Cards.Remove(card);
                card.User = null;

                if (user.GetChanges().HasChanges)
                {
                    ClientContext.ClientSession.DataServices.SaveEntity(user);
                }
            }
        }

        /// <summary>
        /// Each setting is saved only when it holds a usable value: the door must be a Door and the
        /// direction must parse as DoorDirection. The console reader COM port and card format are
        /// written only when both editors hold values, and each Sifer COM port must be non-blank.
        /// </summary>
        private void saveDoorDirectionAndReaderSettings()
        {

            VisitorManagementConfiguration.DoorDirection direction;
            // EditValue may be an enum value, a string or null; Convert.ToString turns null into
            // an empty string, which does not parse, so no direction is saved.
            bool doorDirectionIsEnum = Enum.TryParse(Convert.ToString(imageComboBoxEditReaderDirection.EditValue), out direction);

            // Last Selected Reader device
            if (irHyperlinkEditSelectDoor.EditValue is Door controllerSelected)
            {
                if (controllerSelected != null)
                {
                    RegistryHelper.SetValue(Registry.CurrentUser, RegistryKeys.IntegritiPath, RegistryKeyLastUsedReaderDeviceVisitorManagement, controllerSelected.ID.ToString());
                }
            }

            // Last Selected Direction
            if (doorDirectionIsEnum)
            {
                RegistryHelper.SetValue(Registry.CurrentUser, RegistryKeys.IntegritiPath, RegistryKeyLastUsedDirectionReaderDeviceVisitorManagement, direction.ToString());
            }

            // The card format check sits inside the COM port check, so a card format chosen
            // without a port is not remembered.
            if (imageComboBoxEditComPort.EditValue is string strComPort)
            {
                if (irHyperlinkEditCardFormat.EditValue is CardFormat cardFormatSelected)
                {
                    // Last Used Comm port
                    if (!string.IsNullOrWhiteSpace(strComPort))
                    {
                        RegistryHelper.SetValue(Registry.CurrentUser, RegistryKeys.IntegritiPath, RegistryKeyLastUsedComPortVisitorManagement, strComPort);
                    }

                    // Last Used Card Format
                    if (cardFormatSelected != null)
                    {
                        RegistryHelper.SetValue(Registry.CurrentUser, RegistryKeys.IntegritiPath, RegistryKeyLastUsedCardFormatVisitorManagement, cardFormatSelected.ID.ToString());
                    }
                }
            }

            // ComboBoxComPortSifer
            if (ComboBoxComPortSifer.EditValue is string siferComPort)
            {
                if (!string.IsNullOrWhiteSpace(siferComPort))
                {
                    RegistryHelper.SetValue(Registry.CurrentUser, RegistryKeys.IntegritiPath, RegistryKeyLastUsedSiferComPortVisitorManagement, siferComPort);
                }
            }
        }

        /// <summary>
        /// Settings are restored in a fixed order and each one that is present reselects its tab,
        /// so the last one found decides the opening tab. If a door, a console port and a Sifer
        /// port are all stored, the form opens on the Sifer tab.
        /// </summary>
        private void loadDoorDirectionAndReaderSettings()
        {
            try
            {
                // Load Last Selected Reader Device
                if (RegistryHelper.TryGetValue(Registry.CurrentUser, RegistryKeys.IntegritiPath, RegistryKeyLastUsedReaderDeviceVisitorManagement, out object lastUsedDeviceIDObj)
                    && lastUsedDeviceIDObj != null
                    && long.TryParse((string)lastUsedDeviceIDObj, out long deviceID))
                {
                    // A stored ID for a door that no longer exists gives null; the door's
                    // EditValueChanged handler then returns without enabling the direction.
                    Door reader = ClientContext.ClientSession.DataServices.CreateQuery<Door>().Where(Filter.Equal("ID", deviceID)).FirstResult();

                    irHyperlinkEditSelectDoor.EditValue = reader;
                    tabbedControlGroup1.SelectedTabPage = layoutControlGroup1; // Show the tab dealing with door selection

                }

                // Last Selected Direction
                if (RegistryHelper.TryGetValue(Registry.CurrentUser, RegistryKeys.IntegritiPath, RegistryKeyLastUsedDirectionReaderDeviceVisitorManagement, out object lastUsedDirectionObj)
                    && lastUsedDirectionObj != null
                    && Enum.TryParse((string)lastUsedDirectionObj, out VisitorManagementConfiguration.DoorDirection direction))
                {
                    imageComboBoxEditReaderDirection.EditValue = direction;
                }

                // Last Used Com port
                if (RegistryHelper.TryGetValue(Registry.CurrentUser, RegistryKeys.IntegritiPath, RegistryKeyLastUsedComPortVisitorManagement, out object lastUsedPortObj) 
                    && lastUsedPortObj != null && !string.IsNullOrWhiteSpace((string)lastUsedPortObj))
                {
                    // Setting the port raises imageComboBoxEditComPort_EditValueChanged, which
                    // opens a ConsoleReaderConnection on it straight away.
                    imageComboBoxEditComPort.EditValue = (string)lastUsedPortObj;
                    tabbedControlGroup1.SelectedTabPage = layoutControlGroup2; // Show the tab dealing with the console reader
                }

                // Last Used Card Format
                if (RegistryHelper.TryGetValue(Registry.CurrentUser, RegistryKeys.IntegritiPath, RegistryKeyLastUsedCardFormatVisitorManagement, out object lastUsedCardFormatObj)
                    && lastUsedCardFormatObj != null
                    && long.TryParse((string)lastUsedCardFormatObj, out long cardFormatID))
                {
                    CardFormat cardFormat = ClientContext.ClientSession.DataServices.CreateQuery<CardFormat>().Where(Filter.Equal("ID", cardFormatID)).FirstResult();

                    irHyperlinkEditCardFormat.EditValue = cardFormat;
                }

                // Last Used Sifer Station Com Port
                if (RegistryHelper.TryGetValue(Registry.CurrentUser, RegistryKeys.IntegritiPath, RegistryKeyLastUsedSiferComPortVisitorManagement, out object lastUsedSiferPortObj)
                    && lastUsedSiferPortObj != null && !string.IsNullOrWhiteSpace((string)lastUsedSiferPortObj))
                {
                    ComboBoxComPortSifer.EditValue = (string)lastUsedSiferPortObj;
                    tabbedControlGroup1.SelectedTabPage = layoutControlGroup3; // Show the tab dealing with SIFER settings
                }

            }
            catch (System.Exception)
            {
                // Most likely unable to access registry value for whatever reason, or perhaps the settings haven't been saved before, either way, restore nothing.
            }
        }

        /// <summary>
        /// Console reader tab: card events from the serial reader are handled here, while the Sifer
        /// station and the server-side door registration are shut off.
        /// </summary>
        private void layoutControlGroup2_Shown(object sender, EventArgs e)
        {
            attachConsoleReader();
            closeSiferConnection();
            closeEndVisit();
        }

        /// <summary>
        /// Door tab: the server is told to watch the selected door, and the two serial sources stop
        /// delivering cards to this form.
        /// </summary>
        private void layoutControlGroup1_Shown(object sender, EventArgs e)
        {
            startEndVisit();
            detachConsoleReader();
            closeSiferConnection();
        }

        /// <summary>
        /// Sifer tab: a new station connection is built and connected, while the console reader and
        /// the door registration are shut off.
        /// </summary>
        private void layoutControlGroup3_Shown(object sender, EventArgs e)
        {
            initSiferConnection();
            detachConsoleReader();
            closeEndVisit();
        }

        private void irHyperlinkEditSelectDoor_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            HyperLinkEdit edit = (HyperLinkEdit)sender;
            // The chosen door, or null when the selection dialog is cancelled, replaces the
            // current value. That raises irHyperlinkEditSelectDoor_EditValueChanged.
            Door door = FindEntityForm.SelectObject<Door>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
            edit.EditValue = door;
        }

        private void irHyperlinkEditSelectDoor_EditValueChanged(object sender, EventArgs e)
        {
            if ((Door)irHyperlinkEditSelectDoor.EditValue == null)
            {
                return;
            }

            imageComboBoxEditReaderDirection.Enabled = true;
            // A newly chosen door defaults to the In direction. Setting that value also triggers
            // startEndVisit through the direction's change handler, before the explicit call
            // below.
            if (imageComboBoxEditReaderDirection.EditValue == null)
            {
                imageComboBoxEditReaderDirection.EditValue = VisitorManagementConfiguration.DoorDirection.In;
            }
            startEndVisit();
        }

        private void imageComboBoxEditReaderDirection_EditValueChanged(object sender, EventArgs e)
        {
            startEndVisit();
        }

        /// <summary>
        /// Does nothing unless the direction parses as DoorDirection and a Door is selected.
        /// Otherwise it closes this host's existing registration and then registers the
        /// configuration, door and direction.
        /// </summary>
        private void startEndVisit()
        {
            // Tell the server which door and direction to end visits at for this client.
            if (Enum.TryParse(imageComboBoxEditReaderDirection?.EditValue?.ToString(), out VisitorManagementConfiguration.DoorDirection direction)
                && irHyperlinkEditSelectDoor.EditValue is Door door)
            {
                ClientContext.ClientSession.Services.VisitorManagementServices.CloseEndVisit(hostName);
                ClientContext.ClientSession.Services.VisitorManagementServices.EndVisit(mcVisit.ID, door.ID, direction, hostName);
            }
        }

        private void closeEndVisit()
        {
            ClientContext.ClientSession.Services.VisitorManagementServices.CloseEndVisit(hostName);
        }

        /// <summary>
        /// Rebuilds the port list from the ports present now; the current EditValue is not changed
        /// here.
        /// </summary>
        private void btnScanPorts_Click(object sender, EventArgs e)
        {
            imageComboBoxEditComPort.Properties.Items.Clear();

            foreach (string port in SerialPort.GetPortNames())
            {
                imageComboBoxEditComPort.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(port));
            }
        }

        /// <summary>
        /// The previous connection is cleaned up before a new one is opened. Clearing the value
        /// leaves no new connection, although the field still refers to the old cleaned-up one.
        /// </summary>
        private void imageComboBoxEditComPort_EditValueChanged(object sender, EventArgs e)
        {
            if (visitorManagerReaderPollService != null)
            {
                visitorManagerReaderPollService.Cleanup();
            }

            if (imageComboBoxEditComPort.EditValue is null)
            {
                return;
            }

            visitorManagerReaderPollService = new ConsoleReaderConnection(imageComboBoxEditComPort.EditValue.ToString());
            visitorManagerReaderPollService.CardDataReceived += visitorManagerReaderPollService_CardDataReceived;
        }

        private void irHyperlinkEditCardFormat_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // A cancelled selection returns null, which keeps the previous format.
            CardFormat cardFormat = FindEntityForm.SelectObject<CardFormat>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
            if (cardFormat != null)
            {
                irHyperlinkEditCardFormat.EditValue = cardFormat;
            }
        }

        /// <summary>
        /// Reader events can arrive off the UI thread, so the handler re-posts itself with
        /// BeginInvoke and runs the lookup on the UI thread. Without a selected card format the raw
        /// bytes are sent unchanged with a null format.
        /// </summary>
        private void visitorManagerReaderPollService_CardDataReceived(object sender, CardDataReceivedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<CardDataReceivedEventArgs>(visitorManagerReaderPollService_CardDataReceived), sender, e);
                return;
            }

            CardFormat cardFormat = irHyperlinkEditCardFormat.EditValue as CardFormat;
            byte[] cardData = e.CardData;
            if (cardFormat != null)
            {
                cardData = cardFormat.MangleCardData(cardData);
            }

            SiteKeyword site = NavigationState.Instance.FocussedSite;
            // Only Item1 of the result is used, so any card returned is checked out, unlike the
            // Sifer path, which acts only on FoundAllocated.
            Card card = ClientContext.ClientSession.Services.UtilityServices.FindOrAddCardByRawData(cardFormat, cardData, site).Item1;
            if (card != null)
            {
                this_VisitorScannedIntegritiCard(card);
            }
        }

        /// <summary>
        /// Unsubscribing first keeps the handler attached only once, even if the tab is shown
        /// repeatedly or the port handler has already subscribed.
        /// </summary>
        private void attachConsoleReader()
        {
            if (visitorManagerReaderPollService != null)
            {
                visitorManagerReaderPollService.CardDataReceived -= visitorManagerReaderPollService_CardDataReceived;
                visitorManagerReaderPollService.CardDataReceived += visitorManagerReaderPollService_CardDataReceived;
            }
        }

        private void detachConsoleReader()
        {
            if (visitorManagerReaderPollService != null)
            {
                visitorManagerReaderPollService.CardDataReceived -= visitorManagerReaderPollService_CardDataReceived;
            }
        }

        /// <summary>
        /// Picks the site code format from the CardTypes.SiferSiteCode formats in the focused
        /// site's partition, or the first one overall when no site is focused. It then picks the
        /// first CardTypes.SiferDirect format with no partition filter, creates a fresh connection,
        /// wires its events, rescans ports and connects to the selected port.
        /// </summary>
        private void initSiferConnection()
        {
            SiteKeyword site = NavigationState.Instance.FocussedSite;
            // Site defaults come from site ID 1 when no site is focused; they are used only to
            // break a tie between several site code formats.
            var siteDefaults = ClientContext.ClientSession.GetSiteDefaults(site != null ? site.ID : 1);
            List<CardFormat> siferFormats = ClientContext.ClientSession.DataServices.Query<CardFormat>().Where(o => o.CardType == CardTypes.SiferSiteCode).ToList();

            // remove any site card formats from another partition
            if (site != null)
            {
                siferFormats.RemoveAll(o => Util.IsObjectForAnotherPartition(o, site.PartitionID));
            }

            siferCardFormat = siferFormats.FirstOrDefault();
            integritiCardFormat = ClientContext.ClientSession.DataServices.Query<CardFormat>().Where(o => o.CardType == CardTypes.SiferDirect).FirstOrDefault();
            if (!siferFormats.Any())
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(this.ParentForm, TS.Translate("There are no SIFER Site code card formats defined.\r\n\r\nAsk your administrator to ensure a SIFER site code card format exists, and that you have permission to view it."), TS.Translate(@"Card Format Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (siferFormats.Count > 1)
            {
                // Warn the user that they should only have 1 Sifer site code card format.
                DevExpress.XtraEditors.XtraMessageBox.Show(this.ParentForm, TS.Translate("There is more than 1 SIFER Site code card formats defined.\r\n\r\nAsk your administrator to ensure there is only 1 SIFER site code card format in the system."), TS.Translate(@"Card Format Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // With several formats the first one stays selected unless the site default format
                // is among them. For example, formats with IDs 5 and 9 and a site default of 9
                // give format 9.
                var card = siteDefaults.CardFormat.Value == null ? null : siferFormats.Find(o => o.ID == siteDefaults.CardFormat.Value.ID);
                if (card != null)
                {
                    siferCardFormat = card;
                }
            }


            // Init SIFER connection.
            visitorConnection = new SiferHardwareConnection();
            visitorConnection.CardIdentifiedEvent += HardwareConnection_CardIdentifiedEvent;
            visitorConnection.CardDetectedEvent += HardwareConnection_CardDetectedEvent;
            visitorConnection.CardRemovedEvent += HardwareConnection_CardRemovedEvent;

            btnScanPortsSifer_Click(null, null); // Scan for com ports
            // Called directly because setting the port earlier, while visitorConnection was null,
            // made the handler return without connecting.
            ComboBoxComPortSifer_EditValueChanged(null, null); // Connect to the selected com port
            if (pendingConnectionOnShown)
            {
                FrmVisitorManagement_ReaderConnect(null, null);
            }
        }

        /// <summary>
        /// Unwires all three events before closing, so a late event from the device does not reach
        /// this form. The field keeps the closed instance.
        /// </summary>
        private void closeSiferConnection()
        {
            if (visitorConnection != null)
            {
                visitorConnection.CardIdentifiedEvent -= HardwareConnection_CardIdentifiedEvent;
                visitorConnection.CardDetectedEvent -= HardwareConnection_CardDetectedEvent;
                visitorConnection.CardRemovedEvent -= HardwareConnection_CardRemovedEvent;
                visitorConnection.Close();
            }
        }

        private void HardwareConnection_CardRemovedEvent(object sender, CardRemovedEventArgs e)
        {
            // A card removed after being identified has the same CSN as cardLast and does not
            // start the unidentified-card timeout.
            if (!String.IsNullOrWhiteSpace(e.CSN) && cardLast != e.CSN)
            {
                cardLastNonSifer = e.CSN;
                cardLastReadTime = DateTime.UtcNow;
            }
        }

        private void HardwareConnection_CardDetectedEvent(object sender, CardDetectedEventArgs e)
        {
            // Every detection starts the 1.5 second window; the identification event clears it if
            // the card is recognised.
            cardLastNonSifer = e.CSN;
            cardLastReadTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Needs visitorConnection, so it has no effect before the Sifer tab has been shown. The
        /// feedback label is shown empty when no port is selected, and hidden if the port fails to
        /// open.
        /// </summary>
        private void ComboBoxComPortSifer_EditValueChanged(object sender, EventArgs e)
        {
            if (visitorConnection is null)
            {
                return;
            }

            labelfeedback.Visible = true;
            labelfeedback.Text = "";

            if (ComboBoxComPortSifer.EditValue is null)
            {
                return;
            }

            testColorTimer.Stop();

            labelfeedback.Text = TS.Translate("Connecting to Console Reader...");

            visitorConnection.Open(ComboBoxComPortSifer.EditValue.ToString());
            labelfeedback.Visible = visitorConnection.IsOpen;

            // Sets the idle colour of both LEDs and the volume in one batch, passing 50 as
            // SendRaw's second argument.
            visitorConnection.SendRaw(new [] { String.Format("LED1IDLE {0},{1},{2}", FlashColourActive.R, FlashColourActive.G, FlashColourActive.B), 
                                               String.Format("LED2IDLE {0},{1},{2}", FlashColourIdle.R, FlashColourIdle.G, FlashColourIdle.B), "VOLUME 255" }, 50);
            // A 50 ms interval makes the first tick come almost at once; that tick switches to the
            // 2500 ms idle refresh.
            testColorTimer.Interval = 50;
            testColorTimer.Start();
            labelfeedback.Text = TS.Translate("Badge / Swipe Card Now...");
        }

        // 3 bytes - site code
        // 4 bytes - card number
        private byte[] Direct88Data(byte[] incomingBytes)
        {
            // Builds a 12-byte record: result[0] is fixed at 0x38, incoming bytes 4–6 go to
            // positions 4–6 and bytes 0–3 to positions 8–11, and positions 1–3 and 7 stay zero.
            // The input must be at least 7 bytes long.
            byte[] result = new byte[12];
            Array.Clear(result, 0, result.Length);

            result[0] = 0x38;
            result[4] = incomingBytes[4];
            result[5] = incomingBytes[5];
            result[6] = incomingBytes[6];
            result[8] = incomingBytes[0];
            result[9] = incomingBytes[1];
            result[10] = incomingBytes[2];
            result[11] = incomingBytes[3];
            return result;
        }

        /// <summary>
        /// The CSN fields are updated before the thread check, so the pending non-Sifer CSN is
        /// cleared even while this call is being re-posted to the UI thread. The second, UI-thread
        /// pass sets them again with the same values.
        /// </summary>
        private void HardwareConnection_CardIdentifiedEvent(object sender, CardIdentifiedEventArgs e)
        {
            cardLastNonSifer = "";
            cardLast = e.CSN;
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<CardIdentifiedEventArgs>(HardwareConnection_CardIdentifiedEvent), sender, e);
                return;
            }

            testColorTimer.Stop();

            testColorTimer.Interval = responseTimeRedMilliseconds;
            testColorTimer.Start();

            // Flash the reader when card scanned
            visitorConnection.SendRaw(String.Format("R{0},{1},{2},{3}", FlashColourWaiting.R, FlashColourWaiting.G, FlashColourWaiting.B, responseTimeRedMilliseconds + 100));
            // Make the beep sound
            visitorConnection.SendRaw("B3720,250,255");

            var cardFormatToUse = siferCardFormat;
            var dataToFindWith = e.RawBytes;

            // All-zero raw bytes with a CSN mean that only the serial number was read. In that
            // case the Direct format is used with data built from the CSN, even if that format is
            // null. Otherwise, non-empty raw bytes are repacked by Direct88Data, but only when a
            // site code format exists.
            if (!e.RawBytes.Any(o => o != 0) && !string.IsNullOrWhiteSpace(e.CSN))
            {
                // This is a non-SIFER card, identified only by its CSN.
                if (integritiCardFormat is null)
                {
                    // If they don't have a Direct88 card format, we need to warn them.
                    string errorMessage = TS.TranslateFS("A non-SIFER card was detected, but there are no SIFER Direct 88 Card Formats in the system..\r\nCard Details:\r\n\r\n    CSN: {0}", e.CSN);
                    MessageBox.Show(this, errorMessage, TS.Translate("Missing Card Format"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                cardFormatToUse = integritiCardFormat;
                dataToFindWith = SiferDataFromCSNNumber(e.CSN);
            }
            else if (siferCardFormat != null && dataToFindWith.Length > 0)
            {
                dataToFindWith = Direct88Data(dataToFindWith);
            }

            // The focused site is used unless AssociatedUser belongs to another partition and has
            // a site, in which case the user's site is searched instead.
            SiteKeyword partitionID = NavigationState.Instance.FocussedSite;

            if (AssociatedUser != null && partitionID.PartitionID != AssociatedUser.Partition)
            {
                if (AssociatedUser.Site != null)
                {
                    partitionID = AssociatedUser.Site;
                }
            }

            // Find the card from the raw bytes, which should always get a result, so long as our data is in the right format.
            Tuple<Card, CredentialBase.FindResult> cardResult = ClientContext.ClientSession.Services.UtilityServices.FindOrAddCardByRawData(cardFormatToUse, dataToFindWith, partitionID);
            Card cardFromScan = cardResult.Item1;

            if (cardFromScan != null)
            {
                // The CSN is copied onto the returned card only when the card has none; this
                // method does not save it.
                if (string.IsNullOrWhiteSpace(cardFromScan.CardSerialNumber) && !string.IsNullOrWhiteSpace(e.CSN))
                {
                    cardFromScan.CardSerialNumber = e.CSN;
                }
            }

            // Only an allocated card leads to a checkout. A missing template is reported with the
            // hex data, and every other result is silently ignored.
            switch (cardResult.Item2)
            {
                case CredentialBase.FindResult.NoMatchingTemplates: // A card doesn't have a matching template to use.
                    string strError = TS.TranslateFS("A card was detected, but it does not match any Card Templates.\r\nCard Details:\r\n\r\n    Raw Data: {0}\r\n\r\n    Site Code: {1}\r\n\r\n    Number: {2}\r\n\r\nEnsure there is a Card Template with a matching card format and site code.", HexConverter.ToHex(dataToFindWith), e.DataAsSiteCode, e.DataAsCardNumber);
                    MessageBox.Show(this, strError, TS.Translate("Missing Card Template"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case CredentialBase.FindResult.FoundAllocated: // If it was found and was valid, we want to keep using it.
                    this_VisitorScannedIntegritiCard(cardFromScan);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Turns a hex CSN into a 12-byte record: result[0] holds the bit length, and the CSN bytes
        /// are written in reverse from position 11 downward. For example, "0A1B2C3D" gives
        /// result[0]=32, result[11]=0x0A, result[10]=0x1B, result[9]=0x2C, result[8]=0x3D. With 12
        /// or more bytes, bytes[11] overwrites the length byte, and any bytes after that are
        /// dropped.
        /// </summary>
        private byte[] SiferDataFromCSNNumber(string hexsting)
        {
            byte[] bytes = HexConverter.FromHex(hexsting);

            byte[] result = new byte[12];
            result[0] = (byte)(bytes.Length * 8);
            for (int i = 0; i <= 11; i++)
            {
                if (bytes.Length > i)
                {
                    result[11 - i] = bytes[i];
                }
            }

            return result;
        }

        /// <summary>
        /// Chooses the first port that both the hardware reports and the system lists. Setting it
        /// raises ComboBoxComPortSifer_EditValueChanged, which opens the connection. Nothing
        /// changes when no port matches.
        /// </summary>
        private void FrmVisitorManagement_ReaderConnect(object sender, EventArgs e)
        {
            if (visitorConnection is null)
            {
                pendingConnectionOnShown = true;
                return;
            }
            if (!DesignMode)
            {
                var matchingPort = visitorConnection.GetDetectedPorts().Intersect(SerialPort.GetPortNames()).FirstOrDefault();
                if (!String.IsNullOrEmpty(matchingPort))
                {
                    ComboBoxComPortSifer.EditValue = matchingPort;
                }
            }
        }

        /// <summary>
        /// Rebuilds the Sifer port list from the ports currently present; the selected value is
        /// left as it was.
        /// </summary>
        private void btnScanPortsSifer_Click(object sender, EventArgs e)
        {
            ComboBoxComPortSifer.Properties.Items.Clear();

            foreach (string port in SerialPort.GetPortNames())
            {
                ComboBoxComPortSifer.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(port));
            }
        }


        /// <summary>
        /// Any exception from sending, including when visitorConnection has not been created, is
        /// ignored so the timer keeps ticking.
        /// </summary>
        private void testColorTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // This timer sends commands back to the reader, mostly about Lighting.
                testColorTimer.Interval = responseTimeBlueMilliseconds;
                visitorConnection.SendRaw(String.Format("R{0},{1},{2},{3}", FlashColourIdle.R, FlashColourIdle.G, FlashColourIdle.B, testColorTimer.Interval * 2));
            }
            catch (Exception)
            {
            }

        }



        /// <summary>
        /// Runs at the timer's default interval. For example, a card detected at t=0 and never
        /// identified is prompted for on the first tick after t=1.5 s. The pending CSN is cleared
        /// before the modal box is shown, because later ticks still fire while the box is open.
        /// </summary>
        private void timerClearBackupCardRead_Tick(object sender, EventArgs e)
        {
            if (cardLastNonSifer.Length > 0 && cardLastReadTime + TimeSpan.FromSeconds(1.5) < DateTime.UtcNow)
            {
                cardLastReadTime = DateTime.MinValue;
                string lastNonSifer = cardLastNonSifer;
                cardLastNonSifer = "";

                string strError = TS.TranslateFS("An unidentifiable non-SIFER card was detected, \r\nCard Details:\r\n\r\n    CSN: {0}\r\n\r\n Enroll this card as a CSN credential?", lastNonSifer);
                var res = MessageBox.Show(this, strError, TS.Translate("Missing Card Format"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (DialogResult.Yes == res)
                { 
                    // Answering Yes runs the identification handler again with only the CSN filled
                    // in, so the card goes through the same lookup as a station read.
                    CardIdentifiedEventArgs card = new CardIdentifiedEventArgs() { CSN = lastNonSifer, SiferData = "" };
                    HardwareConnection_CardIdentifiedEvent(null, card);
                }
            }
        }
    }
}
