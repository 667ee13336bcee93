using System;
using System.Collections.Generic;
using System.Drawing;
using DesignTools;
using IXLAVO.Util;

namespace App.Schematics
{
    // The map editor's tools that 028 has no class for. Each is a caller-described CustomTool (the
    // browser's positioning mode) with the one-argument constructor that the view's CreateTool needs.

    /// <summary>Zooms the map in one step at each click.</summary>
    public class ZoomTool : CustomTool
    {
        public ZoomTool(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Zoom"), TS.Translate("Zooms in on the map where it is clicked"), ImageResources.RibbonPrintPreview_ZoomIn, ImageResources.RibbonPrintPreview_ZoomInLarge)
        {
        }

        protected override void OnPointsReceived(List<PointF> points) => DocumentView.VectorGraphicsManager?.ZoomIn();
    }

    /// <summary>Shows the length of the region dragged out on the map in the map's status text.</summary>
    public class MeasureTool : CustomTool
    {
        public MeasureTool(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Measure"), TS.Translate("Measures the distance dragged out on the map"), ImageResources.Design_Line_16x16, ImageResources.Design_Line_32x32)
        {
        }

        protected override void OnPointsReceived(List<PointF> points)
        {
            // As for the other placement tools, the second point is the size of the dragged region.
            var document = DocumentView.CurrentDocument;
            if (document == null || points == null || points.Count < 2)
                return;

            document.StatusText = TS.TranslateFS("Distance: {0:0.##}", Math.Sqrt(points[1].X * points[1].X + points[1].Y * points[1].Y));
        }
    }

    /// <summary>Places the point where an element is linked on the map.</summary>
    public class LinkTool : CustomTool
    {
        public LinkTool(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Link"), TS.Translate("Links an item to a position on the map"), ImageResources.Design_Icon_16x16, ImageResources.Design_Icon_32x32)
        {
        }
    }

    /// <summary>Places a field of view on the map.</summary>
    public class FovTool : CustomTool
    {
        public FovTool(VectorDocumentViewBase documentView) : base(documentView, TS.Translate("Field Of View"), TS.Translate("Places a field of view on the map"), ImageResources.Design_Freeform_16x16, ImageResources.Design_Freeform_32x32)
        {
        }
    }
}
