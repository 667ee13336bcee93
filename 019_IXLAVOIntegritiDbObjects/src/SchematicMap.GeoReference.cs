/*
 * Extends the schematic map with persisted settings: two flags that turn on automatic updates when
 * the schematic is saved, zoom limits, geo-reference data and corner coordinates. The background
 * image bytes are decoded on demand into a standalone bitmap. Geo-referenced coordinates are
 * stored in one XML column and exposed as a list that is deserialized once and then cached.
 * Assigning that list re-serializes it, keeping the column and the cache in step.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;
using PostSharp.Patterns.Model;
using IXLAVO.Integriti.DbObjects.Schematics;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class SchematicMap : Schematic, ILocationContainer
    {
        [IRDisplayName("Auto-Update Entity Positions")]
        [IRDescription("Optionally disable automatic updating of Entity Positions when this Schematic is saved. If enabled, positions of the associated Entities of all elements on this Schematic will automatically be updated to match their current positions on the Schematic whenever the Schematic is saved.")]
        [Column]
        [IRCategory("Auto-Update")]
        public bool AutoUpdateEntityPositions { get; set; }

        [IRDisplayName("Auto-Update Associations")]
        [IRDescription("Optionally disable automatic updating of Integrated Devices Entity Associations when this Schematic is saved. If enabled, Entity Associations of all Integrated Devices on this Schematic will automatically be updated to only include Areas or Locations the Integrated Devices are within the bounds of, and other Entities inside the FOVs of the Integrated Devices.\r\nSee the 'Integriti Schematics - Editor' manual for more deatils.")]
        [Column]
        [IRCategory("Auto-Update")]
        public bool AutoUpdateIntegratedDeviceAssociations { get; set; }

        /// <summary>
        /// With MinZoom limited to 0–100 and MaxZoom to 100 or more, any values that pass
        /// validation keep MinZoom at or below MaxZoom; both may be 100.
        /// </summary>
        [Range(0, 100)]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Zoom Settings")]
        [IRDisplayName("Minimum Zoom Value")]
        [IRDescription("Must be less then or equal to 100")]
        [Column]
        public int MinZoom { get; set; }

        [Range(100, int.MaxValue)]
        [IRDescription("Must be greater than or equal to 100")]
        [IRDisplayName("Maximum Zoom Value")]
        [IRCategory("Zoom Settings")]
        [Column]
        public int MaxZoom { get; set; }

        public System.Drawing.Bitmap BackgroundImageBitmap
        {
            get
            {
                // Returns null when BackgroundImage is null or holds anything other than a byte
                // array.
                if (!(BackgroundImage is byte[])) return null;
                var backImage = BackgroundImage as byte[];

                using (var ms = new System.IO.MemoryStream(backImage))
                using (var decoded = new System.Drawing.Bitmap(ms))
                {
                    // The stream-backed bitmap is copied so the result stays usable after the
                    // stream is disposed; each read allocates a new Bitmap, which the caller owns.
                    return new System.Drawing.Bitmap(decoded);
                }
            }
        }

        [Column]
        public string GeoReferencedCoordinatesXML { get; set; }

        /// <summary>
        /// A null value means the XML has not been read yet.
        /// </summary>
        private List<GeoReferencedCoordinate> geoReferencePoints;

        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("Geo Referenced Coordinates")]
        [IRCategory("Geo Reference")]
        [IRDescription("")]
        public List<GeoReferencedCoordinate> GeoReferencedCoordinates
        {
            get 
            {
                // After the first read the cache wins: later direct writes to
                // GeoReferencedCoordinatesXML are not reflected here.
                if(geoReferencePoints == null)
                {
                    geoReferencePoints = SerializeHelper.DeserializeItem<List<GeoReferencedCoordinate>>(GeoReferencedCoordinatesXML);
                    // Missing XML, or XML that deserializes to null, yields an empty list, so
                    // callers never get null.
                    if(geoReferencePoints == null)
                        geoReferencePoints = new List<GeoReferencedCoordinate>();
                }

                // Changes made to the returned list reach the XML column only when the list is
                // assigned back through the setter.
                return geoReferencePoints;
            }
            set
            {
                geoReferencePoints = value;
                // Serializing on assignment keeps the persisted column matching the cached list.
                GeoReferencedCoordinatesXML = SerializeHelper.SerializeItem(geoReferencePoints);
            }
        }

        [Visibility(VisLevel.Hidden)]
        [IRDisplayName("Coordinates Finalized")]
        [IRCategory("Geo Reference")]
        [IRDescription("")]
        [Column]
        public bool GeoReferencedCoordinatesFinalized { get; set; }

        [Column]
        public double TopLeftX { get; set; }
        [Column]
        public double TopLeftY { get; set; }

        [Column]
        public double TopRightX { get; set; }
        [Column]
        public double TopRightY { get; set; }

        [Column]
        public double BottomLeftX { get; set; }
    }
}
