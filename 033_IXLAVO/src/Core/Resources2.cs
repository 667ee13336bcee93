/*
 * Exposes images embedded in this assembly as typed static properties. One ResourceManager,
 * created on first use with a base name fetched from LocalizedStrings, is shared by every image
 * property. Each property asks it for an object under a name also fetched from LocalizedStrings,
 * searches the culture held in Culture, and casts the result to a Bitmap or an SvgImage. Setting
 * Culture beforehand changes which localized resource set all later lookups use.
 */
namespace Core
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources2 {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources2() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Built once, on first read, and cached in resourceMan for every later call.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(LocalizedStrings.GetString(1717), typeof(Resources2).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// While left null, lookups fall back to the current thread's UI culture.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap DBEdit_PropertyGrid_Category_16x16 {
            get {
                object obj = ResourceManager.GetObject(LocalizedStrings.GetString(1788), resourceCulture);
                // A missing resource comes back as null and the cast passes it through as null; an
                // object of another type throws InvalidCastException.
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap DBEdit_PropertyGrid_Sort_16x16 {
            get {
                object obj = ResourceManager.GetObject(LocalizedStrings.GetString(1857), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// The SVG icons follow the same lookup path and differ only in casting to SvgImage.
        /// </summary>
        internal static DevExpress.Utils.Svg.SvgImage Icon_Cross {
            get {
                object obj = ResourceManager.GetObject(LocalizedStrings.GetString(1918), resourceCulture);
                return ((DevExpress.Utils.Svg.SvgImage)(obj));
            }
        }

        internal static DevExpress.Utils.Svg.SvgImage Icon_Tick {
            get {
                object obj = ResourceManager.GetObject(LocalizedStrings.GetString(1939), resourceCulture);
                return ((DevExpress.Utils.Svg.SvgImage)(obj));
            }
        }

        internal static DevExpress.Utils.Svg.SvgImage Icon_Warning {
            get {
                object obj = ResourceManager.GetObject(LocalizedStrings.GetString(1958), resourceCulture);
                return ((DevExpress.Utils.Svg.SvgImage)(obj));
            }
        }
    }
}
