/*
 * Defines an abstract, serializable table record for C-Bus automation programming. It extends
 * AutomationProgramming with four byte columns named FirstRouteHope through FourthRouteHope, and
 * each column carries display name, category and description attributes. Because the class is
 * abstract, it is used only through subclasses, which inherit all four columns.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Model;
using PostSharp.Serialization;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Represents C-Bus automation programming, with optional route hops across C-Bus bridges
    /// </summary>
    [Serializable]
    [Table]
    public abstract class CBusAuProgramming : AutomationProgramming
    {
        /// <summary>
        /// Being a byte, each hop holds 0 to 255, and nothing here limits it further.
        /// </summary>
        [IRDisplayName("First Route Hop")]
        [Column] [IRCategory("CBus Route")] [IRDescription("Optionally used when C-Bus messages need to traverse across C-Bus bridges. Can specify up to four bridges to traverse")] public byte FirstRouteHope { get; set; }
        /// <summary>
        /// Shares the first hop's category and description text, so all four hops fall under the
        /// same category.
        /// </summary>
        [IRDescription("Optionally used when C-Bus messages need to traverse across C-Bus bridges. Can specify up to four bridges to traverse")] [Column] [IRDisplayName("Second Route Hop")] [IRCategory("CBus Route")] public byte SecondRouteHope { get; set; }
        [IRDescription("Optionally used when C-Bus messages need to traverse across C-Bus bridges. Can specify up to four bridges to traverse")] [Column] [IRDisplayName("Third Route Hop")][IRCategory("CBus Route")] public byte ThirdRouteHope { get; set; }
        /// <summary>
        /// Last of four hop columns, matching the description's limit of four bridges.
        /// </summary>
        [Column] [IRDescription("Optionally used when C-Bus messages need to traverse across C-Bus bridges. Can specify up to four bridges to traverse")] [IRDisplayName("Fourth Route Hop")] [IRCategory("CBus Route")] public byte FourthRouteHope { get; set; }


    }
}
