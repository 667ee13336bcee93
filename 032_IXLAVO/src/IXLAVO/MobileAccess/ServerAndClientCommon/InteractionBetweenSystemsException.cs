/*
 * Exception for failures in exchanges between systems, carrying an error type, a severity, a
 * display error code and an optional internal technical message. The code is either generated from
 * the error type or supplied by the caller. The exception formats itself together with any inner
 * exception and writes itself to the named log.
 */
using BrivaRia.GeneralTools;
using IXLAVO.Logging;
using System;
using System.Linq;
using System.Text;

namespace IXLAVO.MobileAccess.ServerAndClientCommon
{
    public class InteractionBetweenSystemsException : Exception
    {
        /// <summary>
        /// Builds the code from the error type through GenerateErrorCode and leaves
        /// TechnicalMessage null.
        /// </summary>
        public InteractionBetweenSystemsException(InteractionBetweenSystemsErrorType errorType, string errorMessage, EventSeverity severity = EventSeverity.Error, Exception ex = null)
            : base(errorMessage, ex)
        {
            ErrorType = errorType;
            Severity = severity;
            TechnicalMessage = null;

            ErrorCode = GenerateErrorCode(ErrorType);
        }

        /// <summary>
        /// Takes the caller's error code verbatim, with no format check.
        /// </summary>
        public InteractionBetweenSystemsException(InteractionBetweenSystemsErrorType errorType, string errorCode, string errorMessage, EventSeverity severity = EventSeverity.Error, Exception ex = null)
            : base(errorMessage, ex)
        {
            ErrorType = errorType;
            Severity = severity;
            TechnicalMessage = null;

            ErrorCode = errorCode;
        }

        public InteractionBetweenSystemsException(InteractionBetweenSystemsErrorType errorType, string errorCode, string errorMessage, string moreTechnicalErrorMessage, EventSeverity severity = EventSeverity.Error, Exception ex = null)
            : base(errorMessage, ex)
        {
            ErrorType = errorType;
            Severity = severity;
            TechnicalMessage = moreTechnicalErrorMessage;

            ErrorCode = errorCode;
        }

        public string ErrorCode { get; private set; }

        /// <summary>
        /// Formats "EC", the enum's number padded to three digits, a hyphen and six characters from
        /// StringTools. For example, AcsOffline (18) gives "EC018-" followed by those six
        /// characters.
        /// </summary>
        public static string GenerateErrorCode(InteractionBetweenSystemsErrorType errorType)
        {
            string remainingChars = StringTools.GenerateRandomAsiiCode_ForKeyboardEntry(6);

            return "EC" + ((int)errorType).ToString().PadLeft(3, '0') + "-" + remainingChars;
        }

        public InteractionBetweenSystemsErrorType ErrorType { get; private set; }

        public EventSeverity Severity { get; private set; }

        /// <summary>
        /// This is for internal use, to save it for the Event Log, not for display outside the MA System.
        /// This should remain null if the error message itself is all that is needed.
        /// </summary>
        public string TechnicalMessage { get; private set; }

        /// <summary>
        /// Writes the summary line, then the technical message on its own line only when it is set,
        /// then the stack trace, then any inner exception through its own ToString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder bldr = new StringBuilder();
            bldr.Append(String.Format("ErrorType: {0} | ErrorCode: {1} | Severity={2} | {3}{4}\r\n{5}",
                ErrorType, ErrorCode, Severity, Message, TechnicalMessage == null ? "" : "\r\n" + TechnicalMessage, StackTrace));

            if (InnerException != null)
                bldr.Append(String.Format("\r\nInner exception:\r\n{0}", InnerException));
            return bldr.ToString();
        }

        public void Log(string prependToMessage = null)
        {
            try
            {
                // Severity is cast to LogLevel by number, and the log name appends the error type,
                // for example "InteractionBetweenSystemsException.AcsOffline". A null prefix adds
                // nothing to the message.
                IXLAVO.Logging.Log.WriteNamed((LogLevel)Severity, "InteractionBetweenSystemsException." + ErrorType, prependToMessage + ToString());
            }
            catch (Exception ex)
            {
                // A failure while logging is caught and recorded at Critical rather than
                // propagated to the caller.
                IXLAVO.Logging.Log.WriteExceptionNamed(LogLevel.Critical, "InteractionBetweenSystemsException.Log", ex, "Failed to log a InteractionBetweenSystemsException: ");
            }
        }
    }
}
