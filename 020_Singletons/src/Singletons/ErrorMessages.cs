namespace Singletons
{
    /// <summary>
    /// The REST API's badge errors (VirtualCardBadger), written from their names; a name that a
    /// caller follows with a value ends in ": ".
    /// </summary>
    internal static class ErrorMessages
    {
        internal const string CardNotFound = "The card was not found, or it has no card format.";
        internal const string NoCardformatConfigured = "No licence plate card format is configured.";
        internal const string NoCardDataSpecified = "No card data, card ID or licence plate was specified.";
        internal const string ReaderNotFound = "The reader module was not found.";
        internal const string ModuleNotFound = "No module holding the door was found.";
        internal const string NoDoorIdentificationDataProvided = "No door ID, door name or controller and door address was provided.";
        internal const string DoorNotFound = "Door not found: ";
        internal const string ControllerNotFound = "Controller not found: ";
    }
}
