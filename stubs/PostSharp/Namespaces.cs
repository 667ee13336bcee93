// Stand-in for PostSharp: namespaces that the code imports but takes no type from. Each holds one internal
// marker type so that its `using` line compiles.
namespace PostSharp { internal static class NamespaceMarker { } }
namespace PostSharp.Aspects.Advices { internal static class NamespaceMarker { } }
namespace PostSharp.Aspects.Configuration { internal static class NamespaceMarker { } }
namespace PostSharp.Aspects.Constructs { internal static class NamespaceMarker { } }
namespace PostSharp.Aspects.Dependencies { internal static class NamespaceMarker { } }
namespace PostSharp.Aspects.Formatters { internal static class NamespaceMarker { } }
namespace PostSharp.Aspects.Serialization { internal static class NamespaceMarker { } }
namespace PostSharp.Serialization { internal static class NamespaceMarker { } }
namespace PostSharp.Patterns.Caching { internal static class NamespaceMarker { } }
namespace PostSharp.Patterns.Collections { internal static class NamespaceMarker { } }
namespace PostSharp.Patterns.Contracts { internal static class NamespaceMarker { } }
