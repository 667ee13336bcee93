using System.Xml.Serialization;

namespace SaltoPlugin
{
    // The credential manager's view of a lock-system user: how many mobile keys it holds.
    public partial class SaltoDBUser
    {
        public int MobileKeyCount { get; set; }
    }

    // The encoder request's operator password and key number (the credential manager sends 1 for both).
    public partial class SaltoAssignNewEncoderKeyParams
    {
        public int OperatorPassword { get; set; }
        public int KeyNumber { get; set; }
    }

    public partial class SaltoGenericDeviceData
    {
        /// <summary>The serial port of the key encoder (encoder credentials need it or a card template).</summary>
        public string EncoderSerialDevicePortName { get; set; }

        /// <summary>Shows the card number the encoder returned to the operator.</summary>
        public bool ShowEncoderCardNumber { get; set; }
    }

    /// <summary>
    /// The user table's column names and the SQL field names the credential manager reads users by
    /// (each written as its own name).
    /// </summary>
    internal static partial class SaltoConstants
    {
        internal const string SALTOSQL_VariableField = "VariableField";
        internal const string SALTOSQL_EmployeeNumberField = "EmployeeNumber";

        internal static class SaltoFieldTable_UserTable
        {
            internal const string USR_ACCESS_START_DATE = "USR_ACCESS_START_DATE";
            internal const string USR_ACCESS_END_DATE = "USR_ACCESS_END_DATE";
            internal const string USR_CTS_CODES_LIST = "USR_CTS_CODES_LIST";
        }
    }

    // Stand-in for the plug-in's message resources, which are not in the source: the texts are
    // written from their names.
    internal static class SaltoPluginResources
    {
        internal static string SaltoGenerateMobileCredentialParamsError => ". The mobile credential parameters are not valid";
        internal static string SaltoFailedToSyncCredential => ". Failed to sync the credential with Salto";
    }
}
