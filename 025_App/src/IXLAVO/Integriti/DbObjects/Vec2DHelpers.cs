/*
 * Extension methods for 2D vector arithmetic and geometry on Vec2D. Set, AddTo, SubFrom, MultWith,
 * DivBy, RotateBy and Normalize assign X and Y on the vector they are called on. Add, Sub, Div,
 * Clone and Rotate return a new Vec2D instead. The length methods build on Dot, and
 * IsInsideNonAxisAlignedRect runs the cheaper bounding-box test before its projection test.
 */
using System;
using System.Drawing;

using IXLAVO.Integriti.DbObjects.Schematics;

namespace IXLAVO.Integriti.DbObjects
{
    public static class Vec2DHelpers
    {
        public static void Set(this Vec2D vec, double x, double y)
        {
            vec.X = x;
            vec.Y = y;
        }
        public static void Set(this Vec2D vec1, Vec2D vec2)
        {
            vec1.X = vec2.X;
            vec1.Y = vec2.Y;
        }
        /// <summary>
        /// Point's integer coordinates widen to double. Set(Size) likewise maps Width to X and
        /// Height to Y.
        /// </summary>
        public static void Set(this Vec2D vec, Point p)
        {
            vec.X = p.X;
            vec.Y = p.Y;
        }
        public static void Set(this Vec2D vec, Size size)
        {
            vec.X = size.Width;
            vec.Y = size.Height;
        }

        /// <summary>
        /// Stores latitude in Y and longitude in X, the reverse of the argument order.
        /// </summary>
        public static void SetLatLng(this Vec2D vec, double lat, double lng)
        {
            vec.Y = lat;
            vec.X = lng;
        }

        public static void AddTo(this Vec2D vec, double x, double y)
        {
            vec.X = vec.X + x;
            vec.Y = vec.Y + y;
        }
        public static void AddTo(this Vec2D vec1, Vec2D vec2)
        {
            vec1.X = vec1.X + vec2.X;
            vec1.Y = vec1.Y + vec2.Y;
        }
        public static Vec2D Add(this Vec2D v1, Vec2D v2)
        {
            return new Vec2D(v1.X + v2.X, v1.Y + v2.Y);
        }

        public static void SubFrom(this Vec2D vec1, Vec2D vec2)
        {
            vec1.X = vec1.X - vec2.X;
            vec1.Y = vec1.Y - vec2.Y;
        }

        public static Vec2D Sub(this Vec2D vec1, Vec2D vec2)
        {
            return new Vec2D(vec1.X - vec2.X, vec1.Y - vec2.Y);
        }

        /// <summary>
        /// Multiplies component by component rather than forming a dot product: (2,3) with (4,5)
        /// becomes (8,15).
        /// </summary>
        public static void MultWith(this Vec2D vec1, Vec2D vec2)
        {
            vec1.X = vec1.X * vec2.X;
            vec1.Y = vec1.Y * vec2.Y;
        }

        public static void MultWith(this Vec2D vec1, double v)
        {
            vec1.X = vec1.X * v;
            vec1.Y = vec1.Y * v;
        }

        /// <summary>
        /// Divides component by component. Under double division, a zero component in vec2 makes
        /// that coordinate infinity or NaN instead of throwing.
        /// </summary>
        public static void DivBy(this Vec2D vec1, Vec2D vec2)
        {
            vec1.X = vec1.X / vec2.X;
            vec1.Y = vec1.Y / vec2.Y;
        }

		public static void DivBy(this Vec2D v, double s)
		{	
			v.X = v.X/s;
		    v.Y = v.Y/s;
		}

