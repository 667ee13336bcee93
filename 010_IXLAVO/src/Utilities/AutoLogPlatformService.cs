/*
 * Picks an IFileFilter by operating system. On Windows, RegistryLogFilter reads two
 * semicolon-separated name lists from the local machine registry and checks names against them. On
 * other systems a trace message is written and NullLogFilter returns false for every query.
 */
namespace Utilities
{
  using System;
  using System.Collections.Generic;
  using System.Runtime.InteropServices;

  public static class LogFilterFactory
  {
    public static IFileFilter Create()
    {
      IFileFilter service;

      if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
      {
        service = new RegistryLogFilter();
      }
      else
      {
        System.Diagnostics.Trace.WriteLine("AutoLog 平台 [" + RuntimeInformation.OSDescription + "] 目前不支持获取日志强制开关");
        service = new NullLogFilter();
      }

      return service;
    }
  }

  internal sealed class NullLogFilter : IFileFilter
  {
    public bool IsMatch(string name)
    {
      return false;
    }
    public bool IsExcluded(string name)
    {
      return false;
    }
    public void Reset()
    {
    }
  }

  internal class RegistryLogFilter : IFileFilter
  {
    private const string Registry_Path = @"Software\Example Vendor\Integriti\Log";

    public RegistryLogFilter()
    {
      Reset();
    }

    public void Reset()
    {
      // Each value is read through RegistryHelper2 with "" passed as the default. The read is
      // repeated whenever Reset is called, so callers can pick up edited values.
      var keyDbg = (string)RegistryHelper2.GetOrSetValue(Microsoft.Win32.Registry.LocalMachine, Registry_Path, @"Debug", "");
      var keyDetail = (string)RegistryHelper2.GetOrSetValue(Microsoft.Win32.Registry.LocalMachine, Registry_Path, @"Detail", "");

      // Empty entries are dropped, so "a;;b;" gives {a, b}; lookups use the default exact,
      // case-sensitive string comparison.
      m_hsetEnableDbg = new HashSet<string>(keyDbg.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
      m_hsetMergeSay = new HashSet<string>(keyDetail.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
    }

    public bool IsMatch(string name)
    {
      // Checks the name against the list from the Debug value.
      return m_hsetEnableDbg.Contains(name);
    }

    public bool IsExcluded(string name)
    {
      // Checks the name against the list from the Detail value.
      return m_hsetMergeSay.Contains(name);
    }

    /// <summary>
    /// Both sets start empty and are replaced by the Reset call in the constructor.
    /// </summary>
    private HashSet<string> m_hsetEnableDbg = new HashSet<string>();
    private HashSet<string> m_hsetMergeSay = new HashSet<string>();

  }
}
