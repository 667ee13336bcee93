using System.Collections.Generic;

// Call proxies of the request manager's key plan writes (DormakabaRequestManager.2.cs), pinned by
// their call sites and by the same steps written out in .3 (TransferKeyplans, RemoveTimeProToKeyplan):
// a whitelist configuration and a helper command filled with the client (ClientName), the access
// stream (StreamName) and the data, sent through SendXmlRequest and judged by the answer's result code.
namespace TorreNo
{
    internal static class DeviceDataAccessor { internal static string Invoke(DormakabaDeviceData o) => o.ClientName; }
    internal static class SingletonHolder036 { internal static string Invoke(DormakabaDeviceData o) => o.StreamName; }

    internal static class InstanceHolder064 { internal static DormakabaWhitelistConfiguration Call() => new DormakabaWhitelistConfiguration(); }
    internal static class Holder138 { internal static void Invoke(DormakabaWhitelistConfiguration o, string client) => o.Client = client; }
    internal static class SingletonHolder054 { internal static void Invoke(DormakabaWhitelistConfiguration o, string stream) => o.Stream = stream; }
    internal static class SingletonHolder119 { internal static void Invoke(DormakabaWhitelistConfiguration o, List<DormakabaKeyPlan> keyplans) => o.KeyPlans = keyplans; }

    internal static class SingletonHolder127 { internal static DormakabaHelperCommand Call() => new DormakabaHelperCommand(); }
    internal static class Holder078 { internal static void Invoke(DormakabaHelperCommand o, string command) => o.Command = command; }
    internal static class InstanceHolder126 { internal static void Invoke(DormakabaHelperCommand o, string client) => o.Client = client; }
    internal static class InstanceHolder41 { internal static void Invoke(DormakabaHelperCommand o, string stream) => o.Stream = stream; }
    internal static class SingletonHolder113 { internal static void Invoke(DormakabaHelperCommand o, DormakabaDataClass[] data) => o.CommandData = data; }
    internal static class HelperCommandExecutor { internal static DormakabaHelperAnswer Call(DormakabaRequestManager o, DormakabaHelperCommand command) => o.SendXmlRequest(command); }
    internal static class InstanceHolder091 { internal static string Invoke(DormakabaHelperAnswer o) => o.result.returncode; }

    internal static class SingletonHolder123 { internal static DormakabaStream[] Invoke(DormakabaClient o) => o.Streams; }
    internal static class StreamKeyPlanReader { internal static List<DormakabaKeyPlan> Invoke(DormakabaStream o) => o.KeyPlans; }
    internal static class StreamKeyPlanWriter { internal static void Invoke(DormakabaStream o, List<DormakabaKeyPlan> keyplans) => o.KeyPlans = keyplans; }
    internal static class Holder021 { internal static DormakabaStream Call(DormakabaRequestManager o, string client, string stream) => o.ReadStream(client, stream); }
    internal static class KeyplanStreamLookup { internal static DormakabaStream Call(DormakabaRequestManager o, bool gatewayStream) => o.GetUpdatedStream(gatewayStream); }
    internal static class SingletonHolder022 { internal static bool Call(DormakabaRequestManager o, List<DormakabaKeyPlan> keyplans) => o.TransferKeyplans(keyplans); }
    internal static class Holder112 { internal static bool Call(DormakabaRequestManager o, DormakabaKeyplanInfo info, DormakabaTimeProfile timeProfile) => o.AddTimeProfileToKeyplan(info, timeProfile); }
    internal static class TimeProAppender { internal static bool Call(DormakabaRequestManager o, DormakabaKeyplanInfo info, DormakabaTimePro timePro) => o.AddTimeProToKeyplan(info, timePro); }

    // A key plan is its own index/name holder; the key plan info of the state carries the same two.
    internal static class KeyplanHelper
    {
        internal static int GetKeyplanIndex(DormakabaKeyPlan o) => o.Index;
        internal static DormakabaKeyPlan GetKeyplanInfo(DormakabaKeyPlan o) => o;
    }
    internal static class TimeProfileInfoHelper { internal static DormakabaTimeProfile GetTimeProfileInfo(DormakabaTimeProfile o) => o; }
    internal static class TimeProInfoHelper { internal static DormakabaTimePro GetTimeProInfo(DormakabaTimePro o) => o; }
    internal static class KeyPlanTimeProfileList { internal static List<DormakabaTimeProfile> Invoke(DormakabaKeyPlan o) => o.TimeProfiles; }
    internal static class InstanceHolder16 { internal static List<DormakabaTimePro> Invoke(DormakabaKeyPlan o) => o.TimePros; }

    internal static class SingletonHolder043 { internal static DormakabaKeyPlan Call() => new DormakabaKeyPlan(); }
    internal static class SingletonHolder116 { internal static void Invoke(DormakabaKeyPlan o, int index) => o.Index = index; }
    internal static class InstanceHolder50 { internal static int Invoke(DormakabaKeyplanInfo o) => o.Index; }
    internal static class KeyPlanNameBinder { internal static void Invoke(DormakabaKeyPlan o, string name) => o.Name = name; }
    internal static class Holder114 { internal static string Invoke(DormakabaKeyplanInfo o) => o.Name; }
    internal static class InstanceHolder60 { internal static void Invoke(DormakabaKeyPlan o, List<DormakabaTimeProfile> timeProfiles) => o.TimeProfiles = timeProfiles; }
    internal static class KeyPlanTimeProBinder { internal static void Invoke(DormakabaKeyPlan o, List<DormakabaTimePro> timePros) => o.TimePros = timePros; }
}

namespace TorreNo
{
    /// <summary>The request manager's stop for a debugger at the start of a user sync (debug builds only).</summary>
    internal static class IntgerationServicesUtil
    {
        [System.Diagnostics.Conditional("DEBUG")]
        internal static void DebuggerBreakConditional()
        {
            if (System.Diagnostics.Debugger.IsAttached)
                System.Diagnostics.Debugger.Break();
        }
    }
}
