// Stand-in for the DevExpress library: namespaces that the code imports (using directives) but takes no
// type from; each holds one internal marker so that the directive resolves.
namespace DevExpress.Utils.Text { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Frames { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Extensions { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Commands { internal static class NamespaceMarker { } }
namespace DevExpress.Services { internal static class NamespaceMarker { } }
namespace DevExpress.CodeParser { internal static class NamespaceMarker { } }
namespace DevExpress.Data.Extensions { internal static class NamespaceMarker { } }
namespace DevExpress.Data.Access { internal static class NamespaceMarker { } }
namespace DevExpress.Data.Async { internal static class NamespaceMarker { } }
namespace DevExpress.Data.Async.Helpers { internal static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.Internal { internal static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.Popup { internal static class NamespaceMarker { } }

namespace DevExpress.Accessibility
{
    /// <summary>Accessibility information of an editor, for screen readers.</summary>
    public class BaseAccessible
    {
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
    }
    public class BaseEditAccessible : BaseAccessible { }
    public class PopupEditAccessible : BaseEditAccessible { }
}
