namespace App.Schematics
{
    using System.Xml.Serialization;

    /// <summary>
    /// A settings contract that exposes only a settable Title.
    /// </summary>
    public interface IEkoTekListenerSettings
    {
        string Title { get; set; }

    }
}
