/*
 * Abstract reader model that places a reader on a unibus device using two persisted numbers, the
 * dip switch number and the logical reader number. The physical-identity comparison and the short
 * display label are both built from these two numbers.
 */
using Newtonsoft.Json.Linq;
using System;

using IXLAVO.Util;
using IXLAVO.Util.Translation;

using IXLAVO.Integriti;

using IXLAVO.Integriti.DbObjects;

using IXLAVO.ORM.Mapping;


using System.ComponentModel.DataAnnotations;

/* ReSharper disable SuggestUseVarKeywordEvident */
/* ReSharper disable ExplicitCallerInfoArgument */

namespace IXLAVO.Integriti.DbObjects {
    [Serializable]
    public abstract partial class UnibusReader : Reader {

        protected UnibusReader() {
        }

        [IRDisplayName("Dip Switch Number")]
        [IRDescription("The dip switch number of the unibus device this reader is connected to.")]
        [IRCategory("Reader Setup")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [Column]
        public int DipSwitchNumber {
            get;
            set;
        }

        [IRDisplayName("Number")]
        [IRDescription("The 'Logical Reader' on the device module")]
        [IRCategory("Reader Setup")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [Column]
        public int ReaderNumber {
            get;
            set;
        }

        /// <summary>
        /// Returns false for null or for any reader that isn't a UnibusWiegandReader. Otherwise
        /// both numbers must match, so DIP 3 reader 1 and DIP 3 reader 2 count as different
        /// readers.
        /// </summary>
        public override bool IsSamePhysicalReader(Reader lhs) {
            var lhsR = lhs as UnibusWiegandReader;

            if (lhsR == null) {
                return false;
            }

            return (lhsR.DipSwitchNumber == this.DipSwitchNumber && lhsR.ReaderNumber == this.ReaderNumber);
        }

        /// <summary>
        /// For DipSwitchNumber 5 and ReaderNumber 2 this yields "DIP 5 #2".
        /// </summary>
        public override string UIIdentifier() {
            return string.Format("DIP {0} #{1}", DipSwitchNumber, ReaderNumber);
        }
    }
}
