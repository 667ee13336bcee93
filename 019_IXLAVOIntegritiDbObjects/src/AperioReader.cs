/*
 * Defines the stored entity for an Aperio reader. Its TypeId attribute and its ReaderType override
 * both name ReaderHardwareType.Aperio. The inherited reader number is declared again only so the
 * editor labels it as the reader's EAC Address.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;


 

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Union]
    [TypeId(ReaderHardwareType.Aperio)]
    [EntityDisplayName("Aperio Reader", "Aperio Readers")]
    public class AperioReader : NumberedReaderBase
    {
        public AperioReader()
        {

        }

        public override ReaderHardwareType ReaderType
        {
            get { return ReaderHardwareType.Aperio; }
        }

        /// <summary>
        /// The new property hides the base one only to carry Aperio labels and descriptions. Get
        /// and set pass straight through to base.ReaderNumber, so the value is stored in the same
        /// place.
        /// </summary>
        [IRDisplayName("EAC Address")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("The 'EAC Address' of this reader in the Aperio system")]
        [IRCategory("Reader Setup")]
        public new int ReaderNumber
        {
            get { return base.ReaderNumber; }
            set { base.ReaderNumber = value; }
        }

        public override string UIIdentifier()
        {
            // Reader number 12 gives "EAC Address: 12".
            return String.Format("EAC Address: {0}", ReaderNumber);
        }
    };
}
