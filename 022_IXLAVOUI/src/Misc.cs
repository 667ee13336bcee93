/*
 * Colour and WinForms helpers. A static constructor builds a table from ARGB values to known
 * colour names. ColourNameFromInt looks a value up in that table and falls back to
 * ColorCodeFromInt's hex-style name when it is not there. The two remaining methods check a
 * control's on-screen state through Win32 and through its designer sites.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IXLAVO.Util;

#nullable disable
#nullable disable
namespace IXLAVO.UI
{
  public static class Misc
  {
    /// <summary>
    /// A lookup rather than a dictionary, because several known colours share one ARGB value.
    /// System colours are resolved with the system settings in effect when the type is first
    /// initialised.
    /// </summary>
    private static ILookup<int, string> knownColorNames;

    /// <summary>
    /// The field order matches the Win32 RECT layout of four ints, and the sequential layout keeps
    /// that order for marshalling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NativeRect
    {
      public int Left;
      public int Top;
      public int Right;
      public int Bottom;

      public int Width
      {
        get
        {
          return this.Right - this.Left;
        }
      }

      public int Height
      {
        get
        {
          return this.Bottom - this.Top;
        }
      }
    }

    [DllImport("user32.dll")]
    internal static extern bool GetUpdateRect(
      IntPtr hWnd,
      ref Misc.NativeRect rect,
      bool erase);

    static Misc()
    {
      Color[] array = ((IEnumerable<KnownColor>) Enum.GetValues(typeof (KnownColor))).Cast<KnownColor>().Select<KnownColor, Color>(new Func<KnownColor, Color>(Color.FromKnownColor)).ToArray<Color>();
      Misc.knownColorNames = ((IEnumerable<Color>) array).ToLookup<Color, int, string>(color => color.ToArgb(), color => color.Name);
    }

    public static string ColourNameFromInt(int colourInt)
    {
      try
      {
        // When several known colours share the value, the name of the first one in KnownColor
        // enumeration order is returned.
        return Misc.knownColorNames.Contains(colourInt) ? Misc.knownColorNames[colourInt].FirstOrDefault<string>() : Misc.ColorCodeFromInt(colourInt);
      }
      catch (Exception ex)
      {
        return TS.Translate("common.unknown");
      }
    }

    public static string ColorCodeFromInt(int color)
    {
      try
      {
        // The int is split into alpha, red, green and blue bytes, highest byte first. Name on such
        // an unnamed colour gives its ARGB digits in hex, so 0x80102030 gives "80102030".
        Color color1 = Color.FromArgb((int) (byte) (color >> 24 & (int) byte.MaxValue), (int) (byte) (color >> 16 & (int) byte.MaxValue), (int) (byte) (color >> 8 & (int) byte.MaxValue), (int) (byte) (color & (int) byte.MaxValue));
        return color1.Name;
      }
      catch (Exception ex)
      {
        return TS.Translate("common.unknown");
      }
    }

    public static bool IsControlVisibleToUser(Control control)
    {
      // Invalidate marks the control for repaint so that GetUpdateRect has an update region to
      // report. The call returns whether that region is non-empty and writes its bounds over rect,
      // replacing the values set here.
      control.Invalidate();
      Rectangle bounds = control.Bounds;
      Misc.NativeRect rect;
      rect.Left = bounds.Left;
      rect.Right = bounds.Right;
      rect.Top = bounds.Top;
      rect.Bottom = bounds.Bottom;
      return Misc.GetUpdateRect(control.Handle, ref rect, false);
    }

    public static bool ThoroughIsDesignTime(Control control)
    {
      // Site.DesignMode alone misses controls that have no site of their own, so the license usage
      // mode and every ancestor's site are also checked. The first match returns true.
      if (control.Site != null && control.Site.DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime)
        return true;
      for (Control parent = control.Parent; parent != null; parent = parent.Parent)
      {
        if (parent.Site != null && parent.Site.DesignMode)
          return true;
      }
      return false;
    }
  }
}
