/*
 * Lists the two input formats, with display text supplied by IRDescription through the description
 * type converter.
 */
using System;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Mqtt
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum InputFormat
    {
        [IRDescription("String Input")]
        StringInput = 0,
        [IRDescription("XML Input")]
        XmlInput = 1,
    }
}
