using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using IXLAVO.Integriti.Integration.Common.ViewerIPC;
using IXLAVO.ORM;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    public class PluginLoaderTests
    {
        [Fact]
        public void RootCopiesOfServerPluginFilesAreRemovedButConfigFilesStay()
        {
            var root = Path.Combine(Path.GetTempPath(), "PluginLoaderTests_" + Path.GetRandomFileName());
            var serverPlugins = Path.Combine(root, "Plugins", "ServerPlugins");
            Directory.CreateDirectory(serverPlugins);
            foreach (var name in new[] { "Camera.dll", "Camera.dll.config" })
            {
                File.WriteAllText(Path.Combine(serverPlugins, name), "plugin");
                File.WriteAllText(Path.Combine(root, name), "root");
            }
            File.WriteAllText(Path.Combine(root, "Other.dll"), "root");

            PluginLoader.RemovePluginAssembliesFromRootDirectory(root, ProcessorType.Server);

            Assert.False(File.Exists(Path.Combine(root, "Camera.dll")));
            Assert.True(File.Exists(Path.Combine(root, "Camera.dll.config")));
            Assert.True(File.Exists(Path.Combine(root, "Other.dll")));
            Assert.True(File.Exists(Path.Combine(serverPlugins, "Camera.dll")));
            Directory.Delete(root, true);
        }

        [Fact]
        public void CleanupMasksMatchWholeNamesOnly()
        {
            Assert.True(PluginLoader.FitsMask("Camera.DLL.config", "*.config"));
            Assert.False(PluginLoader.FitsMask("Camera.configX", "*.config"));
            Assert.True(PluginLoader.FitsMask("latest1.ini", "latest?.ini"));
            Assert.False(PluginLoader.FitsMask("latestXini", "latest.ini"));
        }

        [Fact]
        public void ScanOutputsDefaultToOutputActiveAndUnlistedTypesToTheIntegrationEvent()
        {
            Assert.Equal(Transitions.OutputActive, TransitionHelpers.GetDefaultTransitionForDeviceType(DeviceType.ScanDualDigitalOutput));
            Assert.Equal(Transitions.HeartbeatV2, TransitionHelpers.GetDefaultTransitionForDeviceType(DeviceType.ScanKeylocker));
            Assert.Equal(Transitions.IntegrationEvent, TransitionHelpers.GetDefaultTransitionForDeviceType(DeviceType.Camera));
        }

        [Fact]
        public void ViewerLoadsThePluginBesideItsProgramAndSkipsTheOldCopy()
        {
            // PluginLoader takes its folder from the process's main module, which under Mono is the
            // mono binary: a copy of it in a temp folder makes that folder the program's folder.
            var root = Path.Combine(Path.GetTempPath(), "PluginLoaderTests_" + Path.GetRandomFileName());
            var plugins = Path.Combine(root, "Plugins");
            Directory.CreateDirectory(plugins);
            var outDir = Path.GetFullPath(Path.Combine(SourceDir(), "..", "..", "out"));
            var pluginDll = Path.Combine(outDir, "Plugins", "IXLAVO.Integration.CellGuardPlugin.dll");
            File.Copy(pluginDll, Path.Combine(plugins, "IXLAVO.Integration.CellGuardPlugin.dll"));
            File.Copy(pluginDll, Path.Combine(plugins, "IXLAVO.Integration.CellGuardPlugin_old.dll"));
            var mono = Path.Combine(root, "mono");
            File.Copy(File.Exists("/usr/bin/mono") ? "/usr/bin/mono" : Process.GetCurrentProcess().MainModule.FileName, mono);
            Process.Start("chmod", "+x \"" + mono + "\"").WaitForExit();

            var pipe = Guid.NewGuid().ToString();
            var client = new ViewerIPCServices(pipe, true);
            var sync = new SynchronousRequestManager(client);
            client.Initialize();
            client.Start();

            // Mono's assembly log names every file the viewer loads.
            var info = new ProcessStartInfo(mono, "\"" + Path.Combine(outDir, "IXLAVO.Integriti.Integration.Viewer32.exe") + "\" " + Process.GetCurrentProcess().Id + " \"" + pipe + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            info.EnvironmentVariables["MONO_LOG_LEVEL"] = "info";
            info.EnvironmentVariables["MONO_LOG_MASK"] = "asm";
            var log = new StringBuilder();
            var viewer = new Process { StartInfo = info };
            viewer.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            viewer.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            viewer.Start();
            viewer.BeginOutputReadLine();
            viewer.BeginErrorReadLine();
            var loaded = "loaded assembly from location: '" + Path.Combine(plugins, "IXLAVO.Integration.CellGuardPlugin.dll") + "'";
            try
            {
                Assert.NotNull(sync.Transact<DestroyViewerIPCMessageReply>(
                    new DestroyViewerIPCMessage(ProcessorType.x86 | ProcessorType.x64) { ViewerId = 42 }, 30000));
                for (var i = 0; i < 300 && !Text(log).Contains(loaded); i++) Thread.Sleep(100);

                client.BroadcastMessage(new ExitIPCMessage { TargetProcessorType = ProcessorType.x86 | ProcessorType.x64 });
                Assert.True(viewer.WaitForExit(20000));
            }
            finally
            {
                if (!viewer.HasExited) viewer.Kill();
                client.Stop();
            }
            viewer.WaitForExit();
            Assert.Contains(loaded, Text(log));
            Assert.DoesNotContain("CellGuardPlugin_old.dll", Text(log));
            Directory.Delete(root, true);
        }

        private static string Text(StringBuilder log)
        {
            lock (log) return log.ToString();
        }

        private static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string path = null)
        {
            return Path.GetDirectoryName(path);
        }
    }
}
