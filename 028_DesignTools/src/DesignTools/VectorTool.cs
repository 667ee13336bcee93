/*
 * Abstract base for the tools. It keeps the document view and a ToolInfo built from the name,
 * description, images and concrete tool type. Its public Activate and ReceivePoints methods
 * forward to the overridable OnActivate and OnPointsReceived hooks, which do nothing by default.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;

namespace DesignTools
{
    public abstract class VectorTool : IDisposable
    {

        public abstract DesignTool Kind
        {
            get;
        }

        public VectorDocumentViewBase DocumentView { get; private set; }


        public ToolInfo ToolInfo { get; private set; }

        public bool BeginGroup { get; set; }

        public VectorTool(VectorDocumentViewBase documentView, string name, string description, System.Drawing.Image smallImage, System.Drawing.Image largeImage)

        {
            // GetType() returns the runtime subclass, so each ToolInfo records the concrete tool
            // type, for example LineTool rather than VectorTool.
            ToolInfo = new ToolInfo(name, description, smallImage, largeImage, GetType());
            DocumentView = documentView;
        }

        public void Activate()
        {
            OnActivate();
        }

        protected virtual void OnActivate()
        {
   
        }

        /// <summary>
        /// Subclasses receive only the point list, not the args object itself.
        /// </summary>
        public void ReceivePoints(ElementCreateArgs args)
        {
            OnPointsReceived(args.Points);
        }

        protected virtual void OnPointsReceived(List<PointF> points)
        {
            
        }

        /// <summary>
        /// Dispose has no body, so disposing a tool does not dispose the view or the images it was
        /// given.
        /// </summary>
        public void Dispose()
        {
  
        }
    }
}
