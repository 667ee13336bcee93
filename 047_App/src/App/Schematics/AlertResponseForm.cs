using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.Client.UI.Modules.Widgets.Items;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Util;
using System.IO;
using System.Text;

namespace App.Schematics
{
    public partial class AlertResponseForm : XtraForm
    {
        public AlertResponseForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Alert selected
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Alert.Alert _alert;

        /// <summary>
        /// The Alerts Response List
        /// </summary>
        private List<WidgetItem> _responseObjects = new List<WidgetItem>();

        /// <summary>
        /// New widget context
        /// </summary>
        WidgetContextCache widgetcontext = new WidgetContextCache();

        /// <summary>
        /// Response values already stored for this alert by an earlier finalize attempt
        /// </summary>
        private readonly List<string> _recordedResponses = new List<string>();

        /// <summary>
        /// The alert to be displayed
        /// </summary>
        public IXLAVO.Integriti.DbObjects.Alert.Alert DataSource
        {
            get { return _alert; }
            set
            {
                _alert = value;
                HandleAlertChange();
            }
        }

        /// <summary>
        /// Handles changes on the alert and then applies them to the form
        /// </summary>
        private void HandleAlertChange()
        {
            // The form stays empty and every button keeps its designer visibility when the alert,
            // its definition or its response plan is missing.
            if (_alert == null || _alert.AlertDefinition == null || _alert.AlertDefinition.ResponsePlan == null) return;
            // Mute state comes from comparing MutedUntil with the local clock when the alert is
            // assigned. The buttons do not change by themselves once that time passes while the
            // window is open.
            ShowHideMuteUnmuteButtons(_alert.MutedUntil > DateTimeOffset.Now);

            // If the alert is resolved, don't allow for edit mode
            if (_alert.State == IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Resolved) ShowHideFinalizeButton(false);

            var responsePlan = _alert.AlertDefinition.ResponsePlan;
            // The widget list is replaced with the deserialized plan items. Widgets added by an
            // earlier assignment stay in the layout control, so this setter is meant to be called
            // once per form.
            _responseObjects = SerializeHelper.DeserializeItem<List<WidgetItem>>(responsePlan.PlanItemsXml);

            // If this alert has a width and height, set the form dimensions to this
            if (responsePlan.Width != 0 && responsePlan.Height != 0)
            {
                Width = responsePlan.Width;
                Height = responsePlan.Height;
            }

            // Layout all the widgets onto the layoutcontrol
            foreach (var responseObject in _responseObjects)
            {
                // Every widget needs its own layout item and control in place before the saved
                // layout is restored below. The restore can only position items that already
                // exist.
                responseObject.LayoutItem = m_layoutControl.Root.AddItem();
                responseObject.EditMode = false;
                responseObject.ContextType = typeof(AlertWidgetContext);
                responseObject.Initialize(m_layoutControl, responsePlan, widgetcontext);
                responseObject.LayoutItem.Control = responseObject.CreateControl();
                responseObject.ResetLayoutItemData();
                // A widget can finalize on its own and pass its text as the resolve text. The
                // button instead passes null, so the text is taken from the response values.
                responseObject.FinaliseRequested += Finalize;
            }
            // Apply the plans layout
            if (!string.IsNullOrEmpty(responsePlan.PlanLayout))
            {
                using (var stream = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(responsePlan.PlanLayout)))
                {
                    this.m_layoutControl.RestoreLayoutFromStream(stream);
                }
            }

            // Setup the context
            widgetcontext.CurrentContext = new AlertWidgetContext(IXLAVO.Integriti.Common.Util.GetHostName(), ClientContext.ClientSession.ClientConnectionId, _alert, ClientContext.ClientSession.CurrentOperator);
        }

