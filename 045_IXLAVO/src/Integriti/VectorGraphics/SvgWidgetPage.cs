// Stand-in for the script of the web asset CefSharp\index.html, which is not in the source. The CefSharp
// stand-in runs no script, so the page's SVG functions (widget_loadSVG, widget_getSVGSize) are done here
// with SVG.NET, answering through the bound "interactionObject" as the page does.
using System;
using System.Drawing;
using System.IO;
using Newtonsoft.Json;
using Svg;

namespace IXLAVO.Integriti.VectorGraphics
{
    internal static class SvgWidgetPage
    {
        public static void Run(string script, Func<string, object> boundObject)
        {
            object page = boundObject("interactionObject");
            int open = script.IndexOf('(');
            if (page == null || open < 0)
                return;
            string function = script.Substring(0, open).Trim();
            if (function != "widget_loadSVG" && function != "widget_getSVGSize")
                return;
            try
            {
                // The first argument is the SVG text as a JSON string inside a quoted literal; the
                // JSON escaping leaves no quote inside. widget_loadSVG then has width and height.
                int start = script.IndexOf('\'', open) + 1;
                int end = script.IndexOf('\'', start);
                SvgDocument document = SvgDocument.FromSvg<SvgDocument>(JsonConvert.DeserializeObject<string>(script.Substring(start, end - start)));
                if (function == "widget_getSVGSize")
                {
                    SizeF size = document.GetDimensions();
                    Call(page, "OnSVGSize", (double)size.Width, (double)size.Height);
                    return;
                }
                string[] sizeArgs = script.Substring(end + 1).TrimEnd(')', ';', ' ').Split(',');
                int width = int.Parse(sizeArgs[1].Trim());
                int height = int.Parse(sizeArgs[2].Trim());
                // 0 by 0 draws at the document's own size; one 0 keeps the aspect ratio.
                using (Bitmap bitmap = width == 0 && height == 0 ? document.Draw() : document.Draw(width, height))
                using (var png = new MemoryStream())
                {
                    bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    Call(page, "Image", Convert.ToBase64String(png.ToArray()));
                }
            }
            catch (Exception e)
            {
                Call(page, "OnError", e.Message);
            }
        }

        private static void Call(object page, string method, params object[] args)
        {
            page.GetType().GetMethod(method).Invoke(page, args);
        }
    }
}
