using IXLAVO.Integriti.DbObjects;

// Call proxies of the entity warnings (EntityWarningBase): each stands for the one call its callers make.
namespace Holders
{
    internal static class Singleton141 { internal static void Invoke(EntityWarningBase w, Entity entity) => w.ModelEntity = entity; }
    internal static class SelfHolder0872 { internal static void Invoke(EntityWarningBase w, Controller controller) => w.Controller = controller; }
    internal static class SharedSingletonHolder113 { internal static void Invoke(EntityWarningBase w, WarningType warningType) => w.WarningType = warningType; }
    internal static class InstanceHolder482 { internal static void Invoke(EntityWarningBase w, ErrorType errorType) => w.Type = errorType; }
    internal static class SharedSingletonHolder09 { internal static void Invoke(EntityWarningBase w, string description) => w.Description = description; }
    internal static class InstanceHolder0456 { internal static Controller Invoke(EntityWarningBase w) => w.Controller; }
    internal static class InstanceHolder0368 { internal static WarningType Invoke(EntityWarningBase w) => w.WarningType; }
    internal static class SingletonHolder0632 { internal static ErrorType Invoke(EntityWarningBase w) => w.Type; }
    internal static class InstanceHolder05910 { internal static Entity Invoke(EntityWarningBase w) => w.ModelEntity; }
    internal static class DuneMeadow { internal static string Invoke(EntityWarningBase w) => w.Description; }
    internal static class SelfHolder1393 { internal static string Invoke(EntityWarningBase w) => w.Detail; }
    internal static class SingletonHolder0012 { internal static HardwareWarning Invoke(ControllerBase controller, WarningType warningType, ErrorType type) => new HardwareWarning(controller, warningType, type); }
    internal static class WarningFieldSetter { internal static void Call(HardwareWarning warning, Entity entity) => warning.OtherEntity = entity; }
    internal static class SelfHolder144 { internal static string Invoke(string a, string b, string c) => string.Concat(a, b, c); internal static string Call(string a, string b, string c) => string.Concat(a, b, c); internal static string Apply(string a, string b, string c) => string.Concat(a, b, c); }
    internal static class InstanceHolder1183 { internal static void Call(HardwareWarning warning, string text) => warning.Text = text; }
    internal static class InstanceHolder0314 { internal static void Call(HardwareWarning warning, string source) => warning.Source = source; }
}
