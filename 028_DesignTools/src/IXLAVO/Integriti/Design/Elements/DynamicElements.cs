/*
 * Defines the option sets the design tools use for element placement, tag placement, visibility,
 * tag sizing, zoom anchoring and element kind. Each enum is tied to EnumDescriptionTypeConverter,
 * and each member carries an IRDescription label for that converter to work with. Two enums also
 * carry CustomEnumSort lists whose order differs from their numeric order. The numbers themselves
 * matter: a few members are set explicitly (Disabled 100, PresenterSetting 120) and the rest count
 * up from the member before, so inserting or reordering members changes their values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using IXLAVO.Integriti.DbObjects;
using Newtonsoft.Json;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using DevExpress.Utils;
using System.Resources;

namespace IXLAVO.Integriti.Design.Elements
{    
    /// <summary>
    /// The sort list starts with 100 (Disabled) and then runs 0 to 7, so Disabled leads even though
    /// its value is the highest. This enum has no Center - Center, so CenterRight is 3 here but 5
    /// in TagPositionTypes, and converting between the two by number does not keep the name.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [CustomEnumSort(100, 0, 1, 2, 3, 4, 5, 6, 7)]
    public enum StaticPositionTypes
    {
        [IRDescription("Disabled")]
        Disabled = 100,

        [IRDescription("Top - Left")]
        TopLeft = 0,

        [IRDescription("Top - Center")]
        TopCenter,

        [IRDescription("Top - Right")]
        TopRight,

        [IRDescription("Center - Left")]
        CenterLeft,

        [IRDescription("Center - Right")]
        CenterRight,

        [IRDescription("Bottom - Left")]
        BottomLeft,

        [IRDescription("Bottom - Center")]
        BottomCenter,

        [IRDescription("Bottom - Right")]
        BottomRight
    }

    /// <summary>
    /// The sort list puts PresenterSetting (120) and Disabled (110) first, then the nine grid
    /// positions 0 to 8, and UserDefined (100) last.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]    
    [CustomEnumSort(120, 110, 0, 1, 2, 3, 4, 5, 6, 7, 8, 100)]
    public enum TagPositionTypes
    {           
        [IRDescription("Disabled")]
        Disabled = 110,

        [IRDescription("Use Presenter Settings")]
        PresenterSetting = 120,

        [IRDescription("Top - Left")]
        TopLeft = 0x0,

        [IRDescription("Top - Center")]
        TopCenter,

        [IRDescription("Top - Right")]
        TopRight,

        [IRDescription("Center - Left")]
        CenterLeft,

        [IRDescription("Center - Center")]
        CenterCenter,

        [IRDescription("Center - Right")]
        CenterRight,

        [IRDescription("Bottom - Left")]
        BottomLeft,

        [IRDescription("Bottom - Center")]
        BottomCenter,

        [IRDescription("Bottom - Right")]
        BottomRight,

        /// <summary>
        /// UserDefined is marked not browsable but still appears in the sort list, so a value set
        /// in code keeps a place in the order.
        /// </summary>
        [Browsable(false)]
        [IRDescription("User Defined")]
        UserDefined = 100
            
    }

    /// <summary>
    /// Numbering starts at 1, so VisibleRange is 2.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DynamicVisibilities
    {
        [IRDescription("Always Visible")]
        VisibleAlways = 1,

        [IRDescription("Visible Within Range")]
        VisibleRange
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum StaticVisibilties
    {
        [IRDescription("Always")]
        Always = 1,

        [IRDescription("When Map Selected")]
        MapSelection = 0
    }

    /// <summary>
    /// Members without an explicit value count up from Element = 0, for example GroupElement is 9
    /// and Background is 21. Inserting a member shifts the value of every member after it.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ElementTypes
    {
        [IRDescription("Element")]
        Element = 0,

        [IRDescription("Image")]
        BitmapElement,

        [IRDescription("Icon")]
        IconElement,

        [IRDescription("Shape")]
        ShapeElement,

        [IRDescription("Rectangle")]
        RectangleShapeElement,

        [IRDescription("Line")]
        LineShapeElement,

        [IRDescription("Ellipse")]
        EllipseShapeElement,

        [IRDescription("Free Form")]
        FreeFormShapeElement,

        [IRDescription("Multi-segment Line")]
        MultiSegmentLineShapeElement,

        [IRDescription("Group")]
        GroupElement,

        [IRDescription("Label")]
        LabelElement,

        [IRDescription("Sector")]
        SectorElement,

        [IRDescription("Fov Sector")]
        FovSectorElement,

        [IRDescription("Fov Free Form")]
        FovFreeFormShapeElement,

        [IRDescription("Text Box")]
        TestBoxElement,

        // Kinds the map element details name (SchematicElementDetails.RequestUpdate).
        [IRDescription("Rounded Rectangle")]
        RoundedRectangle,

        /// <summary>
        /// Pod is 16, following RoundedRectangle at 15.
        /// </summary>
        [IRDescription("Pod")]
        Pod,

        [IRDescription("Map")]
        Map,

        [IRDescription("Layer")]
        Layer,
        // Kinds the card designer's property list names (PhotoIdElementPropertiesControl).
        [IRDescription("Marker")]
        Marker,
        [IRDescription("Tile")]
        Tile,
        [IRDescription("Background")]
        Background
    }        
    
    /// <summary>
    /// Auto is 0, so a TagSizeTypes left at its default is Auto.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum TagSizeTypes
    {
        [IRDescription("Auto")]
        Auto = 0,

        [IRDescription("User Defined")]
        UserDefined = 1
    }

    /// <summary>
    /// Every value here is explicit. TopLeft through BottomRight use the same numbers 0 to 8 as the
    /// matching TagPositionTypes members, and AbsolutePosition adds 9.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ZoomHVPositions
    {
        [IRDescription("Top - Left")]
        TopLeft = 0,
            
        [IRDescription("Top - Center")]
        TopCenter = 1,

        [IRDescription("Top - Right")]
        TopRight = 2,

        [IRDescription("Center - Left")]
        CenterLeft = 3,

        [IRDescription("Center - Center")]
        CenterCenter = 4,

        [IRDescription("Center - Right")]
        CenterRight = 5,

        [IRDescription("Bottom - Left")]
        BottomLeft = 6,

        [IRDescription("Bottom - Center")]
        BottomCenter = 7,

        [IRDescription("Bottom - Right")]
        BottomRight = 8,

        [IRDescription("Specify A Position")]
        AbsolutePosition = 9
    }
}
