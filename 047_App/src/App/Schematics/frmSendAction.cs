/*
 * Sends an Action as an assert or a deassert through the client session's control context, with
 * the action chosen in a property grid bound to a SendActionModel. On construction the form looks
 * through the communication services for an enabled REST API or XML web service, reads settings
 * from one, and shows the REST popup only when settings were found. Opening the popup rebuilds a
 * read-only rich-text panel: an HTML header with endpoint URLs taken from those settings, followed
 * by the selected action serialised to XML as the sample request body. m_restCommSettings is set
 * in the constructor and read each time the popup opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit.API.Native;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.XML;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Action = IXLAVO.Integriti.DbObjects.Action;

namespace App.Schematics
{
    public partial class SendActionForm : XtraForm
    {
        /// <summary>
        /// Settings of the chosen service; null when none was found, which keeps the popup hidden
        /// and makes the generated header empty.
        /// </summary>
        private CommunicationServiceSettings m_restCommSettings = null;

        /// <summary>
        /// Backing object of the property grid; the grid edits its Action, so sending and the popup
        /// both read the current selection from here.
        /// </summary>
        private SendActionModel actionWc_Item = new SendActionModel();

        public SendActionForm()
        {
            InitializeComponent();

            m_propertyGrid.SelectedObject = actionWc_Item;

            // Has to run after InitializeComponent because it hides or shows
            // m_popupEditGenerateRest.
            FindRestServicesAndEnableButtons();
        }

        #region Send Actions Methods

        /// <summary>
        /// Every failure, including a missing action, a failed validation or a failed invocation,
        /// is caught and shown in an error box, so the button handlers never throw.
        /// </summary>
        private void SendAction(ActionEdgeType ActionEdgeType)
        {
            try
            {
                Action actionInternal = actionWc_Item.Action;

                if (actionInternal == null)
                    throw new Exception("No Action Type, please select an action type to send");

                // Replaces the qualifier with the object EntityManager.CreateInstance returns for
                // the same ID; this changes the action held by the model, and a null qualifier is
                // left as it is.
                if (actionInternal.Qualifier != null)
                    actionInternal.Qualifier = EntityManager.CreateInstance(actionInternal.Qualifier.ID); 
                
                // Validation runs before InvokeAction, so an action it rejects is never sent and
                // its exception message reaches the error box.
                IXLAVO.Integriti.Common.Util.ValidateAction(actionInternal);

                ClientContext.ClientSession.Services.ControlContext.InvokeAction(actionInternal, ActionEdgeType);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, TS.Translate("Error Sending Action"),
                      System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }        

        private void btnSendAssert_Click(object sender, EventArgs e)
        {
            this.SendAction(ActionEdgeType.Assert);
        }

        private void btnSendDeassert_Click(object sender, EventArgs e)
        {
            this.SendAction(ActionEdgeType.DeAssert);
        }

        #endregion

        #region Generate Header Methods

        /// <summary>
        /// Look for Rest services running in the Scheduler. If we find then look for sample configurations for testing.
        /// </summary>
        private void FindRestServicesAndEnableButtons()
        {
            m_restCommSettings = null;            
            // Hidden first so it stays hidden on the early return and whenever no usable settings
            // are found.
            m_popupEditGenerateRest.Hide();

            // Keeps services whose run mode is not Disabled and whose handler is REST API or XML
            // web service.
            List<CommunicationService> activedService = ClientContext.ClientSession.DataServices.ListAll<CommunicationService>()
                .Where(cs => cs.RunMode != CommsServiceRunMode.Disabled && 
                (cs.HandlerType == CommunicationHandlerType.RestApiServiceSettings || cs.HandlerType == CommunicationHandlerType.XMLWebServiceServiceSettings)
                ).ToList();

            if (!activedService.Any()) return;            

            // REST is tried first; the XML web service is only a fallback when no REST service
            // yields settings.
            m_restCommSettings = GetExternalServiceSettings(activedService, CommunicationHandlerType.RestApiServiceSettings);

            if (m_restCommSettings == null)
                m_restCommSettings = GetExternalServiceSettings(activedService, CommunicationHandlerType.XMLWebServiceServiceSettings);

            if (m_restCommSettings != null) m_popupEditGenerateRest.Show();      
            
        }

        private CommunicationServiceSettings GetExternalServiceSettings(List<CommunicationService> _services, CommunicationHandlerType _cht)
        {
            if(_cht == CommunicationHandlerType.XMLWebServiceServiceSettings)
            {
                // Without the XML web service licence the XML web service is never offered, so
                // the popup stays hidden when it is the only running integration.
                if (!global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.XmlWebService))
                    return null;

                // Only the first XML web service is considered; if its settings cannot be read,
                // null is returned and no other XML service is tried.
                CommunicationService foundService = _services.FirstOrDefault(service => service.HandlerType == _cht);
                if (foundService == null) return null;
                return SetCommSettings(foundService);
            }
            else if (_cht == CommunicationHandlerType.RestApiServiceSettings)
            {
                IEnumerable<CommunicationService> foundServicesAll = _services.Where(service => service.HandlerType == CommunicationHandlerType.RestApiServiceSettings);

                if(!foundServicesAll.Any()) return null;

                CommunicationServiceSettings restAPISettings = null;
                CommunicationServiceSettings restAPISettingsStatusControl = null;

                // Example: A reads with status and control off, B fails to read, C reads with it
                // on; restAPISettings becomes A, then C ends the loop and is returned. With none
                // enabled, A, the first readable one, is returned.
                foreach(CommunicationService cs in foundServicesAll)
                {
                    CommunicationServiceSettings commSetting = SetCommSettings(cs);

                    if(commSetting != null)
                    {
                        if (restAPISettings == null) restAPISettings = commSetting;

                        if(((RestApiServiceSettings)commSetting).EnableStatusAndControl)
                        {
                            restAPISettingsStatusControl = commSetting;
                            break;
                        }
                    }      
                }

                if (restAPISettingsStatusControl != null)
                    return restAPISettingsStatusControl;
                else
                    return restAPISettings;
            }

            return null;
        }

        /// <summary>
        /// Deserialises the service's XmlSenderSettings and copies its Name onto the result; a null
        /// result or an exception is logged and gives null, which callers treat as an unusable
        /// service.
        /// </summary>
        private CommunicationServiceSettings SetCommSettings(CommunicationService _commService)
        {
            CommunicationServiceSettings communicationServiceSettings = null;
            try
            {
                communicationServiceSettings = SerializeHelper.DeserializeItem<CommunicationServiceSettings>(_commService.XmlSenderSettings);

                if (communicationServiceSettings == null)
                {
                    IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Error, "Invalid communication details for {0} (ID {1})",
                       _commService.Name, _commService.ID);
                    return null;
                }

                communicationServiceSettings.Name = _commService.Name;
            }
            catch (Exception ex)
            {
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Unable to deserialize Communication sender {0} (ID {1})",
                            _commService.Name, _commService.ID);
                return null;
            }

            return communicationServiceSettings;
        }

        /// <summary>
        /// Returns HTML for AppendHtmlText; visible line breaks come from the br tags, and the text
        /// is empty when no settings were found.
        /// </summary>
        private string GetGeneratedHTTPHeader()
        {
            if (m_restCommSettings == null) return "";

            StringBuilder sb = new StringBuilder();            

            if (m_restCommSettings as XMLWebServiceServiceSettings != null)
            {
                sb.AppendLine($"{CommunicationHandlerType.XMLWebServiceServiceSettings.Description()}" +
                    $" ({m_restCommSettings.Name}) samples to process action by providing the xml Action expression.");

                // Without the XmlWebService feature a licence notice replaces the request URL.
                if (!global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.XmlWebService))
                {
                    sb.AppendLine(String.Format($"<br><br>Do not have {FeatureType.XmlWebService.Description()} License"));
                }
                else
                {
                    XMLWebServiceServiceSettings xMLWebServiceServiceSettings = m_restCommSettings as XMLWebServiceServiceSettings;

                    sb.AppendLine($"<br><br>Request: POST\r\n<br>URL:      {xMLWebServiceServiceSettings.LocalhostBaseApiUrl}/XML_Control\r\n\r\n");
                }
            }
            else
            {
                RestApiServiceSettings restApiServiceSettings = m_restCommSettings as RestApiServiceSettings;

                if (restApiServiceSettings != null)
                {
                    sb.AppendLine($"{CommunicationHandlerType.RestApiServiceSettings.Description()}" +
                        $" ({m_restCommSettings.Name}) samples to process action by providing the xml Action expression.");

                    sb.AppendLine($"<br><br><b>{RestApiHelp.RestEndpointKind.EnableRestApiStatusAndControl.Description()}:\r\n</b>");
                    if (restApiServiceSettings.EnableStatusAndControl)
                    {
                        sb.AppendLine(" Enabled");
                    }
                    else
                    {
                        sb.AppendLine(" Disabled");
                    }

                    // Both URLs are built from LocalhostBaseApiUrl; a base B gives
                    // B/BasicStatus/XML_Control and B/BasicStatus/XML_ControlAsync.
                    string restServiceProcessControlText =
                        $"[POST] {restApiServiceSettings.LocalhostBaseApiUrl}/BasicStatus/XML_Control";
                    string restServiceProcessControlTextAsync =
                        $"[POST] {restApiServiceSettings.LocalhostBaseApiUrl}/BasicStatus/XML_ControlAsync";

                    sb.AppendLine($"<br>Process Action: \t {restServiceProcessControlText}");
                    sb.AppendLine($"<br>Process Action Async:\t {restServiceProcessControlTextAsync}");
                }
            }

            // Appended for either settings type, introducing the XML body that the popup handler
            // adds after this header.
            sb.AppendLine("<br><br><b>\r\nXML Action Expression to be used as body for POST request:</b><br>");

            return sb.ToString();
        }

        private void m_popupEditGenerateRest_Popup(object sender, EventArgs e)
        {
            // Clears earlier content so that reopening the popup does not pile up text; the
            // default font is set before anything is appended.
            m_richEditCommand.Document.Delete(m_richEditCommand.Document.Range);
            m_richEditCommand.Document.DefaultCharacterProperties.FontName = "Tahoma";
            m_richEditCommand.Document.DefaultCharacterProperties.FontSize = 8.25f;
            m_richEditCommand.Document.AppendHtmlText(GetGeneratedHTTPHeader());

            // Without a selected action only the header is shown; the serialised XML is appended
            // as plain text, so its tags appear literally instead of being parsed as HTML.
            if(actionWc_Item.Action != null)
            {
                DBObjectXMLSerializer serializer = ClientContext.ClientSession.DataServices.CreateXmlSerializer();
                m_richEditCommand.Document.AppendText(serializer.Serialize(actionWc_Item.Action));
            }            
        }

        #endregion
    }

    /// <summary>
    /// Holds the single Action the property grid edits, shown under the given display name and
    /// description.
    /// </summary>
    public class SendActionModel
    {
        private Action action;

        [IRDescription("Select the Action to be programmed")]
        [IRDisplayName("Action To Send")]
        public Action Action
        {
            get { return action; }
            set { action = value; }
        }
    }
}
