// Stand-in for the DevExpress library (XtraPrinting): a printing system that holds a document as lines of
// cells, shows it through the WinForms print preview, prints it and exports it to simple files.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace DevExpress.XtraPrinting
{
    public enum TextAlignment { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, TopJustify, MiddleJustify, BottomJustify }
    [Flags] public enum BorderSide { None = 0, Left = 1, Top = 2, Right = 4, Bottom = 8, All = 15 }
    public enum BrickAlignment { None, Near, Center, Far }
    public enum PrintingSystemCommand
    {
        None, Find, Open, Save, Print, PrintDirect, PageSetup, EditPageHF, Scale, HandTool, Magnifier, ZoomOut, ZoomIn, Zoom,
        ShowFirstPage, ShowPrevPage, ShowNextPage, ShowLastPage, MultiplePages, FillBackground, Watermark, ExportFile, SendFile,
        ClosePreview, Customize, DocumentMap, Parameters, Pointer, PageOrientation, PaperSize, PageMargins, StopPageBuilding,
        ExportPdf, ExportHtm, ExportMht, ExportRtf, ExportXls, ExportXlsx, ExportCsv, ExportTxt, ExportGraphic,
        SendPdf, SendMht, SendRtf, SendXls, SendXlsx, SendCsv, SendTxt, SendGraphic,
    }

    /// <summary>Something a printing link can lay out into a document.</summary>
    public interface IPrintable { }

    public class PaddingInfo
    {
        public PaddingInfo() { }
        public PaddingInfo(int left, int right, int top, int bottom, float dpi = 100f) { Left = left; Right = right; Top = top; Bottom = bottom; Dpi = dpi; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public float Dpi { get; set; }
    }

    public class ProgressReflector
    {
        int position;
        public int Position { get => position; set { position = value; PositionChanged?.Invoke(this, EventArgs.Empty); } }
        public int Maximum { get; set; } = 100;
        public event EventHandler PositionChanged;
    }

    public class PrintingDocument
    {
        public bool IsCreating { get; internal set; }
        public bool IsEmpty => PageCount == 0;
        public int PageCount { get; internal set; }
        public int AutoFitToPagesWidth { get; set; }
        public string Name { get; set; }
    }

    // ----- export options -----
    public partial class ExportOptionsBase { }
    public class CsvExportOptions : ExportOptionsBase { public string Separator { get; set; } = ","; public Encoding Encoding { get; set; } = Encoding.UTF8; }
    public class TextExportOptions : ExportOptionsBase { public string Separator { get; set; } = "\t"; public Encoding Encoding { get; set; } = Encoding.UTF8; }
    public class HtmlExportOptions : ExportOptionsBase { public bool EmbedImagesInHTML { get; set; } public string Title { get; set; } = "Document"; }
    public class MhtExportOptions : HtmlExportOptions { }
    public class PdfExportOptions : ExportOptionsBase { }
    public class RtfExportOptions : ExportOptionsBase { }
    public class XlsExportOptions : ExportOptionsBase { public string SheetName { get; set; } = "Sheet"; }
    public class XlsxExportOptions : XlsExportOptions { }
    public class ImageExportOptions : ExportOptionsBase { public System.Drawing.Imaging.ImageFormat Format { get; set; } = System.Drawing.Imaging.ImageFormat.Png; }

    public class ExportOptions
    {
        public CsvExportOptions Csv { get; } = new CsvExportOptions();
        public TextExportOptions Text { get; } = new TextExportOptions();
        public HtmlExportOptions Html { get; } = new HtmlExportOptions();
        public MhtExportOptions Mht { get; } = new MhtExportOptions();
        public PdfExportOptions Pdf { get; } = new PdfExportOptions();
        public RtfExportOptions Rtf { get; } = new RtfExportOptions();
        public XlsExportOptions Xls { get; } = new XlsExportOptions();
        public XlsxExportOptions Xlsx { get; } = new XlsxExportOptions();
        public ImageExportOptions Image { get; } = new ImageExportOptions();

        /// <summary>Writes the options that this stand-in keeps (separators and image format) as XML.</summary>
        public void SaveToStream(Stream stream)
        {
            new XElement("ExportOptions",
                new XElement("Csv", new XAttribute("Separator", Csv.Separator)),
                new XElement("Text", new XAttribute("Separator", Text.Separator)),
                new XElement("Html", new XAttribute("EmbedImagesInHTML", Html.EmbedImagesInHTML)),
                new XElement("Image", new XAttribute("Format", Image.Format.ToString()))).Save(stream);
        }
        public void RestoreFromStream(Stream stream)
        {
            var x = XElement.Load(stream);
            var sep = x.Element("Csv")?.Attribute("Separator")?.Value; if (sep != null) Csv.Separator = sep;
            sep = x.Element("Text")?.Attribute("Separator")?.Value; if (sep != null) Text.Separator = sep;
            var emb = x.Element("Html")?.Attribute("EmbedImagesInHTML")?.Value; if (emb != null) Html.EmbedImagesInHTML = bool.Parse(emb);
            var fmt = x.Element("Image")?.Attribute("Format")?.Value;
            var p = fmt == null ? null : typeof(System.Drawing.Imaging.ImageFormat).GetProperty(fmt);
            if (p != null) Image.Format = (System.Drawing.Imaging.ImageFormat)p.GetValue(null);
        }
    }

    // ----- page header / footer of links -----
    public class PageArea
    {
        public List<string> Content { get; } = new List<string>();
        public BrickAlignment LineAlignment { get; set; }
        public Font Font { get; set; }
    }
    public class PageHeaderArea : PageArea { }
    public class PageFooterArea : PageArea { }
    public class PageHeaderFooter
    {
        public PageHeaderFooter() : this(new PageHeaderArea(), new PageFooterArea()) { }
        public PageHeaderFooter(PageHeaderArea header, PageFooterArea footer) { Header = header; Footer = footer; }
        public PageHeaderArea Header { get; }
        public PageFooterArea Footer { get; }
    }

    /// <summary>A document row: the texts of its cells; a heading row is written in bold.</summary>
    public class DocumentLine
    {
        public DocumentLine(IEnumerable<string> cells, bool heading = false) { Cells = cells.ToList(); Heading = heading; }
        public List<string> Cells { get; }
        public bool Heading { get; }
    }

    /// <summary>Holds the built document (lines of cells, split into pages) and exports it.</summary>
    public class PrintingSystem : Component
    {
        internal const int LinesPerPage = 50;
        readonly List<DocumentLine> lines = new List<DocumentLine>();
        public PrintingSystem() { }
        public PrintingSystem(IContainer container) { container?.Add(this); }
        public PrintingDocument Document { get; } = new PrintingDocument();
        public ProgressReflector ProgressReflector { get; } = new ProgressReflector();
        public int PageCount => Document.PageCount;
        public bool Landscape { get; set; }
        public IReadOnlyList<DocumentLine> Lines => lines;
        public event EventHandler DocumentChanged;
        public event EventHandler AfterBuildPages;
        public event EventHandler StartPrint;

        /// <summary>Replaces the document with the given lines, reporting progress as it goes.</summary>
        public void SetLines(IEnumerable<DocumentLine> content, CancellationToken token = default)
        {
            Document.IsCreating = true;
            lines.Clear();
            foreach (var l in content)
            {
                token.ThrowIfCancellationRequested();
                lines.Add(l);
                if (lines.Count % LinesPerPage == 0) { Document.PageCount = lines.Count / LinesPerPage; ProgressReflector.Position = Math.Min(99, lines.Count); }
            }
            Document.PageCount = Math.Max(1, (lines.Count + LinesPerPage - 1) / LinesPerPage);
            Document.IsCreating = false;
            ProgressReflector.Position = 100;
            AfterBuildPages?.Invoke(this, EventArgs.Empty);
            DocumentChanged?.Invoke(this, EventArgs.Empty);
        }

        IEnumerable<IEnumerable<string>> Rows => lines.Select(l => l.Cells);
        void Exported(int position) => ProgressReflector.Position = position;

        public void ExportToCsv(string path, CsvExportOptions options = null) { File.WriteAllText(path, JoinRows((options ?? new CsvExportOptions()).Separator, true), (options ?? new CsvExportOptions()).Encoding); Exported(100); }
        public void ExportToCsv(Stream stream, CsvExportOptions options = null) { var b = Encoding.UTF8.GetBytes(JoinRows((options ?? new CsvExportOptions()).Separator, true)); stream.Write(b, 0, b.Length); Exported(100); }
        public void ExportToText(string path, TextExportOptions options = null) { File.WriteAllText(path, JoinRows((options ?? new TextExportOptions()).Separator, false), (options ?? new TextExportOptions()).Encoding); Exported(100); }
        public void ExportToText(Stream stream, TextExportOptions options = null) { var b = Encoding.UTF8.GetBytes(JoinRows((options ?? new TextExportOptions()).Separator, false)); stream.Write(b, 0, b.Length); Exported(100); }
        public void ExportToHtml(string path, HtmlExportOptions options = null) { File.WriteAllText(path, Html(options?.Title ?? Document.Name), Encoding.UTF8); Exported(100); }
        public void ExportToHtml(Stream stream, HtmlExportOptions options = null) { var b = Encoding.UTF8.GetBytes(Html(options?.Title ?? Document.Name)); stream.Write(b, 0, b.Length); Exported(100); }
        public void ExportToMht(string path, MhtExportOptions options = null)
        {
            var html = Html(options?.Title ?? Document.Name);
            File.WriteAllText(path, "MIME-Version: 1.0\r\nContent-Type: multipart/related; boundary=\"part\"\r\n\r\n--part\r\nContent-Type: text/html; charset=\"utf-8\"\r\nContent-Transfer-Encoding: 8bit\r\n\r\n" + html + "\r\n--part--\r\n", Encoding.UTF8);
            Exported(100);
        }
        public void ExportToRtf(string path, RtfExportOptions options = null)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\fs18 ");
            foreach (var l in lines) sb.Append(l.Heading ? @"\b " : "").Append(RtfEscape(string.Join("\t", l.Cells))).Append(l.Heading ? @"\b0" : "").Append(@"\par ");
            File.WriteAllText(path, sb.Append("}").ToString(), Encoding.ASCII);
            Exported(100);
        }
        public void ExportToPdf(string path, PdfExportOptions options = null) { using (var f = File.Create(path)) ExportToPdf(f, options); }
        public void ExportToPdf(Stream stream, PdfExportOptions options = null) { var b = Pdf(); stream.Write(b, 0, b.Length); Exported(100); }
        public void ExportToXls(string path, XlsExportOptions options = null) { File.WriteAllText(path, SpreadsheetXml(options?.SheetName ?? "Sheet"), Encoding.UTF8); Exported(100); }
        public void ExportToXlsx(string path, XlsxExportOptions options = null) { using (var f = File.Create(path)) Xlsx(f, options?.SheetName ?? "Sheet"); Exported(100); }
        public void ExportToImage(string path, ImageExportOptions options = null) { using (var bmp = RenderImage()) bmp.Save(path, options?.Format ?? System.Drawing.Imaging.ImageFormat.Png); Exported(100); }
        public void ExportToImage(Stream stream, ImageExportOptions options = null) { using (var bmp = RenderImage()) bmp.Save(stream, options?.Format ?? System.Drawing.Imaging.ImageFormat.Png); Exported(100); }

        string JoinRows(string sep, bool quote) => string.Join("\r\n", Rows.Select(r => string.Join(sep, r.Select(c => quote ? Csv(c, sep) : c)))) + "\r\n";
        static string Csv(string c, string sep) => c != null && (c.Contains(sep) || c.Contains("\"") || c.Contains("\n")) ? "\"" + c.Replace("\"", "\"\"") + "\"" : c;
        static string RtfEscape(string s) { var sb = new StringBuilder(); foreach (var ch in s ?? "") { if (ch == '\\' || ch == '{' || ch == '}') sb.Append('\\').Append(ch); else if (ch > 127) sb.Append(@"\u").Append((int)ch).Append('?'); else sb.Append(ch); } return sb.ToString(); }
        string Html(string title)
        {
            var sb = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>").Append(WebUtility.HtmlEncode(title ?? "")).Append("</title></head><body><table>\n");
            foreach (var l in lines)
            {
                var tag = l.Heading ? "th" : "td";
                sb.Append("<tr>").Append(string.Concat(l.Cells.Select(c => $"<{tag}>{WebUtility.HtmlEncode(c ?? "")}</{tag}>"))).Append("</tr>\n");
            }
            return sb.Append("</table></body></html>\n").ToString();
        }
        string SpreadsheetXml(string sheet)
        {
            var sb = new StringBuilder("<?xml version=\"1.0\"?>\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"")
                .Append(SecurityElement.Escape(sheet)).Append("\"><Table>\n");
            foreach (var r in Rows) sb.Append("<Row>").Append(string.Concat(r.Select(c => $"<Cell><Data ss:Type=\"String\">{SecurityElement.Escape(c ?? "")}</Data></Cell>"))).Append("</Row>\n");
            return sb.Append("</Table></Worksheet></Workbook>\n").ToString();
        }
        void Xlsx(Stream stream, string sheet)
        {
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                void Put(string name, string text) { using (var w = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false))) w.Write(text); }
                Put("[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                Put("_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Put("xl/workbook.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"" + SecurityElement.Escape(sheet) + "\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                Put("xl/_rels/workbook.xml.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
                foreach (var r in Rows) sb.Append("<row>").Append(string.Concat(r.Select(c => $"<c t=\"inlineStr\"><is><t>{SecurityElement.Escape(c ?? "")}</t></is></c>"))).Append("</row>");
                Put("xl/worksheets/sheet1.xml", sb.Append("</sheetData></worksheet>").ToString());
            }
        }
        /// <summary>A plain PDF: one Helvetica text line per document line, LinesPerPage lines a page.</summary>
        byte[] Pdf()
        {
            var pages = new List<List<DocumentLine>>();
            for (int i = 0; i < Math.Max(1, lines.Count); i += LinesPerPage) pages.Add(lines.Skip(i).Take(LinesPerPage).ToList());
            var objs = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" };
            var kids = new List<int>();
            foreach (var page in pages)
            {
                var content = new StringBuilder("BT /F1 9 Tf 40 800 Td 14 TL\n");
                foreach (var l in page) content.Append("(").Append(PdfEscape(string.Join("   ", l.Cells))).Append(") Tj T*\n");
                content.Append("ET");
                objs.Add($"<< /Length {content.Length} >>\nstream\n{content}\nendstream");
                int contentId = objs.Count;
                objs.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {contentId} 0 R >>");
                kids.Add(objs.Count);
            }
            objs[1] = $"<< /Type /Pages /Kids [{string.Join(" ", kids.Select(k => k + " 0 R"))}] /Count {kids.Count} >>";
            var enc = Encoding.GetEncoding(1252);
            var ms = new MemoryStream();
            void W(string s) { var b = enc.GetBytes(s); ms.Write(b, 0, b.Length); }
            W("%PDF-1.4\n");
            var offsets = new List<long>();
            for (int i = 0; i < objs.Count; i++) { offsets.Add(ms.Position); W($"{i + 1} 0 obj\n{objs[i]}\nendobj\n"); }
            long xref = ms.Position;
            W($"xref\n0 {objs.Count + 1}\n0000000000 65535 f \n");
            foreach (var o in offsets) W($"{o:D10} 00000 n \n");
            W($"trailer\n<< /Size {objs.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return ms.ToArray();
        }
        static string PdfEscape(string s) => (s ?? "").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\r", " ").Replace("\n", " ");

        Bitmap RenderImage()
        {
            var bmp = new Bitmap(827, Math.Max(100, 40 + 16 * lines.Count));
            using (var g = Graphics.FromImage(bmp)) { g.Clear(Color.White); Draw(g, new Rectangle(20, 20, 787, bmp.Height - 40), 0, lines.Count); }
            return bmp;
        }
        /// <summary>Draws lines [first, first+count) as a table into bounds.</summary>
        internal void Draw(Graphics g, Rectangle bounds, int first, int count)
        {
            int cols = Math.Max(1, lines.Select(l => l.Cells.Count).DefaultIfEmpty(1).Max());
            float w = bounds.Width / (float)cols;
            using (var font = new Font("Arial", 8f))
            using (var bold = new Font("Arial", 8f, FontStyle.Bold))
            {
                float y = bounds.Top;
                for (int i = first; i < first + count && i < lines.Count; i++)
                {
                    var l = lines[i];
                    float cw = l.Cells.Count == 1 ? bounds.Width : w;
                    for (int c = 0; c < l.Cells.Count; c++)
                        g.DrawString(l.Cells[c] ?? "", l.Heading ? bold : font, Brushes.Black, new RectangleF(bounds.Left + c * w, y, cw, 15));
                    y += 16;
                }
            }
        }
        /// <summary>A PrintDocument that draws the pages of this document.</summary>
        public PrintDocument CreatePrintDocument()
        {
            var doc = new PrintDocument();
            doc.DefaultPageSettings.Landscape = Landscape;
            int next = 0;
            doc.BeginPrint += (s, e) => { next = 0; StartPrint?.Invoke(this, EventArgs.Empty); };
            doc.PrintPage += (s, e) =>
            {
                Draw(e.Graphics, e.MarginBounds, next, LinesPerPage);
                next += LinesPerPage;
                e.HasMorePages = next < lines.Count;
            };
            return doc;
        }
        public void Print(string printerName = null)
        {
            var doc = CreatePrintDocument();
            if (!string.IsNullOrEmpty(printerName)) doc.PrinterSettings.PrinterName = printerName;
            doc.Print();
        }
        public void ShowPreview() { using (var d = new System.Windows.Forms.PrintPreviewDialog { Document = CreatePrintDocument() }) d.ShowDialog(); }
        public void ShowPreviewDialog() => ShowPreview();
        public void ExecCommand(PrintingSystemCommand command) { if (command == PrintingSystemCommand.Print || command == PrintingSystemCommand.PrintDirect) Print(); }
    }
    public enum CommandVisibility { None, Toolbar, Menu, All }

    // ----- links: lay out a printable (a grid) into a printing system -----
    public class LinkBase : Component
    {
        public LinkBase() : this(new PrintingSystem()) { }
        public LinkBase(PrintingSystem ps) { PrintingSystem = ps; }
        public PrintingSystem PrintingSystem { get; set; }
        public PageHeaderFooter PageHeaderFooter { get; set; }
        public bool Landscape { get; set; }
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public DevExpress.Drawing.Printing.DXPaperKind PaperKind { get; set; }
        public event EventHandler BeforeCreateAreas;
        protected virtual IEnumerable<DocumentLine> CreateLines() => new DocumentLine[0];
        public void CreateDocument()
        {
            BeforeCreateAreas?.Invoke(this, EventArgs.Empty);
            PrintingSystem.Landscape = Landscape;
            var head = PageHeaderFooter?.Header.Content.Where(c => !string.IsNullOrEmpty(c)).ToList() ?? new List<string>();
            var foot = PageHeaderFooter?.Footer.Content.Where(c => !string.IsNullOrEmpty(c)).ToList() ?? new List<string>();
            PrintingSystem.SetLines(head.Select(h => new DocumentLine(new[] { h }, true)).Concat(CreateLines()).Concat(foot.Select(f => new DocumentLine(new[] { f }))));
        }
        public void ShowPreview() => PrintingSystem.ShowPreview();
        public void ShowPreviewDialog() => PrintingSystem.ShowPreview();
        public void ShowRibbonPreview(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) => PrintingSystem.ShowPreview();
        public void Print(string printerName) => PrintingSystem.Print(printerName);
    }
    public class Link : LinkBase { public Link() { } public Link(PrintingSystem ps) : base(ps) { } }

    public class PrintableComponentLink : Link
    {
        public PrintableComponentLink() { }
        public PrintableComponentLink(PrintingSystem ps) : base(ps) { }
        public PrintableComponentLink(IContainer container) { container?.Add(this); }
        public IPrintable Component { get; set; }
        /// <summary>A grid gives its visible columns' captions and then each shown row.</summary>
        protected override IEnumerable<DocumentLine> CreateLines()
        {
            if (!(Component is System.Windows.Forms.DataGridView grid)) yield break;
            var cols = grid.Columns.Cast<System.Windows.Forms.DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            yield return new DocumentLine(cols.Select(c => c.HeaderText), true);
            foreach (System.Windows.Forms.DataGridViewRow r in grid.Rows)
                yield return new DocumentLine(cols.Select(c => Convert.ToString(r.Cells[c.Index].FormattedValue)));
        }
    }
    public class PrintableComponentLinkBase : PrintableComponentLink { }
}

namespace DevExpress.XtraPrinting.Control
{
    /// <summary>Shows the document of its printing system.</summary>
    public class PrintControl : System.Windows.Forms.PrintPreviewControl
    {
        PrintingSystem ps;
        public PrintingSystem PrintingSystem
        {
            get => ps;
            set { ps = value; if (ps != null) { ps.DocumentChanged += (s, e) => ShowDocument(); ShowDocument(); } }
        }
        void ShowDocument() { if (InvokeRequired) { BeginInvoke(new Action(ShowDocument)); return; } Document = ps.CreatePrintDocument(); InvalidatePreview(); }
        public bool IsMetric { get; set; }
        public Font TooltipFont { get; set; }
        public int SelectedPageIndex { get => StartPage; set => StartPage = value; }
        /// <summary>Runs a preview command: paging, zoom, print and export of the shown document.</summary>
        public void ExecCommand(PrintingSystemCommand command)
        {
            if (ps == null) return;
            switch (command)
            {
                case PrintingSystemCommand.ShowFirstPage: StartPage = 0; break;
                case PrintingSystemCommand.ShowPrevPage: StartPage = Math.Max(0, StartPage - 1); break;
                case PrintingSystemCommand.ShowNextPage: StartPage = Math.Min(Math.Max(0, ps.PageCount - 1), StartPage + 1); break;
                case PrintingSystemCommand.ShowLastPage: StartPage = Math.Max(0, ps.PageCount - 1); break;
                case PrintingSystemCommand.ZoomIn: Zoom *= 1.25; break;
                case PrintingSystemCommand.ZoomOut: Zoom /= 1.25; break;
                case PrintingSystemCommand.Zoom: AutoZoom = true; break;
                case PrintingSystemCommand.MultiplePages: Columns = 2; break;
                case PrintingSystemCommand.ClosePreview: FindForm()?.Close(); break;
                case PrintingSystemCommand.ExportPdf: Export("PDF|*.pdf", f => ps.ExportToPdf(f)); break;
                case PrintingSystemCommand.ExportHtm: Export("HTML|*.html", f => ps.ExportToHtml(f)); break;
                case PrintingSystemCommand.ExportMht: Export("MHT|*.mht", f => ps.ExportToMht(f)); break;
                case PrintingSystemCommand.ExportRtf: Export("RTF|*.rtf", f => ps.ExportToRtf(f)); break;
                case PrintingSystemCommand.ExportXls: Export("XLS|*.xls", f => ps.ExportToXls(f)); break;
                case PrintingSystemCommand.ExportXlsx: Export("XLSX|*.xlsx", f => ps.ExportToXlsx(f)); break;
                case PrintingSystemCommand.ExportCsv: Export("CSV|*.csv", f => ps.ExportToCsv(f)); break;
                case PrintingSystemCommand.ExportTxt: Export("Text|*.txt", f => ps.ExportToText(f)); break;
                case PrintingSystemCommand.ExportGraphic: Export("PNG|*.png", f => ps.ExportToImage(f)); break;
                default: ps.ExecCommand(command); break;
            }
        }
        static void Export(string filter, Action<string> export)
        {
            using (var d = new System.Windows.Forms.SaveFileDialog { Filter = filter })
                if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK) export(d.FileName);
        }
    }
}
