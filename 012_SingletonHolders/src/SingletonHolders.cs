/*
 * Lets resolve requests be answered either by an assembly already loaded from a resource or by a
 * payload read from a manifest resource, and runs actions in the background while logging only
 * their faults. AssemblyResolver's static constructor first registers ResolveLoadedAssembly and
 * ResolveEmbeddedAssembly as ResolveEventHandler delegates. It then fills loadedAssembly, the only
 * state those handlers share. SafeFireAndForget pairs each action with its own FaultLogContext, so
 * a message is built only if the action fails.
 */
using System;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// The attribute is applied to its own declaration and has no members.
    /// </summary>
    [MarkerAttribute]
    internal sealed class MarkerAttribute : Attribute
    {
        public MarkerAttribute()
        {
        }
    }
    class AssemblyInfoAttribute : Attribute
    {
        /// <summary>
        /// The string argument is accepted and discarded, so the attribute stores nothing.
        /// </summary>
        public AssemblyInfoAttribute(string str)
        {
        }
    }
    /// <summary>
    /// Usage limits it to modules, at most once per module, and it is not inherited.
    /// </summary>
    [MarkerAttribute]
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class ModuleVersionAttribute : Attribute
    {
        public readonly int Version;
        public ModuleVersionAttribute(
            int version)
        {
            Version = version;
        }
    }
    internal sealed class AssemblyResolver
    {
        private static readonly System.Reflection.Assembly loadedAssembly;
        /// <summary>
        /// Both handlers are registered before loadedAssembly is assigned. A resolve request raised
        /// during that load can still reach ResolveEmbeddedAssembly, while ResolveLoadedAssembly
        /// sees null and declines.
        /// </summary>
        static AssemblyResolver()
        {
            InstanceHolder127.cb0e0a2ef5edde80d05008e5d2bce0aad(
                InstanceHolder042.c6d42727a81d8ac7743b18d76d716f596(),
                new System.ResolveEventHandler(ResolveLoadedAssembly));
            InstanceHolder145.cb0e0a2ef5edde80d05008e5d2bce0aad(
                InstanceHolder042.c6d42727a81d8ac7743b18d76d716f596(),
                new System.ResolveEventHandler(ResolveEmbeddedAssembly));
            System.Reflection.Assembly assembly = InstanceHolder1422.c6d42727a81d8ac7743b18d76d716f596();
            string resourceName = GetResourceName(assembly);
            loadedAssembly = VideoFeed.c6d42727a81d8ac7743b18d76d716f596(
                resourceName);
        }
        public AssemblyResolver()
        {
        }
        /// <summary>
        /// Has no body, but calling it runs the static constructor first if it has not run yet.
        /// That registers the handlers once per application domain.
        /// </summary>
        internal static void Initialize()
        {
        }
        static System.Reflection.Assembly ResolveEmbeddedAssembly(
            object sender,
            System.ResolveEventArgs args)
        {
            System.Reflection.Assembly assembly = InstanceHolder1422.c6d42727a81d8ac7743b18d76d716f596();
            string resourceName = GetResourceName(assembly);
            // Only a request whose value from args matches the derived resource name is served.
            // Any other request gets null, leaving it to other handlers.
            if (InstanceHolder16
                .cb0e0a2ef5edde80d05008e5d2bce0aad(InstanceHolder80
                .cb0e0a2ef5edde80d05008e5d2bce0aad(args), resourceName))
            {
                System.IO.Stream stream = ManifestResourceReader.cb0e0a2ef5edde80d05008e5d2bce0aad(assembly, resourceName);
                // The stream is passed to LicenseCodec with the constant 97, and the bytes it
                // returns become the assembly handed back.
                byte[] payload = LicenseCodec.ReadPayloadSafe(97, stream);
                return SelfHolder128.c6d42727a81d8ac7743b18d76d716f596(payload);
            }
            return null;
        }
        static string GetResourceName(
            System.Reflection.Assembly assembly)
        {
            string name = SelfHolder143.cb0e0a2ef5edde80d05008e5d2bce0aad(assembly);
            // A non-negative result is taken as the comma position, and the name is cut to the
            // part before it. A negative result leaves the name whole.
            int commaIndex = SelfHolder55.cb0e0a2ef5edde80d05008e5d2bce0aad(name, ',');
            if (commaIndex >= 0)
            {
                name = ResetCommand.cb0e0a2ef5edde80d05008e5d2bce0aad(name, 0, commaIndex);
            }
            // The trimmed name goes through one more helper with two '&' characters before it is
            // used as the resource name.
            return InstanceHolder031.c6d42727a81d8ac7743b18d76d716f596(
                name, '&', '&'
                );
        }
        static System.Reflection.Assembly ResolveLoadedAssembly(
            object sender,
            System.ResolveEventArgs args)
        {
            // While loadedAssembly is null, the final return also yields null, so the handler
            // declines.
            if (loadedAssembly != null)
            {
                foreach (string resource in InstanceHolder044.cb0e0a2ef5edde80d05008e5d2bce0aad(
                    loadedAssembly
                    ))
                {
                    // The first resource string that the helper matches against the requested
                    // value makes loadedAssembly the answer. If none match, null is returned.
                    if (InstanceHolder38.c6d42727a81d8ac7743b18d76d716f596(
                        resource,
                        InstanceHolder80
                        .cb0e0a2ef5edde80d05008e5d2bce0aad(args)
                        ))
                    {
                        return loadedAssembly;
                    }
                }
                return null;
            }
            return loadedAssembly;
        }
    }
}
namespace IXLAVO.Integriti.WELLEVIO
{
    public static class SafeFireAndForget
    {
        /// <summary>
        /// Formatting of format and args is deferred to LogFault, so a successful action never pays
        /// for it.
        /// </summary>
        public static void RunWithFaultLogging(
            System.Action action,
            string format,
            params object[] args)
        {
            var context = new FaultLogContext();
            context.Format = format;
            context.Arguments = args;
            // These options exclude success and cancellation, so LogFault can only follow a
            // faulted task. ExecuteSynchronously lets it run on the thread that completes the
            // task.
            TimerBank.cb0e0a2ef5edde80d05008e5d2bce0aad(
                InstanceHolder060.cb0e0a2ef5edde80d05008e5d2bce0aad(
                    AccessWindow.c6d42727a81d8ac7743b18d76d716f596(),
                    action
                    ),
                context.LogFault,
                System.Threading.Tasks.TaskContinuationOptions.NotOnRanToCompletion
                | System.Threading.Tasks.TaskContinuationOptions.NotOnCanceled
                | System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously
                );
        }
        /// <summary>
        /// Each call gets its own instance, so concurrent calls never share format or arguments.
        /// </summary>
        sealed class FaultLogContext
        {
            public string Format;
            public object[] Arguments;
            public FaultLogContext()
            {
            }
            internal void LogFault(
                System.Threading.Tasks.Task task)
            {
                System.AggregateException exception = InstanceHolder014
                    .cb0e0a2ef5edde80d05008e5d2bce0aad(task);
                string message = SelfHolder50.c6d42727a81d8ac7743b18d76d716f596(
                    Format,
                    Arguments
                    );
                // Logged as a warning with the task's exception, StringTable entry 21505 and the
                // formatted message.
                DiagnosticsLog.c6d42727a81d8ac7743b18d76d716f596(
                    IXLAVO.Logging.LogLevel.Warning,
                    exception,
                    StringTable
                    .GetString(21505),
                    message
                    );
            }
        }
    }
}
