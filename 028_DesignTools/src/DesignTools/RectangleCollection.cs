/*
 * A lock-guarded list of rectangles. Add skips exact duplicates, but Insert does not. The drain
 * methods copy the list and empty it as one locked step. SplitToArray and TakeIntersecting remove
 * every rectangle that intersects the given bounds and return them. When clipping, SplitToArray
 * puts the parts that lie outside an enlarged area back into the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace DesignTools
{
    public class RectangleCollection
    {
        private List<Rectangle> rectangles;

        public RectangleCollection()
            : this(10)
        {
        }

        /// <summary>
        /// This one lock object guards every read and write of rectangles.
        /// </summary>
        private object syncRoot = new object();

        public RectangleCollection(int capacity)
        {
            this.rectangles = new List<Rectangle>(capacity);
        }

        public RectangleCollection(IEnumerable<Rectangle> collection)
        {
            this.rectangles = new List<Rectangle>(collection);
        }

        public void Add(Rectangle rectangle)
        {
            lock (this.syncRoot)
            {
                // Contains uses Rectangle value equality, so a rectangle with the same position
                // and size as one already stored is dropped.
                if (!this.rectangles.Contains(rectangle))
                    this.rectangles.Add(rectangle);
            }
        }

        public void Insert(int index, Rectangle rectangle)
        {
            lock (this.syncRoot)
            {
                this.rectangles.Insert(index, rectangle);
            }
        }

        public void Clear()
        {
            lock (this.syncRoot)
            {
                this.rectangles.Clear();
            }
        }

        public void Remove(Rectangle rectangle)
        {
            lock (this.syncRoot)
            {
                this.rectangles.Remove(rectangle);
            }
        }

        public Rectangle[] DrainToArray()
        {
            lock (this.syncRoot)
            {
                // Copying and clearing under the same lock means no rectangle added by another
                // thread in between can be lost.
                var result = this.rectangles.ToArray();
                this.rectangles.Clear();
                return result;
            }
        }

        /// <summary>
		/// Removes and returns the rectangles that intersect the bounds; when clipping, the parts outside the inflated bounds stay in the collection
		/// </summary>
		/// <param name="bounds"></param>
		/// <returns></returns>
        public Rectangle[] SplitToArray(Rectangle bounds, bool clip)
        {
            lock (this.syncRoot)
            {
                var intersecting = this.rectangles.Where(r => r.IntersectsWith(bounds)).ToArray();
                // The same predicate runs again for the removal; because both passes happen inside
                // the lock, they match the same rectangles.
                this.rectangles.RemoveAll(r => r.IntersectsWith(bounds));

                if (clip)
                {
                    var area = bounds;
                    // Inflate grows each side by 100, for example (50,50,200,200) becomes
                    // (-50,-50,400,400). Clamping X and Y to 0 keeps the width, so the result is
                    // (0,0,400,400).
                    area.Inflate(100, 100);
                    if (area.X < 0)
                        area.X = 0;
                    if (area.Y < 0)
                        area.Y = 0;
                    for (int i = 0; i < intersecting.Length; i++)
                    {
                        var current = intersecting[i];
                        if (!area.Contains(current))
                        {
                            // The part of current that lies outside area is split into scan
                            // rectangles, and each piece not already stored goes back into the
                            // list.
                            var region = new IXLAVO.Integriti.Design.PDNStructures.PdnRegion(current);
                            region.Exclude(area);
                            var remainder = region.GetRegionScans();
                            region.Dispose();
                            foreach (var part in remainder)
                            {
                                if (!this.rectangles.Contains(part))
                                    this.rectangles.Add(part);
                            }
                            // Rectangle is a struct, so Intersect on the array element changes the
                            // returned entry in place, trimming it to area.
                            intersecting[i].Intersect(area);
                        }
                    }
                }
                return intersecting;
            }
        }

        public List<Rectangle> DrainToList()
        {
            lock (this.syncRoot)
            {
                var result = this.rectangles.ToList();
                this.rectangles.Clear();
                return result;
            }
        }

        public List<Rectangle> TakeIntersecting(Rectangle bounds)
        {
            lock (this.syncRoot)
            {
                // Works like SplitToArray without clipping, and returns a List instead of an
                // array.
                var intersecting = this.rectangles.Where(r => r.IntersectsWith(bounds)).ToList();
                this.rectangles.RemoveAll(r => r.IntersectsWith(bounds));
                return intersecting;
            }
        }
    }
}
