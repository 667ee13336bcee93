using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using IXLAVO.Integriti.VectorGraphics;
using Xunit;

namespace Security.Tests
{
    public class SvgLoaderTests : IDisposable
    {
        private const string Svg120x80 = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"120\" height=\"80\"><rect x=\"10\" y=\"10\" width=\"100\" height=\"60\" fill=\"#336699\"/></svg>";

        // The loader wants its page in the application folder (here the test host's); the page itself
        // is not in the source, so a blank one stands in while a test runs.
        private readonly string m_page = Path.Combine(Application.StartupPath, "CefSharp\\index.html");
        private readonly bool m_pageWritten;

        public SvgLoaderTests()
        {
            if (File.Exists(m_page))
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(m_page));
            File.WriteAllText(m_page, "<!DOCTYPE html><html><body></body></html>");
            m_pageWritten = true;
        }

        public void Dispose()
        {
            if (m_pageWritten)
                File.Delete(m_page);
        }

        private static T OnUiThread<T>(Func<T> work)
        {
            T result = default(T);
            Exception error = null;
            var thread = new Thread(() => { try { result = work(); } catch (Exception e) { error = e; } });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the SVG loader did not close");
            if (error != null) throw error;
            return result;
        }

        [Fact]
        public void LoadFile_RendersTheSvgFileIntoABitmapOfItsSize()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".svg");
            File.WriteAllText(file, Svg120x80);
            try
            {
                Tuple<string, Bitmap> loaded = OnUiThread(() => frmSvgLoader.LoadFile(file));

                Assert.Equal(Svg120x80, loaded.Item1);
                Assert.NotNull(loaded.Item2);
                Assert.Equal(new Size(120, 80), loaded.Item2.Size);
                // The rectangle is drawn, not only a blank bitmap of the right size.
                Assert.Equal(Color.FromArgb(0x33, 0x66, 0x99).ToArgb(), loaded.Item2.GetPixel(60, 40).ToArgb());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void LoadSvgXml_WithOnlyAWidth_KeepsTheAspectRatio()
        {

            Bitmap bitmap = OnUiThread(() => frmSvgLoader.LoadSvgXml(Svg120x80, 60, 0));

            Assert.Equal(new Size(60, 40), bitmap.Size);
        }

        [Fact]
        public void GetSVGSize_ReadsTheSizeTheSvgDeclares()
        {

            var size = OnUiThread(() => frmSvgLoader.GetSVGSize(Svg120x80));

            Assert.Equal(120, size.X);
            Assert.Equal(80, size.Y);
        }
    }
}
