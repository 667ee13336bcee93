namespace App.Schematics
{
    using System.Xml.Serialization;

    /// <summary>
    /// A service data editor: the serialized service data it shows and edits.
    /// </summary>
    public interface IEkoTekListenerSettings
    {
        string ServiceData { get; set; }

    }
}
