/*
 * Defines the payloads for format-update events raised by element details. Each nullable property
 * is optional, and ShapeElement's handler applies only the ones that are set, leaving the rest
 * unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DesignTools
{
    /// <summary>
    /// An empty base class, so one event signature can carry any of the typed payloads below; each
    /// receiver casts to the type it handles and ignores the others.
    /// </summary>
    public class ElementFormatEventArgs2 : EventArgs
    {
    }

    public class ShapeFormatArgs : ElementFormatEventArgs2
    {
        public bool? DrawOutline { get; set; }
        public int? OutlineThickness { get; set; }
        public byte? Opacity { get; set; }
        public Color? InteriorColor { get; set; }
        public Color? OutlineColor { get; set; }
    }

    public class TextFormatArgs : ElementFormatEventArgs2
    {
        public string Text { get; set; }
        public Color? TextColor { get; set; }
    }

    public class ImageFormatArgs : ElementFormatEventArgs2
    {
        public Bitmap DisplayImage { get; set; }
        public bool? AnimateOnce { get; set; }
    }

    public class ControlRenderArgs : ElementFormatEventArgs2
    {
        public Control ControlToRender { get; set; }
    }

}
