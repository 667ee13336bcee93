// Stand-in for the DevExpress library (XtraReports): reports with bands, labels and tables over a data
// source; creating the document lays the data source's rows out as lines of cells in the printing system.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    public enum XRColumnSortOrder { None, Ascending, Descending }
    public enum ImageSizeMode { Normal, StretchImage, ZoomImage, AutoSize, CenterImage, Squeeze, Cover, Tile }
    public enum PageInfo { None, Number, NumberOfTotal, RomNumber, RomLowNumber, DateTime, UserName, Total }

    public class StylePriority
    {
        public bool UseFont { get; set; } = true; public bool UseTextAlignment { get; set; } = true; public bool UseBackColor { get; set; } = true;
        public bool UseForeColor { get; set; } = true; public bool UsePadding { get; set; } = true; public bool UseBorders { get; set; } = true;
        public bool UseBorderColor { get; set; } = true; public bool UseBorderWidth { get; set; } = true;
    }

    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, null) { }
        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString) { PropertyName = propertyName; DataSource = dataSource; DataMember = dataMember; FormatString = formatString; }
        public string PropertyName { get; }
        public object DataSource { get; }
        public string DataMember { get; }
        public string FormatString { get; set; }
    }
    public class XRBindingCollection : List<XRBinding>
    {
        public void AddRange(XRBinding[] bindings) => base.AddRange(bindings);
        public XRBinding this[string propertyName] => this.FirstOrDefault(b => b.PropertyName == propertyName);
    }
    public class ExpressionBinding
    {
        public ExpressionBinding(string propertyName, string expression) : this("BeforePrint", propertyName, expression) { }
        public ExpressionBinding(string eventName, string propertyName, string expression) { EventName = eventName; PropertyName = propertyName; Expression = expression; }
        public string EventName { get; }
        public string PropertyName { get; }
        public string Expression { get; set; }
    }
    public class ExpressionBindingCollection : List<ExpressionBinding> { public void AddRange(ExpressionBinding[] items) => base.AddRange(items); }

    public class XRControl : Component
    {
        public XRControl() { Controls = new XRControlCollection(this); }
        public string Name { get; set; }
        public virtual string Text { get; set; } = "";
        public DXFont Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public float BorderWidth { get; set; }
        public BorderSide Borders { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public string TextFormatString { get; set; }
        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public float WidthF { get => SizeF.Width; set => SizeF = new SizeF(value, SizeF.Height); }
        public virtual float HeightF { get => SizeF.Height; set => SizeF = new SizeF(SizeF.Width, value); }
        public double Weight { get; set; } = 1;
        public bool Visible { get; set; } = true;
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool WordWrap { get; set; } = true;
        public float Dpi { get; set; } = 100f;
        public object Tag { get; set; }
        public string StyleName { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();
        public ExpressionBindingCollection ExpressionBindings { get; } = new ExpressionBindingCollection();
        public XRControlCollection Controls { get; }
        public XRControl Parent { get; internal set; }
        public XtraReport RootReport { get { XRControl c = this; while (c != null && !(c is XtraReport)) c = c.Parent; return c as XtraReport; } }
        public event EventHandler BeforePrint;
        internal void RaiseBeforePrint() => BeforePrint?.Invoke(this, EventArgs.Empty);

        /// <summary>The text this control prints for a data row: its bound field, else its own text.</summary>
        internal virtual string TextFor(object row, ReportContext ctx)
        {
            RaiseBeforePrint();
            var b = DataBindings["Text"];
            if (b != null) return ctx.Format(ctx.Value(row, b.DataMember), b.FormatString ?? TextFormatString);
            var e = ExpressionBindings.FirstOrDefault(x => x.PropertyName == "Text");
            if (e != null)
            {
                var ex = e.Expression?.Trim() ?? "";
                if (ex.StartsWith("[") && ex.EndsWith("]") && ex.IndexOf('[', 1) < 0) return ctx.Format(ctx.Value(row, ex.Substring(1, ex.Length - 2)), TextFormatString);
                if (ex.StartsWith("?")) return ctx.Format(ctx.Report.Parameters[ex.Substring(1)]?.Value, TextFormatString);
            }
            return Text;
        }
        /// <summary>The lines this control adds to a band for a data row.</summary>
        internal virtual IEnumerable<List<string>> LinesFor(object row, ReportContext ctx)
        {
            if (!Visible) yield break;
            var own = TextFor(row, ctx);
            var line = new List<string>();
            if (!string.IsNullOrEmpty(own)) line.Add(own);
            var nested = new List<List<string>>();
            foreach (var c in Controls.OrderBy(c => c.LocationFloat.Y).ThenBy(c => c.LocationFloat.X))
                foreach (var l in c.LinesFor(row, ctx)) nested.Add(l);
            if (line.Count > 0) yield return line;
            foreach (var l in nested) yield return l;
        }
    }
    public class XRControlCollection : List<XRControl>
    {
        readonly XRControl owner;
        public XRControlCollection(XRControl owner) { this.owner = owner; }
        public new void Add(XRControl c) { c.Parent = owner; base.Add(c); }
        public void AddRange(XRControl[] controls) { foreach (var c in controls) Add(c); }
    }

    public class XRLabel : XRControl { public bool Multiline { get; set; } public XRSummary Summary { get; set; } }
    public class XRSummary { public SummaryRunning Running { get; set; } public SummaryFunc Func { get; set; } public string FormatString { get; set; } }
    public enum SummaryRunning { None, Group, Page, Report }
    public enum SummaryFunc { Sum, Avg, Count, Min, Max }
    public class XRRichText : XRLabel { public string Rtf { get; set; } }
    public class XRLine : XRControl { internal override IEnumerable<List<string>> LinesFor(object row, ReportContext ctx) { yield break; } }
    public class XRPanel : XRControl { }
    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public ImageSizeMode Sizing { get; set; }
        public string ImageUrl { get; set; }
        internal override IEnumerable<List<string>> LinesFor(object row, ReportContext ctx) { yield break; }
    }
    public class XRPageInfo : XRLabel
    {
        public string Format { get; set; }
        public PageInfo PageInfo { get; set; } = PageInfo.NumberOfTotal;
        internal override string TextFor(object row, ReportContext ctx)
        {
            var f = string.IsNullOrEmpty(Format) ? "{0}" : Format;
            return PageInfo == PageInfo.DateTime ? string.Format(f, DateTime.Now) : PageInfo == PageInfo.UserName ? string.Format(f, Environment.UserName) : string.Format(f, 1, 1);
        }
    }
    public class XRTableCell : XRLabel
    {
        internal override IEnumerable<List<string>> LinesFor(object row, ReportContext ctx) { yield return new List<string> { Visible ? TextFor(row, ctx) : "" }; }
    }
    public class XRTableRow : XRControl
    {
        public XRTableCellCollection Cells => new XRTableCellCollection(this);
        internal override IEnumerable<List<string>> LinesFor(object row, ReportContext ctx)
        {
            if (!Visible) yield break;
            yield return Controls.OfType<XRTableCell>().Select(c => c.Visible ? c.TextFor(row, ctx) : "").ToList();
        }
    }
    public class XRTableCellCollection : IEnumerable<XRTableCell>
    {
        readonly XRTableRow row;
        internal XRTableCellCollection(XRTableRow row) { this.row = row; }
        public int Count => row.Controls.Count;
        public XRTableCell this[int index] => (XRTableCell)row.Controls[index];
        public void Add(XRTableCell cell) => row.Controls.Add(cell);
        public void AddRange(XRTableCell[] cells) => row.Controls.AddRange(cells);
        public IEnumerator<XRTableCell> GetEnumerator() => row.Controls.OfType<XRTableCell>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    public class XRTable : XRControl, ISupportInitialize
    {
        public XRTableRowCollection Rows => new XRTableRowCollection(this);
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
    public class XRTableRowCollection : IEnumerable<XRTableRow>
    {
        readonly XRTable table;
        internal XRTableRowCollection(XRTable table) { this.table = table; }
        public int Count => table.Controls.Count;
        public XRTableRow this[int index] => (XRTableRow)table.Controls[index];
        public void Add(XRTableRow row) => table.Controls.Add(row);
        public void AddRange(XRTableRow[] rows) => table.Controls.AddRange(rows);
        public IEnumerator<XRTableRow> GetEnumerator() => table.Controls.OfType<XRTableRow>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Band : XRControl { public bool KeepTogether { get; set; } internal virtual int Order => 50; }
    public class TopMarginBand : Band { internal override int Order => 0; }
    public class ReportHeaderBand : Band { internal override int Order => 10; }
    public class PageHeaderBand : Band { internal override int Order => 20; }
    public class GroupField
    {
        public GroupField() { }
        public GroupField(string fieldName) : this(fieldName, XRColumnSortOrder.Ascending) { }
        public GroupField(string fieldName, XRColumnSortOrder sortOrder) { FieldName = fieldName; SortOrder = sortOrder; }
        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; }
    }
    public class GroupFieldCollection : List<GroupField> { public void AddRange(GroupField[] fields) => base.AddRange(fields); }
    public class GroupHeaderBand : Band
    {
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();
        public bool RepeatEveryPage { get; set; }
        public int Level { get; set; }
        internal override int Order => 30;
    }
    public class DetailBand : Band { internal override int Order => 40; }
    public class GroupFooterBand : Band { public int Level { get; set; } internal override int Order => 60; }
    public class ReportFooterBand : Band { internal override int Order => 70; }
    public class PageFooterBand : Band { internal override int Order => 80; }
    public class BottomMarginBand : Band { internal override int Order => 90; }

    public class BandCollection : List<Band>
    {
        readonly XtraReport report;
        internal BandCollection(XtraReport report) { this.report = report; }
        public new void Add(Band band) { band.Parent = report; base.Add(band); }
        public void AddRange(Band[] bands) { foreach (var b in bands) Add(b); }
        public Band this[string name] => this.FirstOrDefault(b => b.Name == name);
        public Band GetBandByType(Type type) => this.FirstOrDefault(b => type.IsInstanceOfType(b));
    }

    /// <summary>Reads field values from rows and formats them for one document build.</summary>
    internal class ReportContext
    {
        internal XtraReport Report;
        internal object Value(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return null;
            var dm = Report.DataMember;
            if (!string.IsNullOrEmpty(dm) && member.StartsWith(dm + ".")) member = member.Substring(dm.Length + 1);
            object cur = row;
            foreach (var part in member.Split('.'))
            {
                if (cur == null) return null;
                var p = TypeDescriptor.GetProperties(cur)[part];
                if (p == null) return null;
                cur = p.GetValue(cur);
            }
            return cur;
        }
        internal string Format(object value, string format)
        {
            if (value == null) return "";
            if (!string.IsNullOrEmpty(format)) return format.Contains("{") ? string.Format(format, value) : value is IFormattable f ? f.ToString(format, null) : value.ToString();
            return Convert.ToString(value);
        }
    }

    public class XtraReportBase : Band
    {
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public object DataAdapter { get; set; }
        public string FilterString { get; set; }
    }

    public class XtraReport : XtraReportBase, ISupportInitialize, IComponent
    {
        PrintingSystem ps;
        public XtraReport() { Bands = new BandCollection(this); Parameters = new ParameterCollection(); }
        public BandCollection Bands { get; }
        public ParameterCollection Parameters { get; }
        public string DisplayName { get; set; }
        public DXMargins Margins { get; set; } = new DXMargins(100, 100, 100, 100);
        public DXPaperKind PaperKind { get; set; }
        public int PageHeight { get; set; } = 1100;
        public int PageWidth { get; set; } = 850;
        public bool Landscape { get; set; }
        public string Version { get; set; }
        public bool RequestParameters { get; set; }
        public PrintingSystem PrintingSystem => ps ?? (ps = new PrintingSystem());
        public int PageCount => PrintingSystem.PageCount;
        public void BeginInit() { }
        public void EndInit() { }
        public event EventHandler AfterPrint;

        public void CreateDocument() => CreateDocument(CancellationToken.None);
        public void CreateDocument(bool buildPagesInBackground) => CreateDocument(CancellationToken.None);
        public Task CreateDocumentAsync(CancellationToken token = default) => Task.Run(() => CreateDocument(token), token);
        void CreateDocument(CancellationToken token)
        {
            PrintingSystem.Document.Name = DisplayName;
            PrintingSystem.Landscape = Landscape;
            PrintingSystem.SetLines(BuildLines(), token);
            AfterPrint?.Invoke(this, EventArgs.Empty);
        }
        void EnsureDocument() { if (PrintingSystem.Lines.Count == 0) CreateDocument(); }

        /// <summary>The rows of the data source (a list, a typed list, a DataTable or a BindingSource).</summary>
        internal List<object> DataRows()
        {
            if (DataSource == null || DataSource is Type) return new List<object>();
            if (DataSource is BindingSource bs && bs.DataSource is Type) return new List<object>();
            var list = ListBindingHelper.GetList(DataSource, DataMember) as IEnumerable;
            return list?.Cast<object>().ToList() ?? new List<object>();
        }

        IEnumerable<DocumentLine> BuildLines()
        {
            var ctx = new ReportContext { Report = this };
            var rows = DataRows();
            var bands = Bands.Where(b => b.Visible).OrderBy(b => b.Order).ToList();
            if (!bands.Any(b => b.Controls.Count > 0))
            {
                // No layout: one column per field of the data source, one line per row.
                var props = DataSource == null ? new PropertyDescriptor[0] : ListBindingHelper.GetListItemProperties(ListBindingHelper.GetList(DataSource, DataMember)).Cast<PropertyDescriptor>().Where(p => p.IsBrowsable).ToArray();
                if (props.Length == 0) yield break;
                yield return new DocumentLine(props.Select(p => p.DisplayName), true);
                foreach (var r in rows) yield return new DocumentLine(props.Select(p => ctx.Format(p.GetValue(r), null)));
                yield break;
            }
            object first = rows.FirstOrDefault();
            foreach (var b in bands.Where(b => b.Order < 30)) foreach (var l in BandLines(b, first, ctx, true)) yield return l;
            var groups = bands.OfType<GroupHeaderBand>().OrderByDescending(g => g.Level).ToList();
            var fields = groups.SelectMany(g => g.GroupFields).ToList();
            IEnumerable<object> ordered = rows;
            foreach (var f in fields)
            {
                var field = f;
                if (field.SortOrder == XRColumnSortOrder.None) continue;
                var o = ordered as IOrderedEnumerable<object>;
                Func<object, object> key = r => ctx.Value(r, field.FieldName);
                var cmp = Comparer<object>.Create((a, b2) => a == null ? (b2 == null ? 0 : -1) : b2 == null ? 1 : a is IComparable c ? c.CompareTo(b2) : string.CompareOrdinal(a.ToString(), b2.ToString()));
                ordered = o == null
                    ? (field.SortOrder == XRColumnSortOrder.Ascending ? ordered.OrderBy(key, cmp) : ordered.OrderByDescending(key, cmp))
                    : (field.SortOrder == XRColumnSortOrder.Ascending ? o.ThenBy(key, cmp) : o.ThenByDescending(key, cmp));
            }
            var last = new Dictionary<GroupHeaderBand, string>();
            var detail = bands.OfType<DetailBand>().FirstOrDefault();
            foreach (var r in ordered)
            {
                bool changed = false;
                foreach (var g in groups)
                {
                    var key = string.Join("\u0001", g.GroupFields.Select(f => Convert.ToString(ctx.Value(r, f.FieldName))));
                    if (changed || !last.TryGetValue(g, out var prev) || prev != key) { changed = true; last[g] = key; foreach (var l in BandLines(g, r, ctx, true)) yield return l; }
                }
                if (detail != null) foreach (var l in BandLines(detail, r, ctx, false)) yield return l;
            }
            foreach (var b in bands.Where(b => b.Order > 40)) foreach (var l in BandLines(b, first, ctx, b is GroupFooterBand)) yield return l;
        }
        static IEnumerable<DocumentLine> BandLines(Band band, object row, ReportContext ctx, bool heading)
        {
            band.RaiseBeforePrint();
            foreach (var c in band.Controls.OrderBy(c => c.LocationFloat.Y).ThenBy(c => c.LocationFloat.X))
                foreach (var l in c.LinesFor(row, ctx))
                    yield return new DocumentLine(l, heading);
        }

        public void ExportToCsv(string path, CsvExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToCsv(path, options); }
        public void ExportToCsv(Stream stream, CsvExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToCsv(stream, options); }
        public void ExportToText(string path, TextExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToText(path, options); }
        public void ExportToText(Stream stream, TextExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToText(stream, options); }
        public void ExportToHtml(string path, HtmlExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToHtml(path, options); }
        public void ExportToHtml(Stream stream, HtmlExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToHtml(stream, options); }
        public void ExportToMht(string path, MhtExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToMht(path, options); }
        public void ExportToPdf(string path, PdfExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToPdf(path, options); }
        public void ExportToPdf(Stream stream, PdfExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToPdf(stream, options); }
        public void ExportToRtf(string path, RtfExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToRtf(path, options); }
        public void ExportToXls(string path, XlsExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToXls(path, options); }
        public void ExportToXlsx(string path, XlsxExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToXlsx(path, options); }
        public void ExportToImage(string path, ImageExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToImage(path, options); }
        public void ExportToImage(Stream stream, ImageExportOptions options = null) { EnsureDocument(); PrintingSystem.ExportToImage(stream, options); }
        public Task ExportToCsvAsync(string path, CsvExportOptions options, CancellationToken token = default) => Task.Run(() => ExportToCsv(path, options), token);
        public Task ExportToTextAsync(string path, TextExportOptions options, CancellationToken token = default) => Task.Run(() => ExportToText(path, options), token);
        public Task ExportToHtmlAsync(string path, HtmlExportOptions options, CancellationToken token = default) => Task.Run(() => ExportToHtml(path, options), token);
        public Task ExportToMhtAsync(string path, MhtExportOptions options, CancellationToken token = default) => Task.Run(() => ExportToMht(path, options), token);
        public Task ExportToPdfAsync(string path, PdfExportOptions options, CancellationToken token = default) => Task.Run(() => ExportToPdf(path, options), token);
        public Task ExportToRtfAsync(string path, RtfExportOptions options, CancellationToken token = default) => Task.Run(() => ExportToRtf(path, options), token);
        public Task ExportToXlsAsync(string path, XlsExportOptions options, CancellationToken token = default) => Task.Run(() => ExportToXls(path, options), token);
        public Task ExportToXlsxAsync(string path, XlsxExportOptions options, CancellationToken token = default) => Task.Run(() => ExportToXlsx(path, options), token);
        public Task ExportToImageAsync(string path, ImageExportOptions options, CancellationToken token = default) => Task.Run(() => ExportToImage(path, options), token);

        public void ShowPreview() { EnsureDocument(); PrintingSystem.ShowPreview(); }
        public void ShowPreviewDialog() { EnsureDocument(); PrintingSystem.ShowPreview(); }
        public void Print(string printerName = null) { EnsureDocument(); PrintingSystem.Print(printerName); }

        // ----- layout: this stand-in's own XML (bands, controls, bindings, parameters) -----
        public void SaveLayoutToXml(string path) { using (var f = File.Create(path)) SaveLayoutToXml(f); }
        public void SaveLayoutToXml(Stream stream)
        {
            var x = new XElement("XtraReportsLayout", new XAttribute("DisplayName", DisplayName ?? ""), new XAttribute("PaperKind", PaperKind), new XAttribute("Landscape", Landscape),
                new XAttribute("DataMember", DataMember ?? ""),
                Bands.Select(b => Save(b)),
                Parameters.Cast<Parameter>().Select(p => new XElement("Parameter", new XAttribute("Name", p.Name ?? ""), new XAttribute("Description", p.Description ?? ""),
                    new XAttribute("Type", p.Type?.AssemblyQualifiedName ?? ""), new XAttribute("Value", Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture) ?? ""), new XAttribute("Visible", p.Visible))));
            x.Save(stream);
        }
        static XElement Save(XRControl c)
        {
            var e = new XElement("Control", new XAttribute("Type", c.GetType().Name), new XAttribute("Name", c.Name ?? ""), new XAttribute("Text", c.Text ?? ""),
                new XAttribute("X", c.LocationFloat.X), new XAttribute("Y", c.LocationFloat.Y), new XAttribute("W", c.SizeF.Width), new XAttribute("H", c.SizeF.Height));
            if (c.TextFormatString != null) e.Add(new XAttribute("Format", c.TextFormatString));
            foreach (var b in c.DataBindings) e.Add(new XElement("Binding", new XAttribute("Property", b.PropertyName), new XAttribute("Member", b.DataMember ?? ""), new XAttribute("Format", b.FormatString ?? "")));
            foreach (var b in c.ExpressionBindings) e.Add(new XElement("Expression", new XAttribute("Property", b.PropertyName), new XAttribute("Expression", b.Expression ?? "")));
            if (c is GroupHeaderBand g) foreach (var f in g.GroupFields) e.Add(new XElement("GroupField", new XAttribute("Field", f.FieldName), new XAttribute("Order", f.SortOrder)));
            foreach (var child in c.Controls) e.Add(Save(child));
            return e;
        }
        /// <summary>Reads a layout written by SaveLayoutToXml; a layout in another format leaves the report without bands.</summary>
        public void LoadLayoutFromXml(string path) { using (var f = File.OpenRead(path)) LoadLayoutFromXml(f); }
        public void LoadLayoutFromXml(Stream stream) => LoadLayoutFromXml(stream, true);
        public void LoadLayoutFromXml(Stream stream, bool throwOnError)
        {
            XElement x;
            try { x = XElement.Load(stream); } catch (Exception) { if (throwOnError) throw; return; }
            if (x.Name != "XtraReportsLayout") return;
            Bands.Clear();
            DisplayName = (string)x.Attribute("DisplayName");
            if (Enum.TryParse((string)x.Attribute("PaperKind"), out DXPaperKind pk)) PaperKind = pk;
            Landscape = (bool?)x.Attribute("Landscape") ?? false;
            var dm = (string)x.Attribute("DataMember"); if (!string.IsNullOrEmpty(dm)) DataMember = dm;
            foreach (var e in x.Elements("Control")) if (Load(e) is Band b) Bands.Add(b);
            foreach (var e in x.Elements("Parameter"))
            {
                var p = new Parameter { Name = (string)e.Attribute("Name"), Description = (string)e.Attribute("Description"), Visible = (bool?)e.Attribute("Visible") ?? true };
                var t = Type.GetType((string)e.Attribute("Type") ?? "");
                if (t != null) { p.Type = t; try { p.Value = Convert.ChangeType((string)e.Attribute("Value"), t, System.Globalization.CultureInfo.InvariantCulture); } catch (Exception) { } }
                Parameters.Add(p);
            }
        }
        static XRControl Load(XElement e)
        {
            var t = typeof(XtraReport).Assembly.GetType("DevExpress.XtraReports.UI." + (string)e.Attribute("Type"));
            if (t == null || !typeof(XRControl).IsAssignableFrom(t) || typeof(XtraReport).IsAssignableFrom(t)) return null;
            var c = (XRControl)Activator.CreateInstance(t);
            c.Name = (string)e.Attribute("Name"); c.Text = (string)e.Attribute("Text") ?? "";
            c.LocationFloat = new PointFloat((float?)e.Attribute("X") ?? 0, (float?)e.Attribute("Y") ?? 0);
            c.SizeF = new SizeF((float?)e.Attribute("W") ?? 0, (float?)e.Attribute("H") ?? 0);
            c.TextFormatString = (string)e.Attribute("Format");
            foreach (var b in e.Elements("Binding")) c.DataBindings.Add(new XRBinding((string)b.Attribute("Property"), null, (string)b.Attribute("Member"), NullIfEmpty((string)b.Attribute("Format"))));
            foreach (var b in e.Elements("Expression")) c.ExpressionBindings.Add(new ExpressionBinding((string)b.Attribute("Property"), (string)b.Attribute("Expression")));
            if (c is GroupHeaderBand g) foreach (var f in e.Elements("GroupField")) g.GroupFields.Add(new GroupField((string)f.Attribute("Field"), Enum.TryParse((string)f.Attribute("Order"), out XRColumnSortOrder o) ? o : XRColumnSortOrder.Ascending));
            foreach (var child in e.Elements("Control")) { var cc = Load(child); if (cc != null) c.Controls.Add(cc); }
            return c;
        }
        static string NullIfEmpty(string s) => string.IsNullOrEmpty(s) ? null : s;
    }

    /// <summary>Previews and prints a report.</summary>
    public class ReportPrintTool : IDisposable
    {
        public ReportPrintTool(XtraReport report) : this(report, true) { }
        public ReportPrintTool(XtraReport report, bool createDocument) { Report = report; if (createDocument) report.CreateDocument(); }
        public XtraReport Report { get; }
        public PrintingSystem PrintingSystem => Report.PrintingSystem;
        public void Print() => Report.Print();
        public void Print(string printerName) => Report.Print(printerName);
        public void ShowPreview() => Report.ShowPreview();
        public void ShowPreviewDialog() => Report.ShowPreviewDialog();
        public void ShowRibbonPreview() => Report.ShowPreview();
        public void Dispose() { }
    }
}

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter : Component
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; } = typeof(string);
        public object Value { get; set; }
        public bool Visible { get; set; } = true;
        public bool MultiValue { get; set; }
    }
    public class ParameterCollection : CollectionBase
    {
        public Parameter this[int index] => (Parameter)List[index];
        public Parameter this[string name] => InnerList.Cast<Parameter>().FirstOrDefault(p => p.Name == name);
        public int Add(Parameter p) => List.Add(p);
        public void AddRange(Parameter[] items) { foreach (var p in items) Add(p); }
        public void Remove(Parameter p) => List.Remove(p);
    }
}

namespace DevExpress.XtraReports.Security
{
    public enum ExecutionMode { Unrestricted, Deny }
    public class ScriptPermissionManager
    {
        public ScriptPermissionManager(ExecutionMode mode) { ExecutionMode = mode; }
        public ExecutionMode ExecutionMode { get; }
        public static ScriptPermissionManager GlobalInstance { get; set; } = new ScriptPermissionManager(ExecutionMode.Unrestricted);
    }
}