        /// <summary>
        /// Shows/Hides the finalize button and mute / un mute buttons
        /// </summary>
        /// <param name="alertMuted">Whether to show the finalize button / unhide the alert mute button</param>
        private void ShowHideFinalizeButton(bool alertMuted)
        {
            btnFinalize.Visibility = alertMuted ? BarItemVisibility.Always : BarItemVisibility.Never;
            btnMute.Visibility = alertMuted ? BarItemVisibility.Always : BarItemVisibility.Never;
            // With a false argument all four buttons are hidden. The mute/unmute pair is set again
            // only by ShowHideMuteUnmuteButtons, so calling that afterwards makes the mute buttons
            // visible again.
            btnUnmute.Visibility = alertMuted ? BarItemVisibility.Always: BarItemVisibility.Never;
            btnUnClaim.Visibility = alertMuted ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        /// <summary>
        /// Handles the widget requesting the form to finalize
        /// </summary>
        /// <param name="sender">The object that triggered the event</param>
        /// <param name="resolveText">The text provided</param>
        private void Finalize(object sender, string resolveText)
        {
            Finalize(resolveText);
        }

        /// <summary>
        /// Raised when the finalize button is pressed
        /// </summary>
        /// <param name="sender">Object that has raised the event</param>
        /// <param name="e">Event arguments</param>
        private void btnFinalize_ItemClick(object sender, ItemClickEventArgs e)
        {
            Finalize(null);
        }
        private void Finalize(string resolveText)
        {
            //Do not finalize if a widget cannot be finalized (mandatory/checkelist)
            if (_responseObjects.Any(item => !item.IsValidForFinalize()))
            {
                MessageBox.Show(TS.Translate("Unable to Finalize, please make sure all required fields and check list steps are filled in."), TS.Translate("Can not Finalize"));
                return;
            }

            // Capture the resolve text
            string resolveTextInternal = resolveText;

            // Collects the typed values of every operator response widget, skipping blank ones and
            // any that equal the resolve text, so the resolve text is never also logged as a
            // separate response.
            List<string> responseValues = _responseObjects.OfType<OperatorResponseItem>()
                                              .Select(item => item.GetResponseValue())
                                              .Where(item => !string.IsNullOrWhiteSpace(item) && item != resolveTextInternal).ToList();

            // If we don't have a resolve text is supplied in the form of a text box we automatically assume that the resolve text will be
            // the value entered in the response lookup field(s) on the right hand side of the display
            if (string.IsNullOrWhiteSpace(resolveTextInternal) && (responseValues.Count == 1))
                resolveTextInternal = responseValues.First();
            else
            {
                //We also need to log the response widgets so that reporting can be done
                List<string> alreadyRecorded = new List<string>(_recordedResponses);
                try
                {
                foreach (string responseValue in responseValues)
                {
                    if (alreadyRecorded.Remove(responseValue)) continue;
                    // With two or more values, or when a resolve text was supplied, each value is
                    // stored on its own. When exactly one value is used as the resolve text it is
                    // not added here, so it is not recorded twice.
                    ClientContext.ClientSession.Services.AlertServices.AddOperatorResponse(DataSource.ID, responseValue);
                    _recordedResponses.Add(responseValue);
                }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(TS.Translate("Unable to finalize this alert") + "\n\n" + ex.Message, TS.Translate("Unable to Finalize"));
                    return;
                }
            }


            try
            {
                // Runs only after the per-widget check passed and any extra responses were
                // recorded. The window closes only when the service call succeeds; on failure it
                // stays open so the operator can try again.
                ClientContext.ClientSession.Services.AlertServices.FinalizeAlert(DataSource.ID, resolveTextInternal, false);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(TS.Translate("Unable to finalize this alert") + "\n\n" + ex.Message, TS.Translate("Unable to Finalize"));
            }
        }

        /// <summary>
        /// Raised when the unclaim button is pressed
        /// </summary>
        /// <param name="sender">Object that has raised the event</param>
        /// <param name="e">Event arguments</param>
        private void btnUnClaim_ItemClick(object sender, ItemClickEventArgs e)
        {
            //We no longer provide a finalize text for the unclaim
            try
            {
                // The alert is released on the server, but the window stays open and its buttons
                // are unchanged.
                ClientContext.ClientSession.Services.AlertServices.UnClaimAlert(DataSource.ID, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{TS.Translate("Unable to unclaim this alert")}\n\n{ex.Message}", TS.Translate("Unable to Mute"));
            }
        }

        /// <summary>
        /// Raised when the mute button is pressed
        /// </summary>
        /// <param name="sender">Object that has raised the event</param>
        /// <param name="e">Event arguments</param>
        private void btnMute_ItemClick(object sender, ItemClickEventArgs e)
        {
            var muteDurationPrompt = SelectTimeSpanForm.PromptTimeSpan("Mute Alert For: ", TimeSpan.FromMinutes(5), true);
            if (muteDurationPrompt == null) return;
            // The reminder time is the current local time plus the chosen span, for example 10:00
            // + 5 minutes = 10:05. A null result from the prompt means the operator cancelled, and
            // nothing is sent.
            DateTimeOffset reminderDate = DateTimeOffset.Now.Add(muteDurationPrompt.Value);
            try
            {
                ClientContext.ClientSession.Services.AlertServices.MuteAlert(DataSource.ID, reminderDate, null);
                // Buttons swap only after the service accepts the mute. The local
                // _alert.MutedUntil is not updated here.
                ShowHideMuteUnmuteButtons(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{TS.Translate("Unable to mute this alert")}\n\n{ex.Message}", TS.Translate("Unable to Mute"));
            }
        }

        /// <summary>
        /// Raised when the unmute button is pressed
        /// </summary>
        /// <param name="sender">Object that has raised the event</param>
        /// <param name="e">Event arguments</param>
        private void btnUnmute_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                ClientContext.ClientSession.Services.AlertServices.UnMuteAlert(DataSource.ID, null);

                ShowHideMuteUnmuteButtons(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{TS.Translate("Unable to un-mute this alert")}\n\n{ex.Message}", TS.Translate("Unable to Un-Mute"));
            }
        }

        /// <summary>
        /// Shows the response popup
        /// </summary>
        /// <param name="alert">Alert</param>
        public static void ShowForAlert(IXLAVO.Integriti.DbObjects.Alert.Alert alert)
        {
            // The window is modeless and owned by the main form, so it closes or minimizes along
            // with it. The DataSource setter lays out the widgets before the window is shown.
            new AlertResponseForm() { DataSource = alert, Owner = ClientMetadataHolder.Instance.MainForm }.Show();
        }

        /// <summary>
        /// Raised when the Alert Details button is pressed
        /// </summary>
        /// <param name="sender">Object that has raised the event</param>
        /// <param name="e">Event arguments</param>
        private void btnAlertDetails_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlertDataForm.ShowAlertData(_alert, AlertDataType.AlertDetails);
        }

        /// <summary>
        /// Raised when the response history button is pressed
        /// </summary>
        /// <param name="sender">Object that has raised the event</param>
        /// <param name="e">Event arguments</param>
        private void btnResponseHistory_ItemClick(object sender, ItemClickEventArgs e)
        {
            AlertDataForm.ShowAlertData(_alert, AlertDataType.ResponseHistory);
        }

        /// <summary>
        /// Shows / Hides the mute and un mute buttons
        /// </summary>
        /// <param name="mute">Whether the alert is muted or not</param>
        private void ShowHideMuteUnmuteButtons(bool mute)
        {
            btnMute.Visibility = mute ? BarItemVisibility.Never : BarItemVisibility.Always;
            btnUnmute.Visibility = mute ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        /// <summary>
        /// Raised when the form is closed
        /// </summary>
        /// <param name="sender">Object that raised the event</param>
        /// <param name="e">Event arguments</param>
        private void frmDisplayAlertResponse_FormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (var w in _responseObjects)
            {
                // Each widget closes inside its own try block, so one that throws does not stop
                // the others or the alert save.
                try
                {
                    w.OnWidgetClosing();
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Error, ex, "An error was encountered closing the response window");
                }
            }

            try
            {
                // The alert is saved only when it has pending changes. A failed save is logged and
                // never stops the window from closing.
                if (_alert.GetChanges().HasChanges)
                {
                    ClientContext.ClientSession.DataServices.SaveEntity(_alert);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, "An error was encountered while updating the alert when closing the response window");
            }
        }
    }
}
