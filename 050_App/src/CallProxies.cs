using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace App
{
    // Call proxies of this assembly: each hides one call, written from its callers.

    // EmbeddedAssemblyResolver
    internal static class SingletonHolder1362 { internal static AppDomain Invoke() => AppDomain.CurrentDomain; }
    internal static class SingletonHolder0272 { internal static void Call(AppDomain domain, ResolveEventHandler handler) => domain.ResourceResolve += handler; }
    internal static class SingletonHolder100 { internal static void Call(AppDomain domain, ResolveEventHandler handler) => domain.AssemblyResolve += handler; }
    internal static class SingletonHolderA01 { internal static Assembly Invoke() => typeof(EmbeddedAssemblyResolver).Assembly; }
    internal static class SingletonHolder0303 { internal static Assembly Invoke(string name) => Assembly.Load(name); }
    internal static class SingletonHolder105 { internal static string Call(ResolveEventArgs args) => args.Name; }
    internal static class SingletonHolder0733 { internal static bool Call(string a, string b) => a == b; }
    internal static class SlotHolder50 { internal static bool Invoke(string a, string b) => a == b; }
    internal static class SingletonHolder0852 { internal static Stream Call(Assembly assembly, string name) => assembly.GetManifestResourceStream(name); }
    internal static class SingletonHolder144 { internal static Assembly Invoke(byte[] data) => Assembly.Load(data); }
    internal static class SingletonHolder030 { internal static string[] Call(Assembly assembly) => assembly.GetManifestResourceNames(); }
    internal static class SingletonHolder1422 { internal static string Call(Assembly assembly) => assembly.FullName; }
    internal static class SingletonHolder1092 { internal static int Call(string s, char c) => s.IndexOf(c); }
    internal static class SingletonHolder0163 { internal static string Call(string s, int start, int length) => s.Substring(start, length); }
    internal static class SingletonHolderA02 { internal static string Invoke(object a, object b, object c) => string.Concat(a, b, c); }

    // CodeDescription
    internal static class SingletonHolder120 { internal static void Invoke(CodeDescription item, string value) => item.Number = value; }
    internal static class SlotHolder15 { internal static void Invoke(CodeDescription item, string value) => item.Description = value; }

    // PacketRecord (the ten field setters follow the parse order; the callers do not pin which
    // property each one sets)
    internal static class SingletonHolder004 { internal static string[] Call(string s, char[] separators) => s.Split(separators); }
    internal static class SingletonHolder093 { internal static string Call(string s) => s.Trim(); }
    internal static class SingletonHolder125 { internal static string Invoke(string a, string b, string c) => string.Concat(a, b, c); }
    internal static class SingletonHolderA03 { internal static DateTime Invoke(string s) => DateTime.Parse(s); }
    internal static class SlotHolder22 { internal static void Invoke(PacketRecord r, DateTime v) => r.Time = v; }
    internal static class SlotHolder07 { internal static DateTime Invoke(PacketRecord r) => r.Time; }
    internal static class SingletonHolder0693 { internal static bool Invoke(DateTime a, DateTime b) => a > b; }
    internal static class SingletonHolder119 { internal static string Call(string s, string oldValue, string newValue) => s.Replace(oldValue, newValue); }
    internal static class SingletonHolder1172 { internal static void Invoke(PacketRecord r, string v) => r.PacketType = v; }
    internal static class SingletonHolder0913 { internal static void Invoke(PacketRecord r, string v) => r.EncryptionType = v; }
    internal static class SingletonHolderA04 { internal static void Invoke(PacketRecord r, string v) => r.Path = v; }
    internal static class SingletonHolder143 { internal static void Invoke(PacketRecord r, string v) => r.Address = v; }
    internal static class SingletonHolder0402 { internal static void Invoke(PacketRecord r, int v) => r.Nonce = v; }
    internal static class SingletonHolder0343 { internal static void Invoke(PacketRecord r, string v) => r.RXSeq = v; }
    internal static class SingletonHolder0912 { internal static void Invoke(PacketRecord r, int v) => r.Size = v; }
    internal static class SingletonHolder1332 { internal static void Invoke(PacketRecord r, int v) => r.SubPacketCount = v; }
    internal static class SingletonHolder012 { internal static void Invoke(PacketRecord r, int v) => r.WELLEVIOVersion = v; }
    internal static class SingletonHolder0823 { internal static void Invoke(PacketRecord r, string v) => r.TXSeq = v; }
    internal static class SingletonHolderA05 { internal static DateTimeOffset Get() => DateTimeOffset.Now; }
    internal static class SingletonHolder0452 { internal static DateTime Invoke(ref DateTimeOffset v) => v.DateTime; }
    internal static class SingletonHolder1283 { internal static bool Invoke(string s, ref int v) => int.TryParse(s, out v); }

    // MainForm
    internal static class SingletonHolder003 { internal static void Invoke() => Application.DoEvents(); }
    internal static class SlotHolder26 { internal static DialogResult Invoke(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons); }
    internal static class SingletonHolder0842 { internal static string Invoke(string a, string b) => string.Concat(a, b); }
    internal static class SingletonHolder0903 { internal static string Call(Control c) => c.Text; }
    internal static class SlotHolder18 { internal static string[] Invoke(string path, string pattern) => Directory.GetFiles(path, pattern); }
    internal static class SingletonHolder0352 { internal static void Invoke(string path) => File.Delete(path); }
    internal static class SingletonHolder0542 { internal static void Invoke(object o, ref bool taken) => Monitor.Enter(o, ref taken); }
    internal static class SingletonHolder0712 { internal static void Invoke(object o) => Monitor.Exit(o); }
    internal static class TextConverter { internal static string Invoke(string s) => string.Copy(s); }
    internal static class SingletonHolder134 { internal static int Call(GridView view, int rowHandle) => view.GetDataSourceRowIndex(rowHandle); }
    internal static class SingletonHolder0773 { internal static int Invoke(int a, int b) => Math.Min(a, b); }
    internal static class SingletonHolder0663 { internal static int Invoke(int a, int b) => Math.Max(a, b); }
    internal static class SingletonHolder0983 { internal static TimeSpan Invoke(DateTime a, DateTime b) => a - b; }
    internal static class SingletonHolder0783 { internal static double Invoke(ref TimeSpan t) => t.TotalHours; }
    internal static class SingletonHolder0522 { internal static int Invoke(ref TimeSpan t) => t.Minutes; }
    internal static class SingletonHolder0872 { internal static int Invoke(ref TimeSpan t) => t.Seconds; }
    internal static class SingletonHolder1002 { internal static int Invoke(ref TimeSpan t) => t.Milliseconds; }
    internal static class SlotHolder47 { internal static int Call(GridView view) => view.GetFocusedDataSourceRowIndex(); }
    internal static class SingletonHolder007 { internal static List<string> Invoke() => new List<string>(); }
    internal static class SingletonHolder1363 { internal static Regex Invoke(string pattern, RegexOptions options) => new Regex(pattern, options); }
    internal static class SlotHolder09 { internal static MatchCollection Call(Regex regex, string input) => regex.Matches(input); }
    internal static class SingletonHolder043 { internal static Group Call(GroupCollection groups, int index) => groups[index]; }
    internal static class SingletonHolder0282 { internal static string Call(Group group) => group.Value; }
    internal static class SingletonHolder1433 { internal static string Call(string s, char[] chars) => s.Trim(chars); }
    internal static class StringLength { internal static int Call(string s) => s.Length; }
    internal static class SingletonHolder038 { internal static List<Button> Invoke() => new List<Button>(); }
    internal static class SlotHolder03 { internal static void Call(List<Button> list, Button button) => list.Add(button); }
    internal static class SingletonHolder1352 { internal static int Call(List<string> list) => list.Count; }
    internal static class SingletonHolder124 { internal static void Call(Button button, bool value) => button.Enabled = value; }
    internal static class SingletonHolder0873 { internal static Keys Invoke() => Control.ModifierKeys; }
    internal static class SingletonHolder0123 { internal static int Call(string s, string value, int start, StringComparison comparison) => s.IndexOf(value, start, comparison); }
    internal static class SingletonHolder1313 { internal static void Call(GridView view) => view.ClearSelection(); }
    internal static class SingletonHolder035 { internal static void Call(GridView view, int rowHandle) => view.FocusedRowHandle = rowHandle; }
    internal static class SingletonHolder0802 { internal static void Call(GridView view, int rowHandle) => view.SelectRow(rowHandle); }
}
namespace App
{
    internal static class HighlightRunner { internal static void Call(DevExpress.XtraRichEdit.Services.ISyntaxHighlightService service) => service.ForceExecute(); }
}
