/*
 * Attribute for fields that tags each field with a license tier and a count, which defaults to
 * one.
 */
using System;

namespace App.Mqtt
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EditionAttribute : Attribute
    {
        public LicenseTier ProductEdition { get; private set; }
        public int Count { get; set; } = 1;

        public EditionAttribute(LicenseTier e)
        {
            this.ProductEdition = e;
        }
    }
}
