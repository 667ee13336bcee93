/*
 * Declares two version enums nested in EMSCTProgramming, attaching IRDescription display text to
 * each member and binding both enums to EnumDescriptionTypeConverter.
 */
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class EMSCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// With no explicit values, V_1_5 is 0 and V_1_8 is 1, so reordering or inserting members
        /// changes their numbers.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum VELDADEX_Version
        {
            [IRDescription("Veldadex 1.5")]
            V_1_5,
            [IRDescription("Veldadex 1.8")]
            V_1_8
        }

        /// <summary>
        /// Numbered implicitly from zero, like VELDADEX_Version.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum OTIS_Version
        {
            /// <summary>
            /// The member name does not give its number: V_2 is 0 and V_3 is 1.
            /// </summary>
            [IRDescription("OTIS V2")]
            V_2,
            [IRDescription("OTIS V3")]
            V_3
        }
    }
}
