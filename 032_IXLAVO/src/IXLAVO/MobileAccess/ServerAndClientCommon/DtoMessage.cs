namespace IXLAVO.MobileAccess.ServerAndClientCommon {
    using System;
    
    
    /// <summary>
    /// Base of every message passed between the systems: the outcome text, the error and its
    /// severity, and the renewed authentication token. The exception constructor builds an error
    /// reply.
    /// </summary>
    public class DtoMessage {
        
        public DtoMessage() {
        }
        
        public DtoMessage(System.Exception ex) {
            var interaction = ex as InteractionBetweenSystemsException;
            ErrorMessage = ex.Message;
            ErrorType = interaction != null ? interaction.ErrorType : InteractionBetweenSystemsErrorType.UnexpectedError;
            EventSeverity = interaction != null ? interaction.Severity : EventSeverity.Error;
        }
        
        public string Message { get; set; }
        
        public string ErrorMessage { get; set; }
        
        public System.Nullable<InteractionBetweenSystemsErrorType> ErrorType { get; set; }
        
        public EventSeverity EventSeverity { get; set; }
        
        public string AuthenticationToken { get; set; }
    }
}
