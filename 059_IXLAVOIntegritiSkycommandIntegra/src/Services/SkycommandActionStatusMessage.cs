/*
 * Reports the status of an asynchronous action as an ORM message. It holds the operation state and
 * the controller concerned. Error and detail codes are reused from InvokeActionStatusMessage, and
 * the result code is local. It also carries an originator GUID, a description and a list of detail
 * lines. Every field is a plain get/set property with no validation, so any combination of values
 * can be sent.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects.Messages;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
	public class SkycommandActionStatusMessage : IXLAVO.ORM.Message
	{
		/// <summary>
		/// OK is 0, the default value of the enum, so a message whose Result is never assigned
		/// reports OK. The failure values follow as 1, 2 and 3 in declaration order.
		/// </summary>
		public enum Results
		{
			OK = 0,
			Fail_UnknownReason,
			Fail_No_Permission,
            Fail_Arm_UnsealedInputs
        }

        public SkycommandActionStatusMessage()
        { }

        private IXLAVO.Integriti.DbObjects.Messages.AsyncOperationState pState;
        public IXLAVO.Integriti.DbObjects.Messages.AsyncOperationState State
        {
            get { return this.pState; }
            set { this.pState = value; }
        }

        private int pControllerId;
        public int ControllerId
        {
            get { return this.pControllerId; }
            set { this.pControllerId = value; }
        }

        private InvokeActionStatusMessage.ActionErrors pError;
        public InvokeActionStatusMessage.ActionErrors Error
        {
            get { return this.pError; }
            set { this.pError = value; }
        }

        private InvokeActionStatusMessage.ResponseDetail pDetail;
        public InvokeActionStatusMessage.ResponseDetail Detail
        {
            get { return this.pDetail; }
            set { this.pDetail = value; }
        }

        private SkycommandActionStatusMessage.Results pResult;
        public SkycommandActionStatusMessage.Results Result
        {
            get { return this.pResult; }
            set { this.pResult = value; }
        }

        private Guid pOriginatorID;
        public Guid OriginatorID
        {
            get { return this.pOriginatorID; }
            set { this.pOriginatorID = value; }
        }

        private string pDescription;
        public string Description
        {
            get { return this.pDescription; }
            set { this.pDescription = value; }
        }

        /// <summary>
        /// Starts as an empty list for each instance, so callers can Add without creating one. The
        /// setter, however, accepts any list, including null.
        /// </summary>
        private List<string> pDetails = new List<string>();
        public List<string> Details
        {
            get { return this.pDetails; }
            set { this.pDetails = value; }
        }
    }
}
