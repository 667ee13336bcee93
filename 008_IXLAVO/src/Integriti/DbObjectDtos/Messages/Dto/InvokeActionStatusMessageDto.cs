/*
 * Carries the status reported for an invoked action: its async state, a controller number, an
 * error code with a description, a response detail and the originator's ID.
 */
#pragma warning disable 1591

namespace IXLAVO.Integriti.DbObjectDtos.Messages.Dto
{
    using System;

    using IXLAVO.Integriti.DbObjectDtos.Dto;

    public class InvokeActionStatusMessageDto : MessageDto
    {
        public AsyncOperationState State { get; set; }
        public int ControllerId { get; set; }
        public ActionErrors Error { get; set; }
        public String Description { get; set; }
        public ResponseDetail Detail { get; set; }
        public Guid OriginatorID { get; set; }

        /// <summary>
        /// An unset Error or Detail reads as None, the first member and zero value of each enum.
        /// </summary>
        public enum ActionErrors
        {
            None,
            FailNotSent,
            FailBadCommand,
            FailNotAllowed,
            FailRxError,
            FailTimedOut,
            FailCancelled,
        }

        public enum ResponseDetail
        {
            None,
            UserAccessGranted,
            UserAccessDenied,
            UserAccessProcessing,
        }
    }
}
