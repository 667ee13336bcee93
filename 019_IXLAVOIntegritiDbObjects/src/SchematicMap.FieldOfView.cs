namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM.Mapping;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using IXLAVO.ORM;
    using IXLAVO.Integriti.DbObjects.Schematics;
    using System.ComponentModel;
    using IXLAVO.Util.Translation;
    public partial class SchematicMap : Schematic, ILocationContainer
    {
        [Column()]public double BottomLeftY { get; set; }
        [Column()]public double BottomRightX { get; set; }
        [Column()]public double BottomRightY { get; set; }
        /// <summary>
        /// Together with MinZ, this gives the map's level range in the building.
        /// </summary>
        [Column()]public double MaxZ { get; set; }

        /// <summary>
        /// The min Z of the map determines it's height/level on the building and the map group, where lower Z values are closer to the ground. Relevant if
        /// this map is part of a map group.
        /// </summary>
        [IRDisplayName("Z (Min)")]
        [Column()]
        [IRDescription("The min Z of the map determines it's height/level on the building and the map group, where lower Z values are closer to the ground. Relevant if this map is part of a map group.")]
        [IRCategory("Geo Reference")]
        public double MinZ { get; set; }

        /// <summary>
        /// Not in DB - Spawns a new list from the Corner X and Y fields.
        /// </summary>
        [IRDescription("The Corner Coordinates of the Map Starting from Top Left in Clockwise Direction.")]
        [IRCategory("Geo Reference")]
        [ReadOnly(true)]
        [IRDisplayName("Geo Referenced Corner Coordinates")]
        [Visibility(VisLevel.Hidden)]
        public List<Vec2D> CornerCoordinates
        {
            get
            {
                // A new list is built on every read, so changes to it never reach the corner
                // fields. The order is top left, top right, bottom right, bottom left, which is
                // clockwise as the description says.
                return new List<Vec2D>()
                {
                    new Vec2D(TopLeftX, TopLeftY),
                    new Vec2D(TopRightX, TopRightY),
                    new Vec2D(BottomRightX, BottomRightY),
                    new Vec2D(BottomLeftX, BottomLeftY)
                };
            }
        }

        private bool isFovInteriorVisible;

        /// <summary>
        /// This shares its storage with isFovInteriorVisible, so setting either one changes the
        /// other.
        /// </summary>
        public bool MapUnlocked { get => isFovInteriorVisible; set => isFovInteriorVisible = value; }

        /// <summary>
        /// The default of 2 comes from the column definition. The property itself sets no default,
        /// so a new object not loaded from the database starts at 0.
        /// </summary>
        [Column(NotNull = true, DefaultValue = "2")]
        [IRCategory("Camera Field Of View Display Settings")]
        [IRDisplayName("Outline Thickness")]
        public double FovOutlineThickness { get; set; }
        /// <summary>
        /// Option to draw outline around camera field of view triangles
        /// </summary>
        [Column()]
        [IRCategory("Camera Field Of View Display Settings")]
        [IRDisplayName("Show Outline")]
        public bool FovDrawOutline { get; set; }

        /// <summary>
        /// Value must be between 0 and 255.
        /// </summary>
        [IRDisplayName("Opacity")]
        [IRDescription("Value must be between 0 and 255.")]
        [Column(NotNull = true, DefaultValue = "128")]
        [IRCategory("Camera Field Of View Display Settings")]
        public byte FovOpacity { get; set; }

        /// <summary>
        /// This holds the colour packed by ToArgb. Alpha sits in the top byte, so opaque colours
        /// are stored as negative numbers, like this default.
        /// </summary>
        [IRCategory("Camera Field Of View Display Settings")]
        [Column(NotNull = true, DefaultValue = "-8355712")]
        [Browsable(false)]
        [IRDisplayName("Fov Interior Colour Int")]
        public int FovInteriorColorInt { get; set; }

        [IRCategory("Camera Field Of View Display Settings")]
        [IRDisplayName("Interior Colour")]
        public System.Drawing.Color FovInteriorColor
        {
            // FromArgb returns an unnamed colour. Equals against a named colour with the same ARGB
            // value can therefore be false, so compare with ToArgb instead.
            get { return System.Drawing.Color.FromArgb(FovInteriorColorInt); }
            set { FovInteriorColorInt = value.ToArgb(); }
        }
  
        /// <summary>
        /// This is stored the same way as FovInteriorColorInt. The FovOutlineColor wrapper below
        /// reads and writes it through FromArgb and ToArgb.
        /// </summary>
        [IRCategory("Camera Field Of View Display Settings")]
        [Column(NotNull = true, DefaultValue = "-9868951")]
        [Browsable(false)]
        [IRDisplayName("Fov Outline Colour Int")]
        public int FovOutlineColorInt { get; set; }
        [IRDisplayName("Outline Colour")]
        [IRCategory("Camera Field Of View Display Settings")]
        public System.Drawing.Color FovOutlineColor
        {
            get { return System.Drawing.Color.FromArgb(FovOutlineColorInt); }
            set { FovOutlineColorInt = value.ToArgb(); }
        }
        /// <summary>
        /// Properties for the plan layout map view.Option to draw a grid onto the map view to assist with scale.
        /// </summary>
        [IRDisplayName("Enable Grid Overlay")]
        [Column()]
        [IRCategory("Grid Overlay")]
        [IRDescription("")]
        public bool EnableGrid { get; set; }
    }
}
