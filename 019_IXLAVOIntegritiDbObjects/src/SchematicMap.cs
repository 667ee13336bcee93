/*
 * A persisted schematic map whose constructor fills in canvas, grid and field-of-view defaults.
 * The two colours are kept in string columns as ARGB integers and converted back to Color on read.
 * The background image is passed through to the composed MapData, which holds either SVG text or
 * raw image bytes.
 */
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Model;
using System;
using System.Drawing;


namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Schematic Map", "Schematic Maps")]
    [Table]
    public partial class SchematicMap : Schematic, ILocationContainer
    {
        public SchematicMap()
        {

            // Both colour assignments below run through their property setters, so after
            // construction each Xml column holds the ARGB text of white.
            BackgroundBorderWidth = 2;
            Width = 1200;
            Height = 800;
            BackgroundColor = Color.White;
            BackgroundBorderColor = Color.White;
            DefaultTextFont = new Font("Arial", 12, FontStyle.Regular);

            EnableGrid = false;
            SnapToGrid = false;
            BlockHeight = 50;
            BlockWidth = 50;
            MajorGridLineColor = Color.DimGray;
            MinorGridLineColor = Color.LightGray;
            SelectedGridLineColor = Color.RoyalBlue;

            FovDrawOutline = true;
            FovOutlineThickness = 2;
            FovOpacity = 128;
            FovInteriorColor = Color.Gray;
            FovOutlineColor = Color.DimGray;
        }

        /// <summary>
        /// Created by the initializer before the constructor body runs, so a new map always has a
        /// data object for BackgroundImage to write into.
        /// </summary>
        [Composition]
        [ManyToOne(ColumnName = "SchematicMapData_ID")]
        [DelayLoad(true)]
        public SchematicMapData MapData { get; set; } = new SchematicMapData();

        [Column(ColumnName = "OLD_ID")]
        public long OldID { get; set; } = 0;

        [IRDisplayName("Map Version"), IRDescription("The version of the map")]
        [System.ComponentModel.ReadOnly(true)]
        [Column]
        [Visibility(VisLevel.Hidden)]
        public int MapVersion { get; set; } = 5;

        [Column]
        [IRDisplayName("Search Rank")]
        [IRDescription("When 'Show on Map' actions occur, the system will show the map with the lowest 'Search Rank' that contains the selected item.")]
        [IRCategory("Configuration")]
        public int SearchRank { get; set; } = 1000;


        [Column]
        [IRDescription("")]
        [IRCategory("Configuration")]
        [IRDisplayName("Background Width")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public int Width { get; set; }


        [Column]
        [IRDescription("")]
        [IRCategory("Configuration")]
        [IRDisplayName("Background Height")]
        public int Height { get; set; }



        [System.ComponentModel.BrowsableAttribute(false)]
        [Column]
        public String BackgroundColorXml { get; set; }

        /// <summary>
        /// Reads back whatever integer text the column holds; null, empty or non-numeric text
        /// yields Color.White. White is stored as "-1", which reads back as FromArgb(-1): the same
        /// ARGB value, but an unnamed Color, so == against Color.White is false.
        /// </summary>
        [IRDescription("")]
        [IRCategory("Configuration")]
        [IRDisplayName("Background Colour")]
        public Color BackgroundColor
        {
            get
            {
                int colorAsInt = 0;
                if (int.TryParse(BackgroundColorXml, out colorAsInt))
                {
                    return Color.FromArgb(colorAsInt);
                }
                else
                {
                    return Color.White;
                }
            }
            set
            {
                // ToArgb packs alpha with the RGB channels, so transparency survives the round
                // trip.
                this.BackgroundColorXml = value.ToArgb().ToString();
            }
        }




        [System.ComponentModel.BrowsableAttribute(false)]
        [Column]
        public String BackgroundBorderColorXml { get; set; }

        /// <summary>
        /// Uses the same ARGB-text storage and white fallback as BackgroundColor, on its own
        /// column.
        /// </summary>
        [IRDescription("")]
        [IRCategory("Configuration")]
        [IRDisplayName("Background Border Colour")]
        public Color BackgroundBorderColor
        {
            get
            {
                int colorAsInt = 0;
                if (int.TryParse(BackgroundBorderColorXml, out colorAsInt))
                {
                    return Color.FromArgb(colorAsInt);
                }
                else
                {
                    return Color.White;
                }
            }
            set
            {
                this.BackgroundBorderColorXml = value.ToArgb().ToString();
            }
        }


        [IRDescription("")]
        [IRCategory("Configuration")]
        [IRDisplayName("Background Border Width")]
        [Column]
        public int BackgroundBorderWidth { get; set; }

        [IRDescription("")]
        [IRCategory("Configuration")]
        [IRDisplayName("Background Image")]
        public object BackgroundImage
        {
            get
            {
                // SVG text wins whenever it has non-blank content; otherwise the byte array is
                // returned, or null when MapData is absent.
                if (!string.IsNullOrWhiteSpace(MapData?.BackgroundImageSVGXML))
                    return MapData.BackgroundImageSVGXML;
                else
                    return MapData?.BackgroundImageData;
            }
            set
            {
                // Each assignment clears the other store, so a string drops any bytes and a byte
                // array drops any SVG. Any other value, including null, clears both. A
                // whitespace-only string is stored, but the getter then skips it and finds no
                // bytes, so it reads back as null.
                MapData.BackgroundImageSVGXML = value is string str ? str : null;
                MapData.BackgroundImageData = value is byte[] data ? data : null;
            }
        }


        public static int DefaultAlertSize = 10;



        /// <summary>
        /// Copied from the static value when each instance is created, so changing DefaultAlertSize
        /// later affects only maps constructed afterwards.
        /// </summary>
        private int alertSizeValue = DefaultAlertSize;


    }
}