        public static Vec2D Div(this Vec2D vec1, double s) 
        {
            return new Vec2D(vec1.X / s, vec1.Y / s);
        }
        public static double Dot(this Vec2D u, Vec2D v)
        {
            return u.X * v.X + u.Y * v.Y;
        }
        public static double Normalize(this Vec2D v)
        {
            // normalize the vec and return the vecs length
            double length = v.Length();
            // For a zero-length vector this divides 0 by 0, so both components become NaN and 0 is
            // returned.
            v.DivBy(length);

            return length;
        }
        /// <summary>
        /// Takes the minimum and maximum X and Y over the four corners and tests p against them
        /// with inclusive bounds, so points on an edge count as inside. Seeding the bounds from a
        /// and then visiting a again in the loop changes nothing.
        /// </summary>
        public static bool IsInsideBBoxOfNonAxisAlignedRect(this Vec2D p, Vec2D a, Vec2D b, Vec2D c, Vec2D d)
        {
            Vec2D[] coords = { a, b, c, d };
            double minX = a.X, maxX = a.X, minY = a.Y, maxY = a.Y;

            foreach (Vec2D v in coords)
            {
                if (minX > v.X) minX = v.X;
                if (maxX < v.X) maxX = v.X;
                if (minY > v.Y) minY = v.Y;
                if (maxY < v.Y) maxY = v.Y;
            }

            if (p.X < minX || p.X > maxX || p.Y < minY || p.Y > maxY) { return false; }

            return true;
        }
        /// <summary>
        /// Treats a, b and c as consecutive corners; d only feeds the bounding-box check. p is
        /// inside when its projection on ab lies within [0, |ab|²] and its projection on bc lies
        /// within [0, |bc|²]. Example: a=(0,0), b=(2,0), c=(2,1) and p=(1,0.5) give ab·ap=2, which
        /// is in [0,4], and bc·bp=0.5, which is in [0,1], so the result is true.
        /// </summary>
        public static bool IsInsideNonAxisAlignedRect(this Vec2D p, Vec2D a, Vec2D b, Vec2D c, Vec2D d)
        {
            if (!IsInsideBBoxOfNonAxisAlignedRect(p, a, b, c, d))
            {
                return false;
            }

            Vec2D ab = new Vec2D(b.X - a.X, b.Y - a.Y);
            Vec2D bc = new Vec2D(c.X - b.X, c.Y - b.Y);

            Vec2D ap = new Vec2D(p.X - a.X, p.Y - a.Y);
            Vec2D bp = new Vec2D(p.X - b.X, p.Y - b.Y);

            double abAp = ab.Dot(ap);
            double bcBp = bc.Dot(bp);

            if (0 <= abAp && abAp <= ab.Dot(ab) && 0 <= bcBp && bcBp <= bc.Dot(bc))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Narrowing to float can lose precision for large or finely detailed coordinates.
        /// </summary>
        public static PointF GetPointF(this Vec2D vec)
        {
            return new PointF((float)vec.X, (float)vec.Y);
        }

        public static Vec2D Clone(this Vec2D vec)
        {
            return new Vec2D(vec.X, vec.Y);
        }

        public static double Length(this Vec2D vec)
        {
            return Math.Sqrt(vec.LengthSqr());
        }
        /// <summary>
        /// Returns the square root of the dot product of the two vectors, through LengthSqr(v, u).
        /// When vec2 equals vec, this is the ordinary length.
        /// </summary>
        public static double Length(this Vec2D vec, Vec2D vec2)
        {
            return Math.Sqrt(vec.LengthSqr(vec2));
        }
        public static double LengthSqr(this Vec2D v)
        {
            return v.Dot(v);
        }
        public static double LengthSqr(this Vec2D v, Vec2D u)
        {
            return v.Dot(u);
        }
        /// <summary>
        /// Applies RotateBy to a new Vec2D constructed from v rather than to v itself.
        /// </summary>
        public static Vec2D Rotate(this Vec2D v, double angle)
        {
            var vec = new Vec2D(v);
            vec.RotateBy(angle);

            return vec;
        }
        /// <summary>
        /// Converts the angle with Common.Util.DegToRad before taking sin and cos. The rotation
        /// then maps (x, y) to (x·cos − y·sin, x·sin + y·cos), so a converted angle of π/2 turns
        /// (1,0) into (0,1), up to rounding.
        /// </summary>
        public static void RotateBy(this Vec2D v, double angle)
        {
            double rotat = Common.Util.DegToRad(angle);
            double sinus = Math.Sin(rotat);
            double cosinus = Math.Cos(rotat);

            // Both results are computed from the old X and Y before Set writes them back, so vY
            // does not use the new X.
            double vX = v.X * cosinus - v.Y * sinus;
            double vY = v.X * sinus + v.Y * cosinus;

            v.Set(vX, vY);
        }

        /// <summary>
        /// Returns Math.Acos of the raw dot product in radians. This equals the angle between the
        /// vectors only when both have length 1, and a dot product outside [-1, 1] gives NaN.
        /// </summary>
        public static double AngleTo(this Vec2D v, Vec2D u)
        {
            return Math.Acos(v.Dot(u));
        }

    }
}
