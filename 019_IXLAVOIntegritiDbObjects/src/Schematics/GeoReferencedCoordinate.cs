/*
 * Pairs a position on a map with a geographic coordinate, each held in a Vec2D that starts at (0,
 * 0). The four double properties read and write through those vectors. Because they are
 * XmlIgnore'd, XML serialization carries only VecPosition and VecGeoPosition. The property grid
 * hides those two vectors and shows the doubles grouped into two categories.
 */
using IXLAVO.Util.Translation;
using System.ComponentModel;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects.Schematics
{
    [IRDisplayName("Geo Referenced Coordinates")]
    public class GeoReferencedCoordinate
    {
        Vec2D position = new Vec2D(0, 0);

        Vec2D geoPosition = new Vec2D(0, 0);

        public GeoReferencedCoordinate() { }

        [IRDisplayName("X")]
        [XmlIgnore]
        [IRCategory("Position On Map")]
        public double PositionX
        {
            get { return VecPosition.X; }
            // This changes the existing Vec2D in place, so any other holder of the same instance
            // assigned through VecPosition sees the new X.
            set { VecPosition.X = value; }
        }

        [IRDisplayName("Y")]
        [IRCategory("Position On Map")]
        [XmlIgnore]
        public double PositionY
        {
            get { return VecPosition.Y; }
            set { VecPosition.Y = value; }
        }

        [Browsable(false)]
        public Vec2D VecPosition { get => position; set => position = value; }

        [IRCategory("Geo Referenced Coordinate")]
        [IRDisplayName("X/Longitude")]
        [XmlIgnore]
        public double GeoPositionX
        {
            get { return VecGeoPosition.X; }
            // Longitude maps to X, matching Vec2D.Lng.
            set { VecGeoPosition.X = value; }
        }
        
        [XmlIgnore]
        [IRDisplayName("Y/Latitude")]
        [IRCategory("Geo Referenced Coordinate")]
        public double GeoPositionY
        {
            get { return VecGeoPosition.Y; }
            set { VecGeoPosition.Y = value; }
        }

        [Browsable(false)]
        public Vec2D VecGeoPosition { get => geoPosition; set => geoPosition = value; }

        public override string ToString()
        {
            // Only the geographic coordinate is shown; a geo position of (1, 2) gives "[1, 2]".
            return VecGeoPosition.ToString();
        }
    }
}
