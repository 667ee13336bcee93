/*
 * Accepts serialized service data (write-only) and raises DataReceived with a string.
 */
namespace App.Schematics
{
    using System;

    public interface IServiceDataEditor
    {
        string SerialisedServiceData { set; }

        event EventHandler<string> DataReceived;
    }
}
