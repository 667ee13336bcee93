/*
 * Geometry helpers for placing and testing positions in a plan, plus the BoundingBox container
 * type they build and read. Point tests run a cheap box check first, then an exact check: a
 * rotated-rectangle test plus a height range for containers, and a crossing-count test for
 * polygons whose bounds ComputeBounds can supply. DestinationPoint turns a start
 * latitude/longitude, a distance and a bearing into a new point, and GetPointsAroundCentre calls
 * it four times. FindFreeCellPosition shares a static grid of 101 by 101 cells with its private
 * helpers; each call resets the grid and marks the cells holding container centres before it picks
 * a free cell.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Mqtt
{
    public static class GeoHelpers
    {
        #region ILocationProvider Extensions
        /// <summary>
        /// Mean Earth radius in meters; DestinationPoint divides distances by it to get angular
        /// distance in radians.
        /// </summary>
        public const double EarthRadius = 6371000.0;

        public static bool IsZero(this ILocationProvider src)
        {
            if (src == null) return false;
            if (src.XPosition != 0 || src.YPosition != 0 || src.ZPosition != 0) return true;
            return false;
        }

        public static bool IsSamePosition(this ILocationProvider src1, ILocationProvider src2)
        {
            if (src1.XPosition != src2.XPosition || src1.YPosition != src2.YPosition || src1.ZPosition != src2.ZPosition) return false;
            return true;
        }

        /// <summary>
        /// Overwrites the three coordinates of src with those of dest, so the value flows from the
        /// second argument into the first.
        /// </summary>
        public static void CopyPositionFrom(this ILocationProvider src, ILocationProvider dest)
        {
            src.XPosition = dest.XPosition;
            src.YPosition = dest.YPosition;
            src.ZPosition = dest.ZPosition;
        }

        public static Vec2D ToVec2D(this ILocationProvider src)
        {
            return new Vec2D(src.XPosition, src.YPosition);
        }

        /// <summary>
        /// Only X and Y are used, so a point at any height can pass; IsInsideContainer adds the
        /// height test.
        /// </summary>
        public static bool IsInsideRotatedContainer(this ILocationProvider ilp, ILocationContainer cont)
        {
            var p = new Vec2D(ilp.XPosition, ilp.YPosition);
            var topLeft = new Vec2D(cont.TopLeftX, cont.TopLeftY);
            var topRight = new Vec2D(cont.TopRightX, cont.TopRightY);
            var bottomRight = new Vec2D(cont.BottomRightX, cont.BottomRightY);
            var bottomLeft = new Vec2D(cont.BottomLeftX, cont.BottomLeftY);
            return Vec2DHelpers.IsInsideNonAxisAlignedRect(p, topLeft, topRight, bottomRight, bottomLeft);
        }

        /// <summary>
        /// Treats the container as axis-aligned, using only its top-left corner as the minimum and
        /// its bottom-right corner as the maximum, with Y growing downward; points on an edge count
        /// as inside.
        /// </summary>
        public static bool IsInsideBounds(this ILocationProvider ilp, ILocationContainer cont)
        {
            double minX = cont.TopLeftX;
            double maxX = cont.BottomRightX;
            double minY = cont.TopLeftY;
            double maxY = cont.BottomRightY;
            if (ilp.XPosition < minX || ilp.XPosition > maxX) return false;
            if (ilp.YPosition < minY || ilp.YPosition > maxY) return false;
            return true;
        }

        /// <summary>
        /// With a real range the test is half-open: for MinZ 0 and MaxZ 3, Z 0 passes and Z 3
        /// fails. When MaxZ is not above MinZ, only a Z exactly equal to MinZ passes.
        /// </summary>
        public static bool IsWithinHeight(this ILocationProvider ilp, ILocationContainer cont)
        {
            if (cont.MaxZ > cont.MinZ)
            {
                if (ilp.ZPosition < cont.MinZ || ilp.ZPosition >= cont.MaxZ) return false;
                return true;
            }
            else
            {
                if (ilp.ZPosition == cont.MinZ) return true;
            }

            return false;
        }

        /// <summary>
        /// Needs both the rotated-rectangle test on X/Y and the height test to pass.
        /// </summary>
        public static bool IsInsideContainer(this ILocationProvider ilp, ILocationContainer cont)
        {
            if (!ilp.IsInsideRotatedContainer(cont)) return false;
            if (!ilp.IsWithinHeight(cont)) return false;
            return true;
        }

        #endregion ILocationProvider Extensions

        #region ILocationContainer Extensions

        public static bool IsZero(this ILocationContainer cont)
        {
            if (cont.TopLeftX == 0 && cont.TopLeftY == 0 && cont.TopRightX == 0 && cont.TopRightY == 0 && cont.BottomRightX == 0 && cont.BottomRightY == 0 && cont.BottomLeftX == 0 && cont.BottomLeftY == 0) return false;
            return true;
        }

        public static Vec2D CenterPoint(this ILocationContainer cont)
        {
            return new Vec2D((cont.TopLeftX + cont.BottomRightX) / 2, (cont.TopLeftY + cont.BottomRightY) / 2);
        }

        /// <summary>
        /// Builds an axis-aligned box around the points by tracking the running minimum and maximum
        /// of X and Y.
        /// </summary>
        public static ILocationContainer ComputeBounds(List<Vec2D> lp)
        {
            var output = new BoundingBox();
            // With fewer than three points no polygon exists, and the box is returned with all
            // coordinates left at zero.
            if (lp.Count > 2)
            {
                for (int i = 0; i < lp.Count; i++)
                {
                    Vec2D item = lp[i];
                    double xPos = item.X;
                    double yPos = item.Y;

                    // Seeds the extremes from the first point so the comparisons below start from
                    // a real value rather than from zero.
                    if (i == 0)
                    {
                        output.LeastX = output.GreatestX = xPos;
                        output.LeastY = output.GreatestY = yPos;
                    }

                    if (output.LeastX > xPos) { output.LeastX = xPos; }
                    if (output.LeastY > yPos) { output.LeastY = yPos; }
                    if (output.GreatestX < xPos) { output.GreatestX = xPos; }
                    if (output.GreatestY < yPos) { output.GreatestY = yPos; }
                }
            }
            return output;
        }

        /// <summary>
        /// Both arguments must be BoundingBox instances, since only that type exposes the
        /// Least/Greatest setters; src grows in place to also cover toEncompass.
        /// </summary>
        public static void ExpandBounds(this ILocationContainer src, ILocationContainer toEncompass)
        {
            var srcBox = src as BoundingBox;
            var toEncompassBox = toEncompass as BoundingBox;

            srcBox.LeastX = Math.Min(srcBox.LeastX, toEncompassBox.LeastX);
            srcBox.LeastY = Math.Min(srcBox.LeastY, toEncompassBox.LeastY);
            srcBox.GreatestX = Math.Max(srcBox.GreatestX, toEncompassBox.GreatestX);
            srcBox.GreatestY = Math.Max(srcBox.GreatestY, toEncompassBox.GreatestY);
        }

        /// <summary>
        /// Callers testing many points against one polygon can pass its bounds once in
        /// encompassingRect, so ComputeBounds is not rerun for each point.
        /// </summary>
        public static bool IsInsidePolygon(this ILocationProvider ilp, List<Vec2D> floorPlan, ILocationContainer encompassingRect = null)
        {
            if (encompassingRect == null)
            {
                encompassingRect = ComputeBounds(floorPlan);
            }

            // Points outside the bounding box return false before the per-edge loop runs.
            var PosInRect = IsInsideBounds(ilp, encompassingRect);
            if (!PosInRect) return false;

            // Even-odd rule: the flag flips once for each polygon edge that a horizontal ray from
            // the point toward smaller X crosses, so an odd count leaves it true. j trails i by
            // one vertex, so the first pass pairs the last vertex with the first and closes the
            // polygon.
            bool wn = false;
            int j = floorPlan.Count - 1;

            for (int i = 0; i < floorPlan.Count; i++)
            {
                // Only edges that straddle the point's Y can meet the ray; using < on one end and
                // >= on the other keeps a vertex lying exactly on that line from being counted
                // twice.
                if (((floorPlan[i].Y < ilp.YPosition) && (floorPlan[j].Y >= ilp.YPosition)) ||
                     ((floorPlan[j].Y < ilp.YPosition) && (floorPlan[i].Y >= ilp.YPosition)))
                {
                    // If both ends lie to the right, the crossing is on the far side and is
                    // skipped; otherwise the X where the edge meets the line is interpolated. For
                    // square (0,0),(10,0),(10,10),(0,10) and point (5,5), only the left edge
                    // crosses, at X 0, so the result is true.
                    if ((floorPlan[i].X > ilp.XPosition) && (floorPlan[j].X > ilp.XPosition))
                    { }
                    else if ((floorPlan[i].X + (ilp.YPosition - floorPlan[i].Y) / (floorPlan[j].Y - floorPlan[i].Y) * (floorPlan[j].X - floorPlan[i].X) < ilp.XPosition))
                    {
                        wn = !wn;
                    }
                }
                j = i;
            }

            return wn;
        }
        #endregion ILocationContainer Extensions

        #region Lat, Lon extensions
        /// <summary>
        /// Calculates the end point from a given source at a given range (meters) and bearing (degrees).
        /// This methods uses simple geometry equations to calculate the end point.
        /// </summary>
        /// <param name="src">Start point</param>
        /// <param name="dist">Distance in meters</param>
        /// <param name="deg">Bearing in degrees</param>
        public static Vec2D DestinationPoint(Vec2D src, double dist, double deg)
        {
            Vec2D output = new Vec2D();

            // Distance over radius gives the angular distance, and its component along the
            // meridian moves the latitude directly.
            var distMetersRadians = dist / EarthRadius;
            var lat1R = Util.DegToRad(src.Lat);
            var lon1R = Util.DegToRad(src.Lng);
            var radcourse = Util.DegToRad(deg);

            var destLatR = distMetersRadians * Math.Cos(radcourse);
            var destLat = lat1R + destLatR;

            // A latitude carried past a pole is reflected back, so 100 degrees becomes 80 degrees.
            if (Math.Abs(destLat) > Math.PI/2)
            {
                destLat = destLat > 0 ? Math.PI - destLat : - Math.PI - destLat;
            }

            // dPhi is the difference in Mercator stretched latitude; dividing the latitude change
            // by it gives q, the factor that turns the east-west distance into a longitude change
            // along a rhumb line.
            var dLatR1 = Math.Tan(destLat / 2 + Math.PI / 4);
            var dLatR2 = Math.Tan(lat1R / 2 + Math.PI / 4);
            var dPhi = Math.Log(dLatR1 / dLatR2);

            // When the fallback applies, the longitude change becomes the east-west distance
            // divided by the cosine of the start latitude.
            var q = Math.Abs(dPhi) > 0.00000000001 ? destLatR / dPhi : Math.Cos(lat1R); // E-W course becomes ill-conditioned with 0/0

            var destLonR = distMetersRadians * Math.Sin(radcourse) / q;
            var destLon = lon1R + destLonR;

            // Adding 540 and then taking modulo 360 brings longitude into -180 to 180; for
            // example, 190 becomes 730 % 360 - 180 = -170.
            Vec2DHelpers.SetLatLng(output, Util.RadToDeg(destLat), (Util.RadToDeg(destLon) + 540) % 360 - 180);

            return output;
        }

        /// <summary>
        /// The four bearings are 90-b, 90+b, 270-b and 270+b, where b is the angle in degrees from
        /// AngleTo. They are added in the order 270+b, 90-b, 90+b, 270-b. For b = 30 that is 300,
        /// 60, 120 and 240 degrees, each at ignoredMetersAlongLine from src, forming rectangle
        /// corners listed clockwise from the north-west one.
        /// </summary>
        public static List<Vec2D> GetPointsAroundCentre(Vec2D src, Vec2D dest, double bearingOffset, int ignoredMetersAlongLine = 500)
        {
            var pos = new List<Vec2D>();

            var northPoint = new Vec2D(dest.X, 0);
            var northBearing = Vec2DHelpers.Normalize(northPoint);
            var fromPoint = new Vec2D(dest.X, dest.Y);
            var distFromCenter = Vec2DHelpers.Normalize(fromPoint);
            var bearing = Vec2DHelpers.AngleTo(northPoint, fromPoint);
            bearing = Util.RadToDeg(bearing);

            var firstDegHalf = (180 - 2 * bearing) / 2;
            var secondDegHalf = 180 - firstDegHalf;
            var thirdDegHalf = 180 + firstDegHalf;
            var fourthDegHalf = 360 - firstDegHalf;

            var pos1 = DestinationPoint(src, ignoredMetersAlongLine, fourthDegHalf + bearingOffset);
            var pos2 = DestinationPoint(src, ignoredMetersAlongLine, firstDegHalf + bearingOffset);
            var pos3 = DestinationPoint(src, ignoredMetersAlongLine, secondDegHalf + bearingOffset);
            var pos4 = DestinationPoint(src, ignoredMetersAlongLine, thirdDegHalf + bearingOffset);

            pos.Add(pos1);
            pos.Add(pos2);
            pos.Add(pos3);
            pos.Add(pos4);
            return pos;
        }

        private const double gridOriginLat = 0d;
        /// <summary>
        /// The search grid covers longitude 60 to 61 and latitude 0 down to -1 in cells of 0.01
        /// degrees, so 100 cells per side fit inside the region.
        /// </summary>
        private const double gridOriginLng = 60d;
        private const double gridCellWidth = 0.01;
        private const double gridCellHeight = 0.01;

        /// <summary>
        /// Returns the centre of the lowest-ranked cell that holds no container centre, so
        /// placements fill outward from the grid's origin corner.
        /// </summary>
        public static Vec2D FindFreeCellPosition(List<ILocationContainer> conts)
        {
            cacheGridSquares();
            // X == Lng, Lat == Y
            double startLat = gridOriginLat;
            double startLng = gridOriginLng;
            double minLat = startLat - 1;
            double maxLng = startLng + 1;
            int curX = 0;
            int curY;

            for (int i = 0; i <conts.Count; i++)
            {
                Vec2D vec = conts[i].CenterPoint();

                // Centres outside the one-degree square are ignored and do not occupy any cell.
                if (vec.Lng < startLng || vec.Lng > maxLng) continue;
                if (vec.Lat > startLat || vec.Lat < minLat) continue;

                // Latitude runs downward from the origin, so the row comes from the absolute value
                // of the ceiling. A centre at longitude 60.025 and latitude -0.015 gives column 2
                // and row 1.
                curX = (int)Math.Abs(Math.Floor(((vec.Lng - startLng) / gridCellWidth)));
                curY = (int)Math.Abs(Math.Ceiling(((vec.Lat - startLat) / gridCellHeight)));

                // The rank equals the cell's index in the sorted gridPoints list, so it can be
                // used directly as an index.
                var comp = getCompFromXY(curX, curY);
                if (comp < gridPoints.Count && comp >= 0)
                {
                    gridPoints[comp].Occupied = true;
                }
            }

            int x;
            for (x = 0; x < gridPoints.Count; x++)
            {
                if (!gridPoints[x].Occupied) break;
            }

            // Half a cell is added on each axis to give the cell centre; cell (2,1) gives
            // longitude 60.025 and latitude -0.015.
            var xOut = startLng + (gridPoints[x].GridX * gridCellWidth) + 0.005;
            var yOut = startLat - (gridPoints[x].GridY * gridCellHeight) - 0.005;

            return new Vec2D(xOut, yOut);
        }

        /// <summary>
        /// Shared by every call: built and sorted once, then only its Occupied flags are reset.
        /// </summary>
        private static List<GridCell> gridPoints = new List<GridCell>();

        private class GridCell
        {
            public int GridX;
            public int GridY;
            public bool Occupied;
            public int Rank;
            public GridCell(int comp1, int comp2)
            {
                this.GridX = comp1;
                this.GridY = comp2;
                this.Rank = getCompFromXY(GridX, GridY);
            }
        }

        /// <summary>
        /// Ranks cells in square shells around (0,0): shell n = max(x,y) uses ranks n*n to n*n+2n.
        /// It first takes column n for rows 0 to n-1, then row n for columns 0 to n. For example,
        /// (2,0)=4, (2,1)=5, (0,2)=6, (1,2)=7 and (2,2)=8. The ranks of the 101 by 101 grid are
        /// therefore 0 to 10200 with no gaps or repeats.
        /// </summary>
        private static int getCompFromXY(int x, int y)
        {
            if(y == 0)
            {
                return x * x;
            }
            else if(y >= x)
            {
                return y * y + x + y;
            }
            else
            {
                return x * x + y;
            }
        }

        private const int maxGridSquaresPerSide = 100;
        /// <summary>
        /// Builds the 101 by 101 cells (0 to 100 inclusive on each axis) on the first call, and on
        /// later calls clears all occupancy.
        /// </summary>
        private static void cacheGridSquares()
        {
            if (gridPoints.Count == 0)
            {
                for (int x = 0; x <= maxGridSquaresPerSide; x++)
                {
                    for (int y = 0; y <= maxGridSquaresPerSide; y++)
                    {
                        gridPoints.Add(new GridCell(x, y));
                    }
                }

                // Sorting by rank makes each cell's list index equal its rank; ranks are unique,
                // so the comparer never needs to return 0.
                gridPoints.Sort((GridCell f1, GridCell f2) =>
                {
                    if (f1.Rank >= f2.Rank) return 1;
                    return -1;
                });
                return;
            }

            for (int x = 0; x < gridPoints.Count; x++)
            {
                gridPoints[x].Occupied = false;
            }
        }
        #endregion
    }

    /// <summary>
    /// A container that stores its four corners and its Z range as plain fields; the Least/Greatest
    /// setters write two corners at once so that the box stays axis-aligned.
    /// </summary>
    public class BoundingBox : ILocationContainer
    {
        private double topLeftX;

        public double TopLeftX
        {
            get { return topLeftX; }
            set { topLeftX = value; }
        }

        private double topLeftY;

        public double TopLeftY
        {
            get { return topLeftY; }
            set { topLeftY = value; }
        }

        private double topRightX;

        public double TopRightX
        {
            get { return topRightX; }
            set { topRightX = value; }
        }

        private double topRightY;

        public double TopRightY
        {
            get { return topRightY; }
            set { topRightY = value; }
        }

        private double bottomLeftX;

        public double BottomLeftX
        {
            get { return bottomLeftX; }
            set { bottomLeftX = value; }
        }

        private double bottomLeftY;

        public double BottomLeftY
        {
            get { return bottomLeftY; }
            set { bottomLeftY = value; }
        }

        private double bottomRightX;

        public double BottomRightX
        {
            get { return bottomRightX; }
            set { bottomRightX = value; }
        }

        private double bottomRightY;

        public double BottomRightY
        {
            get { return bottomRightY; }
            set { bottomRightY = value; }
        }

        private double maxZ;

        public double MaxZ
        {
            get { return maxZ; }
            set { maxZ = value; }
        }

        private double minZ;

        public double MinZ
        {
            get { return minZ; }
            set { minZ = value; }
        }

        /// <summary>
        /// Setting LeastX moves both left-hand corners, and the GreatestX setter moves both
        /// right-hand corners.
        /// </summary>
        public double LeastX { get { return Math.Min(TopLeftX, BottomLeftX); } set { TopLeftX = BottomLeftX = value; } }

        public double GreatestX { get { return Math.Min(TopRightX, BottomRightX); } set { TopRightX = BottomRightX = value; } }

        /// <summary>
        /// Setting LeastY moves both top corners, and the GreatestY setter moves both bottom
        /// corners, matching the top-is-smaller-Y convention of IsInsideBounds.
        /// </summary>
        public double LeastY { get { return Math.Min(TopLeftY, TopRightY); } set { TopLeftY = TopRightY = value; } }

        public double GreatestY { get { return Math.Min(BottomLeftY, BottomRightY); } set { BottomLeftY = BottomRightY = value; } }
    }
}
