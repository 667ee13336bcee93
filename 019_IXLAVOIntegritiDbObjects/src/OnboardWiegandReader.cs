/*
 * Declares the onboard Wiegand reader entity, which takes all its data from NumberedReader. Its
 * TypeId attribute and its ReaderType override both name ReaderHardwareType.OnboardWiegand.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;



namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName("Wiegand Reader", "Wiegand Readers")]
    [TypeId(ReaderHardwareType.OnboardWiegand)]
    [Union]
    public class OnboardWiegandReader : NumberedReader
    {
        public OnboardWiegandReader()
        {

        }

        /// <summary>
        /// Returns the same value as the class's TypeId attribute.
        /// </summary>
        public override ReaderHardwareType ReaderType
        {
            get { return ReaderHardwareType.OnboardWiegand; }
        }
    };
}
