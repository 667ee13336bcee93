/*
 * Font style combinations as bit sums of Bold 1, Italic 2, Underline 4 and Strikeout 8, with each
 * mixed member equal to the sum of its parts.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum FontStyleDT
    {
        /// <summary>
        /// UseDefault is 0xFF (255), outside the 0 to 15 range of style sums, so it never collides
        /// with a combination; with no Flags attribute, combinations are listed by name, e.g. Bold,
        /// Italic and Underline give 1 + 2 + 4 = 7, BoldItalicUnderline.
        /// </summary>
        [IRDescription("(Default)")] UseDefault = 0xFF,
        [IRDescription("Regular")] Regular = 0,
        [IRDescription("Bold")] Bold = 1,
        [IRDescription("Italic")] Italic = 2,
        [IRDescription("Underline")] Underline = 4,
        [IRDescription("Strikeout")] Strikeout = 8,
        [IRDescription("Bold/Italic")] BoldItalic = 3,
        [IRDescription("Bold/Underline")] BoldUnderline = 5,
        [IRDescription("Bold/Strikeout")] BoldStrikeout = 9,
        [IRDescription("Bold/Italic/Underline")] BoldItalicUnderline = 7,
        [IRDescription("Bold/Italic/Strikeout")] BoldItalicStrikeout = 11,
        [IRDescription("Bold/Underline/Strikeout")] BoldUnderlineStrikeout = 13,
        [IRDescription("Bold/Italic/Underline/Strikeout")] BoldItalicUnderlineStrikeout = 15,
        [IRDescription("Italic/Underline")] ItalicUnderline = 6,
        [IRDescription("Italic/Strikeout")] ItalicStrikeout = 10,
        [IRDescription("Underline/Strikeout")] UnderlineStrikeout = 12
    }
}
