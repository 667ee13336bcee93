/*
 * Declares the Salto reader entity, which takes all its data from NumberedReader. Its TypeId
 * attribute and its ReaderType override both name ReaderHardwareType.Salto.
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
    [TypeId(ReaderHardwareType.Salto)]
    [EntityDisplayName("Salto Reader", "Salto Readers")]
    [Union]
    public class SaltoReader : NumberedReader
    {
        public SaltoReader()
        {

        }

        /// <summary>
        /// Returns the same value as the class's TypeId attribute.
        /// </summary>
        public override ReaderHardwareType ReaderType
        {
            get { return ReaderHardwareType.Salto; }
        }
    };
}
