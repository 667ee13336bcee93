/*
 * Holds a mutable 2D point of doubles with value equality. Lat and Lng are aliases for Y and X and
 * are excluded from XML.
 */
using System;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects.Schematics
{
    public class Vec2D
    {
        public Vec2D() { }

        public Vec2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Copies the values, so later changes to v do not affect this instance.
        /// </summary>
        public Vec2D(Vec2D v)
        {
            this.X = v.X;
            this.Y = v.Y;
        }

        public virtual double X { get; set; }
        public virtual double Y { get; set; }

        [XmlIgnore()]
        public double Lat { get { return this.Y; } set { this.Y = value; } }

        [XmlIgnore()]
        public double Lng { get { return this.X; } set { this.X = value; } }

        public override string ToString()
        {
            return String.Format("[{0}, {1}]", X, Y);
        }

        public override bool Equals(object obj)
        {
            Vec2D v = obj as Vec2D;

            if (v == null)
                return false;

            // The comparison is exact, so 0.1 + 0.2 and 0.3 count as different.
            return ((this.X == v.X) && (this.Y == v.Y));
        }

        public override int GetHashCode()
        {
            // Equal vectors hash alike, but swapped pairs such as (1, 2) and (2, 1) collide.
            return X.GetHashCode() + (Y.GetHashCode());
        }
    }
}
