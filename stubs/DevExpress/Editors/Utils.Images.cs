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
    [Serializable]
    public class SvgImage
    {
        public SvgImage() { }
        public SvgImage(Stream stream) { using (var ms = new MemoryStream()) { stream.CopyTo(ms); Data = ms.ToArray(); } }
        public byte[] Data { get; private set; } = new byte[0];
        public double Width { get; set; } = 16;
        public double Height { get; set; } = 16;
        public static SvgImage FromStream(Stream stream) => new SvgImage(stream);
        public static SvgImage FromFile(string path) { using (var s = File.OpenRead(path)) return new SvgImage(s); }
        public static SvgImage FromResources(string name, System.Reflection.Assembly assembly)
        {
            using (var s = assembly.GetManifestResourceStream(name)) return s == null ? new SvgImage() : new SvgImage(s);
        }
        public Image Render(Size size, ISvgPaletteProvider palette, DefaultBoolean a = DefaultBoolean.Default, DefaultBoolean b = DefaultBoolean.Default)
            => SvgBitmap.Create(this).Render(size, palette, a, b);
        public static implicit operator SvgImage(byte[] data) => data == null ? null : new SvgImage(new MemoryStream(data));
    }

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
    public class ImageCollection : Component, IList<Image>
    {
        public ImageCollection() { Images = new Images(this); }
        public ImageCollection(IContainer container) : this() { container?.Add(this); }
        public Images Images { get; }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public Color TransparentColor { get; set; }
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
        public new void Add(Image image) => Add(image, "");
        public void Add(Image image, string key) { base.Add(image); keys.Add(key ?? ""); }
        public void AddRange(Image[] images) { foreach (var i in images) Add(i); }
        public new void Clear() { base.Clear(); keys.Clear(); }
        public void SetKeyName(int index, string name) { while (keys.Count <= index) keys.Add(""); keys[index] = name; }
        public Image this[string key] { get { int i = keys.IndexOf(key); return i < 0 || i >= Count ? null : this[i]; } }
        public IList<string> Keys => keys;
        public int IndexOfKey(string key) => keys.IndexOf(key);
    }

    /// <summary>An indexed, named list of SVG images.</summary>
    public class SvgImageCollection : Component, IEnumerable<SvgImage>
    {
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
