/*
 * Wraps a phone number string so it converts implicitly to and from string, with null mapped to an
 * empty string in both directions.
 */
using System;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects
{
    [System.ComponentModel.TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class PhoneNumber: IXLAVO.Util.ConvertibleBase, System.IConvertible
    {
        public PhoneNumber()
        {
        }

        public string PhoneNumberString { get; set; }

        public static implicit operator string(PhoneNumber value)
        {
            // A null wrapper converts to "" rather than null, so string assignments from this
            // operator never yield null.
            if (value == null)
                return "";

            return value.ToString();
        }
        public static implicit operator PhoneNumber(string value)
        {
            // A null string gives a wrapper holding "", so ((PhoneNumber)(string)null).ToString()
            // returns "".
            return new PhoneNumber() { PhoneNumberString = value == null ? "" : value };
        }


        string IConvertible.ToString(IFormatProvider provider)
        {
            return PhoneNumberString;
        }


        public override string ToString()
        {
            return PhoneNumberString;

        }
    }
}
