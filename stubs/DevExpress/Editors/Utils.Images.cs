// Stand-in for the DevExpress library (DevExpress.Utils, DevExpress.Utils.Svg): image lists and SVG images.
// SVG drawing is not reproduced: an SvgImage keeps its bytes and renders as a blank placeholder bitmap.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils.Svg
{
    /// <summary>An SVG picture: its element tree (read from the SVG text) and its size.</summary>
    [Serializable]
    public class SvgImage : ICloneable
    {
        public SvgImage() { Root = new SvgRoot(); }
        public SvgImage(Stream stream) : this()
        {
            try
            {
                var doc = System.Xml.Linq.XDocument.Load(stream);
                Root = (SvgRoot)SvgElement.FromXml(doc.Root, true);
                Width = ParseLength(doc.Root.Attribute("width")?.Value, 16);
                Height = ParseLength(doc.Root.Attribute("height")?.Value, 16);
            }
            catch (System.Xml.XmlException) { }
        }
        static double ParseLength(string text, double fallback)
            => double.TryParse(new string((text ?? "").TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : fallback;
        public SvgRoot Root { get; private set; }
        public double Width { get; set; } = 16;
        public double Height { get; set; } = 16;
        public static SvgImage FromStream(Stream stream) => new SvgImage(stream);
        public static SvgImage FromFile(string path) { using (var s = File.OpenRead(path)) return new SvgImage(s); }
        public static SvgImage FromResources(string name, System.Reflection.Assembly assembly)
        {
            using (var s = assembly.GetManifestResourceStream(name)) return s == null ? new SvgImage() : new SvgImage(s);
        }
        public object Clone() => new SvgImage { Root = (SvgRoot)Root.DeepCopy(null), Width = Width, Height = Height };
        /// <summary>The SVG text of the tree.</summary>
        public string ToXml() => Root.ToXml().ToString();
        public Image Render(Size size, ISvgPaletteProvider palette, DefaultBoolean a = DefaultBoolean.Default, DefaultBoolean b = DefaultBoolean.Default)
            => SvgBitmap.Create(this).Render(size, palette, a, b);
        public static implicit operator SvgImage(byte[] data) => data == null ? null : new SvgImage(new MemoryStream(data));
    }

    /// <summary>An element of an SVG tree: its name, attributes and child elements.</summary>
    public class SvgElement
    {
        static readonly System.Xml.Linq.XNamespace ns = "http://www.w3.org/2000/svg";
        public SvgElement() : this("g") { }
        protected SvgElement(string name) { Name = name; }
        public string Name { get; }
        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();
        public List<SvgElement> Elements { get; } = new List<SvgElement>();
        public List<SvgTransformation> Transformations { get; } = new List<SvgTransformation>();
        public SvgElement Parent { get; private set; }
        internal static SvgElement FromXml(System.Xml.Linq.XElement x, bool root)
        {
            var e = root ? new SvgRoot() : x.Name.LocalName == "g" ? new SvgGroup() : new SvgElement(x.Name.LocalName);
            foreach (var a in x.Attributes()) e.Attributes[a.Name.LocalName] = a.Value;
            foreach (var c in x.Elements()) { var child = FromXml(c, false); child.Parent = e; e.Elements.Add(child); }
            return e;
        }
        /// <summary>A copy of this element and all below it, placed under <paramref name="parent"/>.</summary>
        public virtual SvgElement DeepCopy(SvgElement parent)
        {
            var copy = this is SvgRoot ? new SvgRoot() : this is SvgGroup ? new SvgGroup() : new SvgElement(Name);
            copy.Parent = parent;
            foreach (var a in Attributes) copy.Attributes[a.Key] = a.Value;
            copy.Transformations.AddRange(Transformations);
            foreach (var c in Elements) copy.Elements.Add(c.DeepCopy(copy));
            return copy;
        }
        internal System.Xml.Linq.XElement ToXml()
        {
            var x = new System.Xml.Linq.XElement(ns + Name);
            foreach (var a in Attributes) if (a.Key != "xmlns") x.SetAttributeValue(a.Key, a.Value);
            if (Transformations.Count > 0) x.SetAttributeValue("transform", string.Join(" ", Transformations));
            foreach (var c in Elements) x.Add(c.ToXml());
            return x;
        }
    }
    public class SvgRoot : SvgElement { public SvgRoot() : base("svg") { } }
    public class SvgGroup : SvgElement { public SvgGroup() : base("g") { } }

    public abstract class SvgTransformation
    {
        protected SvgTransformation(string name, double[] values) { Name = name; Values = values ?? new double[0]; }
        public string Name { get; }
        public double[] Values { get; }
        public override string ToString() => Name + "(" + string.Join(" ", Values.Select(v => v.ToString(System.Globalization.CultureInfo.InvariantCulture))) + ")";
    }
    public class SvgTranslate : SvgTransformation { public SvgTranslate(double[] values) : base("translate", values) { } }
    public class SvgScale : SvgTransformation { public SvgScale(double[] values) : base("scale", values) { } }

    /// <summary>The collection read from one embedded SVG resource.</summary>
    public class SvgImageCollection : DevExpress.Utils.SvgImageCollection
    {
        public static SvgImageCollection FromResources(string resourceName, System.Reflection.Assembly assembly)
        {
            var c = new SvgImageCollection();
            c.Add(resourceName, SvgImage.FromResources(resourceName, assembly));
            return c;
        }
    }

    public interface ISvgPaletteProvider { }
    public class SvgPalette : ISvgPaletteProvider { }

    public static class SvgPaletteHelper
    {
        public static ISvgPaletteProvider GetSvgPalette(LookAndFeel.UserLookAndFeel lookAndFeel, Drawing.ObjectState state) => new SvgPalette();
    }

    public class SvgBitmap
    {
        public SvgBitmap(SvgImage image) { Image = image; }
        public SvgImage Image { get; }
        public static SvgBitmap Create(SvgImage image) => new SvgBitmap(image);
        /// <summary>Blank placeholder of the asked size (no SVG renderer here).</summary>
        public Image Render(Size size, ISvgPaletteProvider palette, DefaultBoolean a = DefaultBoolean.Default, DefaultBoolean b = DefaultBoolean.Default)
            => new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
        public Image Render(ISvgPaletteProvider palette, double scale = 1)
            => Render(new Size((int)(Image.Width * scale), (int)(Image.Height * scale)), palette);
    }
}

namespace DevExpress.Utils
{
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(ImageCollection owner) { }
    }

    /// <summary>An indexed list of images with names, like an ImageList.</summary>
    [ToolboxItem(false)]
    public class ImageCollection : Component, IList<Image>, ISupportInitialize
    {
        public ImageCollection() { Images = new Images(this); }
        public void BeginInit() { }
        public void EndInit() { }
        public ImageCollection(IContainer container) : this() { container?.Add(this); }
        public Images Images { get; }
        public Size ImageSize { get; set; } = new Size(16, 16);
        /// <summary>Puts <paramref name="image"/> at <paramref name="index"/> under the name <paramref name="key"/>.</summary>
        public void InsertImage(Image image, string key, Type resourceType, int index) => Images.Insert(index, image, key);
        public ImageCollectionStreamer ImageStream { get; set; }
        public void AddImage(Image image) => Images.Add(image);
        public void AddImage(Image image, string key) => Images.Add(image, key);
        public static Size GetImageListSize(object images, object dpi = null)
        {
            if (images is ImageCollection ic) return ic.ImageSize;
            if (images is ImageList il) return il.ImageSize;
            if (images is SvgImageCollection sc) return sc.ImageSize;
            return Size.Empty;
        }
        public static Image GetImageListImage(object images, int index)
        {
            if (index < 0) return null;
            if (images is ImageCollection ic) return index < ic.Images.Count ? ic.Images[index] : null;
            if (images is ImageList il) return index < il.Images.Count ? il.Images[index] : null;
            if (images is SvgImageCollection sc) return index < sc.Count ? sc.GetImage(index) : null;
            return null;
        }
        public Image this[int index] { get => Images[index]; set => Images[index] = value; }
        public int Count => Images.Count;
        public bool IsReadOnly => false;
        public int IndexOf(Image item) => Images.IndexOf(item);
        public void Insert(int index, Image item) => Images.Insert(index, item);
        public void RemoveAt(int index) => Images.RemoveAt(index);
        public void Add(Image item) => Images.Add(item);
        public void Clear() => Images.Clear();
        public bool Contains(Image item) => Images.Contains(item);
        public void CopyTo(Image[] array, int arrayIndex) => Images.CopyTo(array, arrayIndex);
        public bool Remove(Image item) => Images.Remove(item);
        public IEnumerator<Image> GetEnumerator() => Images.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Images : List<Image>
    {
        readonly ImageCollection owner;
        readonly List<string> keys = new List<string>();
        public Images(ImageCollection owner) { this.owner = owner; }
        public new int Add(Image image) => Add(image, "");
        public int Add(Image image, string key) { base.Add(image); keys.Add(key ?? ""); return Count - 1; }
        public void AddRange(Image[] images) { foreach (var i in images) Add(i); }
        public new void Clear() { base.Clear(); keys.Clear(); }
        public void Insert(int index, Image image, string key) { base.Insert(Math.Min(index, Count), image); keys.Insert(Math.Min(index, keys.Count), key ?? ""); }
        public void SetKeyName(int index, string name) { while (keys.Count <= index) keys.Add(""); keys[index] = name; }
        public Image this[string key] { get { int i = keys.IndexOf(key); return i < 0 || i >= Count ? null : this[i]; } }
        public IList<string> Keys => keys;
    }

    /// <summary>An indexed, named list of SVG images.</summary>
    public class SvgImageCollection : Component, IEnumerable<SvgImage>, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        readonly List<KeyValuePair<string, SvgImage>> items = new List<KeyValuePair<string, SvgImage>>();
        public SvgImageCollection() { }
        public SvgImageCollection(IContainer container) : this() { container?.Add(this); }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public int Count => items.Count;
        public SvgImage this[int index] => items[index].Value;
        public SvgImage this[string key] => items.FirstOrDefault(i => i.Key == key).Value;
        public void Add(SvgImage image) => items.Add(new KeyValuePair<string, SvgImage>("", image));
        public void Add(string key, SvgImage image) => items.Add(new KeyValuePair<string, SvgImage>(key, image));
        /// <summary>Adds the image that the resource class <paramref name="resourceType"/> exposes under <paramref name="resourceName"/>.</summary>
        public void Add(string key, string resourceName, Type resourceType)
        {
            var prop = resourceType.GetProperty(resourceName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            var value = prop?.GetValue(null);
            Add(key, value as SvgImage ?? (value is byte[] b ? (SvgImage)b : new SvgImage()));
        }
        public void Clear() => items.Clear();
        public Image GetImage(int index) => this[index].Render(ImageSize, null);
        public Image GetImage(int index, ISvgPaletteProvider palette, Size size) => this[index].Render(size, palette);
        public IEnumerator<SvgImage> GetEnumerator() => items.Select(i => i.Value).GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
