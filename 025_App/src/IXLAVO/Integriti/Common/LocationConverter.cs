/*
 * Fits an affine map from locations to positions using three corners of a SchematicMap. It solves
 * a 6x6 linear system for a, b, c, d, k and l in px = a·x + b·y + k and py = c·x − d·y + l. The
 * two conversion methods apply this map and its algebraic inverse.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.LinearAlgebra.Factorization;

namespace IXLAVO.Integriti.Common
{
	public class LocationConverter
	{
		private double a, b, c, d, k, l;

		public LocationConverter(SchematicMap map)
		{
			double[,] x = { { 0,0,0,0,1,0},
							{ 0,0,0,0,0,1},
							{ 0,0,0,0,1,0},
							{ 0,0,0,0,0,1},
							{ 0,0,0,0,1,0},
							{ 0,0,0,0,0,1} };

			x[0, 0] = map.TopLeftX;
			x[0, 1] = map.TopLeftY;
			x[1, 2] = map.TopLeftX;
			x[1, 3] = -map.TopLeftY;

			x[2, 0] = map.TopRightX;
			x[2, 1] = map.TopRightY;
			x[3, 2] = map.TopRightX;
			x[3, 3] = -map.TopRightY;

			x[4, 0] = map.BottomRightX;
			x[4, 1] = map.BottomRightY;
			x[5, 2] = map.BottomRightX;
			x[5, 3] = -map.BottomRightY;

			var px = DenseMatrix.OfArray(x);
			// The targets send top-left to (0,0), top-right to (Width,0) and bottom-right to
			// (Width,Height).
			var fx = DenseVector.OfArray(new double[] { 0, 0, map.Width, 0, map.Width, map.Height });

			var solved = px.Inverse() * fx;

			a = solved[0];
			b = solved[1];
			c = solved[2];
			d = solved[3];
			k = solved[4];
			l = solved[5];
		}
		public Vec2D ConvertLocationToPosition(Vec2D loc)
		{
			double px = (a * loc.X) + (b * loc.Y) + k;
			double py = (c * loc.X) - (d * loc.Y) + l;

			return new Vec2D(px, py);
		}
		public Vec2D ConvertPositionToLocation(Vec2D pos)
		{
			// This is the negated determinant of the forward map. If it is zero, the divisions
			// below yield infinity or NaN.
			var div = (a * d) + (b * c);
			var lx = ((d * pos.X) + (b * pos.Y) - (d * k) - (b * l)) / div;
			var ly = ((a * l) - (c * k) + (c * pos.X) - (a * pos.Y)) / div;

			return new Vec2D(lx, ly);
		}
	}
}
