/*
 * Defines the alignment, flip, image-resize and text-sizing choices for design elements. Each enum
 * is tied to EnumDescriptionTypeConverter and labels every member with IRDescription text. Most of
 * these enums start at 1, while ImageResizing starts at 0, so only ImageResizing's default value
 * is a named member (Stretch).
 */
using System.ComponentModel;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.Resources;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
namespace IXLAVO.Integriti.Design.Utilities
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum VerticalAlignment
    {
        [IRDescription("Top")]
        Top = 1,
        [IRDescription("Centre")]
        Centre,
        [IRDescription("Bottom")]
        Bottom
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum HorizontalAlignment
    {
        [IRDescription("Left")]
        Left = 1,
        [IRDescription("Centre")]
        Centre,
        [IRDescription("Right")]
        Right
    }

    /// <summary>
    /// Both is 4, after None at 1, Horizontal at 2 and Vertical at 3.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum FlipDirection
    {
        [IRDescription("None")]
        None = 1,
        [IRDescription("Horizontal")]
        Horizontal,
        [IRDescription("Vertical")]
        Vertical,
        [IRDescription("Both")]
        Both
    }

    /// <summary>
    /// With no explicit values, Stretch is 0 and Scale is 1.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ImageResizing
    {
        [IRDescription("Stretch")]
        Stretch,
        [IRDescription("Scale")]
        Scale
    }

    /// <summary>
    /// BestFit is 1 and WordWrap is 2.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TextSizing
    {
        [IRDescription("Best Fit")]
        BestFit = 1,
        [IRDescription("Word Wrap")]
        WordWrap
    }
}
