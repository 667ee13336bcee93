/*
 * Declares a Wiegand reader connected through a Unibus door module, built on UnibusReader. Its
 * TypeId attribute and ReaderType override both use ReaderHardwareType.UnibusDoorModule rather
 * than a Wiegand-specific value.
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
    [TypeId(ReaderHardwareType.UnibusDoorModule)]
    [Union]
    [EntityDisplayName("Unibus Wiegand Reader", "Unibus Wiegand Readers")]
    public class UnibusWiegandReader : UnibusReader
    {
        public UnibusWiegandReader()
        {

        }

        /// <summary>
        /// Returns the same value as the class's TypeId attribute.
        /// </summary>
        public override ReaderHardwareType ReaderType
        {
            get { return ReaderHardwareType.UnibusDoorModule; }
        }
    };
}
