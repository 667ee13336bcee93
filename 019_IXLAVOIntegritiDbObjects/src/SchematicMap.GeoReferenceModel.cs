using Newtonsoft.Json;
using PostSharp.Patterns.Model;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class SchematicMap : Schematics.Schematic, ILocationContainer
    {
        /// <summary>
        /// Both zoom limits are plain ints that start at 0 on a new instance, and nothing in this
        /// class keeps MinZoom at or below MaxZoom, so any code that reads them as a range has to
        /// handle the two arriving in either order.
        /// </summary>
        [Property]
        [Translatable("Minzoom", "Minzooms")]
        [Description("Minzoom of the map")]
        public virtual int MinZoom
        {
            get;
            set;
        }

        [Property]
        [Translatable("Maxzoom", "Maxzooms")]
        [Description("Maxzoom of the map")]
        public virtual int MaxZoom
        {
            get;
            set;
        }

        /// <summary>
        /// The coordinates are held as one XML string, which is null until set, so readers must
        /// allow for a map that has no reference points yet.
        /// </summary>
        [Property]
        [Translatable("Coordinates", "Coordinates")]
        [Description("Georeferenced coordinates")]
        public virtual string GeoReferencedCoordinatesXML
        {
            get;
            set;
        }

        /// <summary>
        /// This flag is stored apart from the coordinate string and starts as false, and no setter
        /// here ties the two together, so it can be true while the string is null or being
        /// replaced.
        /// </summary>
        [Property]
        [Translatable("Coordinates", "Coordinates")]
        [Description("Georeferenced coordinates finalized")]
        public virtual bool GeoReferencedCoordinatesFinalized
        {
            get;
            set;
        }

        /// <summary>
        /// Schematic Field of View of this Map TopLeft.X.
        /// 
        /// </summary>
        [DataMember, MappingReadOnly, Property]
        [Translatable("Schematic Map TopLeft.X", "Schematic Map TopLeft.Xs")]
        [Description("Schematic Field of View of this Map TopLeft.X.")]
        public virtual double TopLeftX
        {
            // The four field-of-view corners are eight separate doubles, each 0 by default, so a
            // new map's outline collapses to a single point at the origin until all eight are set.
            get;
            set;
        }

        /// <summary>
        /// Schematic Field of View of this Map TopLeft.Y.
        /// 
        /// </summary>
        [DataMember, MappingReadOnly, Property]
        [Translatable("Schematic Map TopLeft.Y", "Schematic Map TopLeft.Ys")]
        [Description("Schematic Field of View of this Map TopLeft.Y.")]
        public virtual double TopLeftY
        {
            // Corners are not required to form a rectangle; for example, TopLeftY 10 with
            // TopRightY 12 is accepted, so consumers should treat the outline as a general
            // quadrilateral.
            get;
            set;
        }

        /// <summary>
        /// Schematic Field of View of this Map TopRight.X.
        /// 
        /// </summary>
        [DataMember, MappingReadOnly, Property]
        [Translatable("Schematic Map TopRight.X", "Schematic Map TopRight.Xs")]
        [Description("Schematic Field of View of this Map TopRight.X.")]
        public virtual double TopRightX
        {
            get;
            set;
        }

        /// <summary>
        /// Schematic Field of View of this Map TopRight.Y.
        /// 
        /// </summary>
        [DataMember, MappingReadOnly, Property]
        [Translatable("Schematic Map TopRight.Y", "Schematic Map TopRight.Ys")]
        [Description("Schematic Field of View of this Map TopRight.Y.")]
        public virtual double TopRightY
        {
            get;
            set;
        }

        /// <summary>
        /// Schematic Field of View of this Map BottomLeft.X.
        /// 
        /// </summary>
        [DataMember, MappingReadOnly, Property]
        [Translatable("Schematic Map BottomLeft.X", "Schematic Map BottomLeft.Xs")]
        [Description("Schematic Field of View of this Map BottomLeft.X.")]
        public virtual double BottomLeftX
        {
            get;
            set;
        }

        /// <summary>
        /// Schematic Field of View of this Map BottomLeft.Y.
        /// 
        /// </summary>
        [DataMember, MappingReadOnly, Property]
        [Translatable("Schematic Map BottomLeft.Y", "Schematic Map BottomLeft.Ys")]
        [Description("Schematic Field of View of this Map BottomLeft.Y.")]
        public virtual double BottomLeftY
        {
            get;
            set;
        }

        /// <summary>
        /// Schematic Field of View of this Map BottomRight.X.
        /// 
        /// </summary>
        [DataMember, MappingReadOnly, Property]
        [Translatable("Schematic Map BottomRight.X", "Schematic Map BottomRight.Xs")]
        [Description("Schematic Field of View of this Map BottomRight.X.")]
        public virtual double BottomRightX
        {
            get;
            set;
        }

        /// <summary>
        /// Schematic Field of View of this Map BottomRight.Y.
        /// 
        /// </summary>
        [DataMember, MappingReadOnly, Property]
        [Translatable("Schematic Map BottomRight.Y", "Schematic Map BottomRight.Ys")]
        [Description("Schematic Field of View of this Map BottomRight.Y.")]
        public virtual double BottomRightY
        {
            get;
            set;
        }

        /// <summary>
        /// Schematic Field of View of this Map MaxZ.
        /// 
        /// </summary>
        [DataMember, MappingReadOnly, Property]
        [Translatable("Schematic Map MaxZ", "Schematic Map MaxZs")]
        [Description("Schematic Field of View of this Map MaxZ.")]
        public virtual double MaxZ
        {
            // MaxZ and MinZ bound the field of view's height; both start at 0 and neither is
            // checked against the other, so a range such as MinZ 5 with MaxZ 2 can be stored.
            get;
            set;
        }

        /// <summary>
        /// Schematic Field of View of this Map MinZ.
        /// 
        /// </summary>
        [DataMember, MappingReadOnly, Property]
        [Translatable("Schematic Map MinZ", "Schematic Map MinZs")]
        [Description("Schematic Field of View of this Map MinZ.")]
        public virtual double MinZ
        {
            get;
            set;
        }

        /// <summary>
        /// FovOutline thickness for Schematic Map
        /// 
        /// </summary>
        [DataMember, MappingReadOnly, Property]
        [Translatable("Schematic Map FovOutline Thickness", "Schematic Map FovOutline Thicknesses")]
        [Description("Thickness of outline for FOV objects on this Schematic Map.")]
        public virtual double FovOutlineThickness
        {
            // The thickness is not clamped here, so zero or a negative value is kept as given.
            get; 
            set;
        }

        /// <summary>
        /// FovDrawOutline for Schematic Map
        /// 
        /// </summary>
        [DataMember, MappingReadOnly, Property]
        [Translatable("Schematic Map FovDraw Outline", "Schematic Map FovDraw Outlines")]
        [Description("Determines if outline for FOV objects is drawn on this Schematic Map.")]
        public virtual bool FovDrawOutline
        {
            // This defaults to false on a new instance, so outlines stay hidden until it is
            // switched on, whatever FovOutlineThickness holds.
            get;
            set;
        }
    }
}
