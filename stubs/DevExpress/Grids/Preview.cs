// Stand-in for the DevExpress library (XtraPrinting preview ribbon): ribbon items whose clicks run their
// printing-system command on the print control of their controller.
using System;
using System.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting.Control;

namespace DevExpress.XtraPrinting.Preview
{
    public enum PrintPreviewRibbonPageGroupKind { Document, Print, PageSetup, Navigation, Zoom, Background, Export, Close }

    /// <summary>Ties the preview items to the print control whose document they act on.</summary>
    public class PrintRibbonController : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public PrintRibbonController() { }
        public PrintRibbonController(IContainer container) { container?.Add(this); }
        public PrintControl PrintControl { get; set; }
        public object RibbonControl { get; set; }
        public object RibbonStatusBar { get; set; }
        internal void Execute(PrintingSystemCommand command) => PrintControl?.ExecCommand(command);
    }
    public class PrintPreviewBarItem : BarButtonItem
    {
        public PrintPreviewBarItem() { ItemClick += (s, e) => (ContextSpecifier as PrintRibbonController)?.Execute(Command); }
        public PrintingSystemCommand Command { get; set; }
        public object ContextSpecifier { get; set; }
    }
    public class PrintPreviewStaticItem : BarStaticItem
    {
        public string Type { get; set; }
        public object ContextSpecifier { get; set; }
    }
    public class ProgressBarEditItem : BarEditItem { public object ContextSpecifier { get; set; } }
    public class ZoomTrackBarEditItem : BarEditItem { public object ContextSpecifier { get; set; } public int[] Range { get; set; } }
    public class PrintPreviewRibbonPage : DevExpress.XtraBars.Ribbon.RibbonPage { public object ContextSpecifier { get; set; } }
    public class PrintPreviewRibbonPageGroup : DevExpress.XtraBars.Ribbon.RibbonPageGroup
    {
        public PrintPreviewRibbonPageGroupKind Kind { get; set; }
        public object ContextSpecifier { get; set; }
        /// <summary>The group's image (kept in its image options).</summary>
        public System.Drawing.Image Glyph { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public DevExpress.Utils.SuperToolTip SuperTip { get; set; }
    }
}
