/*
 * Adds format-dependent property visibility to the GSM comms task programming, plus four SIA
 * option columns. The visibility method matches a property name against fixed groups and compares
 * the group to the current Format. Each group of settings is shown only when its dialler format is
 * selected. The four new flags all start false.
 */
using System;

using IXLAVO.Util.Translation;

using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;


using IXLAVO.Util;

using PostSharp.Patterns.Diagnostics;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class GsmCTProgramming:CommsTaskProgramming, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Unlisted names, including null, fall to the default case and stay visible. For example,
        /// with Format set to ContactID, "CidMap" gives true and "SIADecimalAddress" gives false.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch(propertyName)
            {
                case nameof(IRFastText):
                case nameof(IRFastTime):
                case nameof(IRFastCID):
                case nameof(IRFastXmitReviewSource):
                case nameof(IRFastC3Kmap):
                case nameof(IRFast300baud):
                case nameof(IRFastxmit_info):
                case nameof(IRFastsave_time):
                    // All eight IRFast settings share one test, so they appear and disappear
                    // together.
                    return Format == CommsTask.DiallerFormat.IRFast;

                case nameof(CidMap):
                    return Format == CommsTask.DiallerFormat.ContactID;

                case nameof(SIASendRTC):
                case nameof(SIASendASCII):
                case nameof(SIASendPeripheralIdModifier):
                case nameof(SIADecimalAddress):
                case nameof(SIASendBriefASCII):
                case nameof(SIAObeyAddress):
                    // The SIA group covers the four flags declared below as well as SIASendRTC and
                    // SIASendASCII.
                    return Format == CommsTask.DiallerFormat.SIA;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Each SIA flag is visible only under the SIA format.
        /// </summary>
        [Column]
        [IRCategory("SIA")]
        [IRDisplayName("Peripheral Identifier Modifier")]
        [IRDescription("Enable to send the peripheral identifier modifier.")]
        public bool SIASendPeripheralIdModifier { get; set; } = false;

        [Column]
        [IRCategory("SIA")]
        [IRDisplayName("Decimal Address")]
        [IRDescription("Enable to use decimal address.")]
        public bool SIADecimalAddress { get; set; } = false;

        [Column]
        [IRCategory("SIA")]
        [IRDisplayName("Output Address")]
        [IRDescription("Enable to only output the address if in standard.")]
        public bool SIAObeyAddress { get; set; } = false;

        [Column]
        [IRCategory("SIA")]
        [IRDisplayName("Abbreviated ASCII Review")]
        [IRDescription("Enable to send the abbreviated version of the ASCII review.")]
        public bool SIASendBriefASCII { get; set; } = false;
    }
}
