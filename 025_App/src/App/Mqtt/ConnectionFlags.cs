/*
 * Named connection options numbered 0 to 6, marked with the Flags attribute.
 */
using System;

namespace App.Mqtt
{
    [Flags]
    public enum ConnectionFlags
    {
        None               = 0,
        Option1             = 1,
        Option2             = 2,
        Option3              = 3,
        Option4          = 4,
        Option5            = 5,
        Option6  = 6
    }
}
