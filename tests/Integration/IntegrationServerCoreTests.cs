using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The integration server's core (030, as 052 starts it): the server plug-ins in Plugins/ beside the
    /// program (a built one and one made here) are loaded through PluginLoader and each is handed a PluginHost.
    /// </summary>
    public class IntegrationServerCoreTests
    {
        const string Plugin = @"
using System; using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface; using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
public class TestPluginHost : IPluginHost { public List<IPluginDescription> GetPluginDescriptors() => new List<IPluginDescription> { new TestPlugin() }; }
public class TestPlugin : ISpecifyTargetProcessorType {
    public Guid PluginId => new Guid(""5d1c8a52-0f0e-4c55-9d4e-2b0f3f1c7a11""); public string PluginName => ""Test"";
    public void Initialize(IHostInterface host) => Console.WriteLine(""Initialized by "" + host.GetType().FullName);
    public void Unload() { } public DeviceType RetrieveNewDeviceType() => default(DeviceType); public Type RetrieveEditorType(DeviceInfo context) => null;
    public string SerializePluginObject(object data) => null; public IDeviceConnection CreateDeviceConnection(DeviceInfo info) => null;
    public Type RetrieveDeviceConnectionType(DeviceInfo info) => null; public ProcessorType GetTargetProcessorType() => ProcessorType.Server;
}";

        const string Host = @"
public static class Program { public static void Main() {
    Singletons.Server.ServerContext = new Singletons.IntegrationServerContext(null, new IXLAVO.Integriti.Integration.Common.PluginManager());
    Singletons.Server.ServerContext.LoadPlugins();
    foreach (var plugin in Singletons.Server.ServerContext.PluginLoader.GetPlugins()) System.Console.WriteLine(""Loaded "" + plugin.PluginName);
} }";

        [Fact]
        public void ServerPluginInThePluginsFolderIsLoadedAndHandedItsPluginHost()
        {
            // PluginLoader takes its folder from the process's main module, which under Mono is the
            // mono binary: a copy of it in a temp folder makes that folder the program's folder.
            var root = Path.Combine(Path.GetTempPath(), "IntegrationServerCoreTests_" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "Plugins"));
            var mono = Path.Combine(root, "mono");
            File.Copy(File.Exists("/usr/bin/mono") ? "/usr/bin/mono" : Process.GetCurrentProcess().MainModule.FileName, mono);
            Process.Start("chmod", "+x \"" + mono + "\"").WaitForExit();
            var outDir = Path.GetFullPath(Path.Combine(SourceDir(), "..", "..", "out"));
            // The QR code credential plug-in (080) asks for no licence while it is initialised, which
            // needs the database this test does not open.
            File.Copy(Path.Combine(outDir, "Plugins", "IXLAVO.Integration.QRCodeCredentialPlugin.dll"), Path.Combine(root, "Plugins", "IXLAVO.Integration.QRCodeCredentialPlugin.dll"));
            Compile(Plugin, Path.Combine(root, "Plugins", "TestServerPlugin.dll"), OutputKind.DynamicallyLinkedLibrary);
            Compile(Host, Path.Combine(root, "Host.exe"), OutputKind.ConsoleApplication);

            var info = new ProcessStartInfo(mono, "\"" + Path.Combine(root, "Host.exe") + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["MONO_PATH"] = Path.GetDirectoryName(new Uri(typeof(PluginHost).Assembly.CodeBase).LocalPath) + Path.PathSeparator + outDir;
            using (var host = Process.Start(info))
            {
                var exited = host.WaitForExit(60000);
                if (!exited) host.Kill();
                Assert.True(exited);
                var output = host.StandardOutput.ReadToEnd();
                Assert.Contains("Initialized by " + typeof(PluginHost).FullName, output);
                Assert.Contains("Loaded QR Code", output);
            }
            Directory.Delete(root, true);
        }

        const string Lister = @"
public static class Program { public static void Main() {
    var all = IXLAVO.Integriti.Integration.Interface.ProcessorType.Server | IXLAVO.Integriti.Integration.Interface.ProcessorType.Viewer;
    foreach (var plugin in IXLAVO.Integriti.Integration.Common.PluginLoader.LoadIntegritiPlugins(all)) System.Console.WriteLine(""From "" + plugin.GetType().Assembly.GetName().Name);
} }";

        [Fact]
        public void EveryBuiltPluginInThePluginsFolderIsFoundByPluginLoader()
        {
            var root = Path.Combine(Path.GetTempPath(), "IntegrationServerCoreTests_" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "Plugins"));
            var outDir = Path.GetFullPath(Path.Combine(SourceDir(), "..", "..", "out"));
            foreach (var file in Directory.GetFiles(Path.Combine(outDir, "Plugins")))
                File.Copy(file, Path.Combine(root, "Plugins", Path.GetFileName(file)));
            var mono = Path.Combine(root, "mono");
            File.Copy(File.Exists("/usr/bin/mono") ? "/usr/bin/mono" : Process.GetCurrentProcess().MainModule.FileName, mono);
            Process.Start("chmod", "+x \"" + mono + "\"").WaitForExit();
            Compile(Lister, Path.Combine(root, "Host.exe"), OutputKind.ConsoleApplication);

            var info = new ProcessStartInfo(mono, "\"" + Path.Combine(root, "Host.exe") + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["MONO_PATH"] = Path.GetDirectoryName(new Uri(typeof(PluginHost).Assembly.CodeBase).LocalPath) + Path.PathSeparator + outDir;
            using (var host = Process.Start(info))
            {
                var output = host.StandardOutput.ReadToEnd();
                Assert.True(host.WaitForExit(60000));
                foreach (var plugin in new[] { "AiphonePlugin", "Axis2NPlugin", "AzureADPlugin", "BASIPPlugin", "CellGuardPlugin", "CommendPlugin",
                    "CyvoLin", "ExacqPlugin", "GuardRfidPlugin", "HanwhaTechwinPlugin", "IrVideoCCTVPlugin", "IxdalinPlugin", "JacquesPlugin",
                    "KeyWatcherPlugin", "QRCodeCredentialPlugin", "SinePlugin", "TrakaPlugin" })
                    Assert.Contains("From IXLAVO.Integration." + plugin + "\n", output);
            }
            Directory.Delete(root, true);
        }

        private static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string path = null)
        {
            return Path.GetDirectoryName(path);
        }

        private static void Compile(string source, string path, OutputKind kind)
        {
            var references = new[] { typeof(object), typeof(Uri), typeof(Enumerable), typeof(IPluginHost), typeof(PluginManager), typeof(PluginHost) }
                .Select(t => MetadataReference.CreateFromFile(t.Assembly.Location));
            var result = CSharpCompilation.Create(Path.GetFileNameWithoutExtension(path), new[] { CSharpSyntaxTree.ParseText(source) }, references, new CSharpCompilationOptions(kind)).Emit(path);
            Assert.True(result.Success, string.Join("\n", result.Diagnostics));
        }
    }
}
