/*
 * Turns an NVR's text reply into an exception when the reply reports an error code, using a fixed
 * table of negative codes and their descriptions. ProcessErrorResponse checks the reply for null,
 * returns quietly when it has no error marker, and otherwise takes the number after the first '='
 * and looks it up in the table to build the message. The class keeps no instance state, so the
 * static method can be called without creating an object.
 */
using System;
using System.Collections.Generic;

namespace IrVideoCCTVPlugin.IrVideoNvrCore
{
    public class IRVideoErrorHandler
    {
        public IRVideoErrorHandler()
        {
        }
        /// <summary>
        /// Every key is negative. A description can repeat: -552 and -553 both read "Active alarm
        /// error", and several codes read "Unused error". So the text alone does not tell which
        /// code came back. Codes with no entry, such as -1 or -111, still raise an error, but the
        /// message has no description.
        /// </summary>
        private static readonly Dictionary<int, string> l_dErrorDescriptions = new Dictionary<int, string>()
            {
                { -2, "Missing or invalid parameter" },
                { -3, "Premium license error" },
                { -4, "Unused error" },
                { -5, "Internal NVR error" },
                { -6, "Unsupported parameter" },
                { -7, "Bad PTZ command" },
                { -8, "Jog wheel error" },
                { -9, "Port error" },
                { -10, "Flash config error" },
                { -11, "Address error" },
                { -12, "IP utilities error" },
                { -13, "Server settings error" },
                { -14, "Unused error" },
                { -15, "Unused error" },
                { -16, "Disk logger error" },
                { -17, "Disk logger target removed error" },
                { -18, "HTML error" },
                { -19, "Unused error" },
                { -20, "JPEG snapshot error" },
                { -21, "Unused error" },
                { -22, "Local IP error" },
                { -23, "NVR running on the backup server error" },
                { -101, "Disk usage query error" },
                { -102, "Remove exiting error" },
                { -103, "Remove IP error" },
                { -104, "Data cannot be null error" },
                { -105, "Remove running error" },
                { -106, "Remove authentication error" },
                { -107, "Transaction mismatch error" },
                { -108, "Restart exiting error" },
                { -109, "Update firmware error" },
                { -110, "Format disk error" },
                { -112, "Disk running error" },
                { -113, "Recorder action error" },
                { -150, "Diskless access error" },
                { -151, "Diskless recording query error" },
                { -152, "Diskless upgrade authentication error" },
                { -201, "Authorization error" },
                { -202, "Authentication error" },
                { -203, "Read/write error" },
                { -204, "Maximum number of simultaneous connections exceeded error" },
                { -205, "Maximum number of simultaneous users exceeded error" },
                { -206, "Video decoder codec channels error" },
                { -207, "Multicast IP conflict error" },
                { -208, "Video decoder display channels error" },
                { -209, "Start playback error" },
                { -210, "Alarm definition locked error" },
                { -211, "Duplicate HEX code error" },
                { -212, "Duplicate Port ID error" },
                { -213, "Duplicate TCP Port error" },
                { -214, "Duplicate channel ID error" },
                { -215, "Maximum number of TCP connections exceeded error" },
                { -216, "Duplicate post name error" },
                { -217, "Duplicate relay name error" },
                { -218, "Duplicate Sequence ID error" },
                { -230, "Firmware version mismatch requires upgrade error" },
                { -231, "Firmware version mismatch requires downgrade error" },
                { -232, "SDK version mismatch requires upgrade error" },
                { -233, "SDK version mismatch requires downgrade error" },
                { -234, "Client software version mismatch requires upgrade error" },
                { -235, "Client software version mismatch requires downgrade error" },
                { -236, "Client software version mismatch error" },
                { -301, "RS-232 port is occupied error" },
                { -302, "Modem error" },
                { -303, "SMTP login failed error" },
                { -304, "SMTP server error" },
                { -305, "SMTP server required error" },
                { -306, "SMTP sendmail required error" },
                { -307, "SMTP server DNS error" },
                { -308, "SMTP invalid sendmail address error" },
                { -309, "SMTP invalid email appears in the recipients error" },
                { -310, "SMTP email buffer overflow error" },
                { -311, "SMTP invalid settings error" },
                { -401, "COM port instantiation error" },
                { -402, "COM port invalid port error" },
                { -403, "COM port invalid write error" },
                { -404, "COM port I/O error" },
                { -405, "NetShare Access error" },
                { -406, "Domain invalid credentials error" },
                { -501, "Existing user error" },
                { -502, "Delete logged in user error" },
                { -503, "Event logger query error" },
                { -504, "Transaction logger query error" },
                { -505, "Multicast logger query error" },
                { -506, "Operating mode logger query error" },
                { -507, "Remove access logger query error" },
                { -508, "Alarm logger query error" },
                { -509, "Export events logger error" },
                { -510, "Export transactions logger error" },
                { -511, "Export access logger error" },
                { -512, "Export alarms logger error" },
                { -513, "Export disk logger error" },
                { -550, "Archive file error" },
                { -551, "Export file error" },
                { -552, "Active alarm error" },
                { -553, "Active alarm error" },
                { -601, "Finalize update error" },
                { -602, "File transfer error" },
                { -603, "Reset to factory default error" },
                { -604, "Upload file select error" },
                { -605, "Upload OS error" },
                { -606, "Upload software error" },
                { -607, "Unused error" },
                { -5001, "DB maximum number for card number" },
                { -5002, "DB maximum number for user articles" },
                { -5003, "DB maximum number for user locator" },
                { -5004, "DB maximum number for user profiles" },
                { -5005, "DB maximum number for allow user codes" },
                { -5006, "DB maximum number for allow camera codes" },
                { -5007, "DB maximum number for allow alarm port codes" },
                { -5008, "DB maximum number for allow relay codes" },
                { -5100, "DB get password error" }
            };
        /// <summary>
        /// Returns normally only when the reply lacks the marker; every other path throws. The url
        /// is used only inside the exception messages, so callers can tell which request failed.
        /// </summary>
        public static void ProcessErrorResponse(string response, string url)
        {
            if (response == null)
            {
                // A null reply is reported as a caller error, apart from the error codes the
                // device sends.
                throw new ArgumentNullException("response");
            }
            // The check is an ordinal, case-sensitive substring match anywhere in the reply. A
            // marker inside longer text still counts, and "error_code" in lower case does not.
            if (!response.Contains("ERROR_CODE"))
            {
                return;
            }
            // Takes the text between the first and second '='. For "ERROR_CODE=-202" this gives
            // "-202", and for "ERROR_CODE=-202=x" it also gives "-202". A reply holding the marker
            // but no '=' has only one element after Split, so the index access throws
            // IndexOutOfRangeException instead of the messages below.
            string sErrNo = response.Split('=')[1];
            int iErrNo;
            // Default integer parsing accepts a leading sign and surrounding white space, so
            // "-202\r\n" parses to -202. Text such as "abc" or an empty value after '=' fails and
            // falls into the branch below.
            if (!int.TryParse(sErrNo, out iErrNo))
            {
                throw new Exception("Invalid Code [URL: " + url + ", Code: " + sErrNo + "]");
            }
            string sErrorMessage;
            // A code that parses but has no table entry is still an error. For example,
            // "ERROR_CODE=0" gives "Invalid command [URL: u, Code: 0]", because finding the marker
            // alone decides that the reply failed.
            if (!l_dErrorDescriptions.TryGetValue(iErrNo, out sErrorMessage))
            {
                throw new Exception($"Invalid command [URL: {url}, Code: {iErrNo}]");
            }
            // For a known code the description is added. "ERROR_CODE=-202" from url u gives
            // "Invalid command [URL: u, Code: -202] Message: Authentication error".
            throw new Exception($"Invalid command [URL: {url}, Code: {iErrNo}] Message: {sErrorMessage}");
        }
    }
}
