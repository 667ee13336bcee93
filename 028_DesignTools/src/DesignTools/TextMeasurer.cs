using System;
using System.Drawing;

namespace DesignTools
{
    /// <summary>A screen-compatible Graphics for measuring text outside of painting.</summary>
    public sealed class TextMeasurer : IDisposable
    {
        private readonly Bitmap bitmap = new Bitmap(1, 1);

        public TextMeasurer()
        {
            RenderGraphics = Graphics.FromImage(bitmap);
        }

        public Graphics RenderGraphics { get; private set; }

        public void Dispose()
        {
            RenderGraphics.Dispose();
            bitmap.Dispose();
        }
    }
}
