/*
 * Selection and element-creation arguments. The selection holder is filled by deserializing script
 * JSON. Field initializers give an empty list and a default Vec2D whenever the JSON leaves those
 * fields out.
 */
using IXLAVO.Integriti.DbObjects.Schematics;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace IXLAVO.Integriti.VectorGraphics
{
    public class ElementsSelectedFromJSArgs : EventArgs
    {
        public Guid MapId;
        public SelectionMethods SelectionMethod;
        public Vec2D MousePosition = new Vec2D();
        public List<Selection> SelectionList = new List<Selection>();

        public class Selection
        {
            public Guid ElementId;
            public FovSelection FovSelection;
        }

        public class FovSelection
        {
            public Guid ElementId;
            public bool IsHidden;
        }
    }

    public class ElementCreateArgs : EventArgs
    {
        /// <summary>
        /// Filled by onElementCreate from [x, y] number pairs, one PointF per pair.
        /// </summary>
        public List<PointF> Points = new List<PointF>();
    }
}
