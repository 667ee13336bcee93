/*
 * Maps a timestamp to a colour on a hue scale, by how far it lies from a hottest time compared
 * with the span between that hottest time and a coldest time. The constructor stores both bounds.
 * When the hottest time is null, the current UTC time is used in its place, so both distances are
 * measured again on every call. GetHeatmapColorForTime gets the span and the distance from the two
 * private helpers and interpolates a hue from them.
 */
using System;
using System.Drawing;
using IXLAVO.Util;

#nullable disable
#nullable disable
namespace IXLAVO.UI
{
  public class HeatmapHelper
  {
    private DateTime? _hottestTime;
    private DateTime _coldestTime;

    public HeatmapHelper(DateTime? hottestTime, DateTime coldestTime)
    {
      this._hottestTime = hottestTime;
      this._coldestTime = coldestTime;
    }

    public Color GetHeatmapColorForTime(DateTime time, bool isSelected)
    {
      // Selected times get alpha 100 instead of 255. The final colour keeps this value because it
      // copies the alpha of the first colour.
      int alphaValue = isSelected ? 100 : (int) byte.MaxValue;
      // The factor 255/255 is 1, so all three colours share saturation 0.99 and brightness of
      // about 0.8235, and differ only in hue: 0, 120 and 240.
      Color colorFromAhsb1 = IXLAVO.Util.Misc.ColorFromAhsb(alphaValue, 0.0f, 0.99f, (float) byte.MaxValue / (float) byte.MaxValue * 0.823529434f);
      Color colorFromAhsb2 = IXLAVO.Util.Misc.ColorFromAhsb(alphaValue, 120f, 0.99f, (float) byte.MaxValue / (float) byte.MaxValue * 0.823529434f);
      Color colorFromAhsb3 = IXLAVO.Util.Misc.ColorFromAhsb(alphaValue, 240f, 0.99f, (float) byte.MaxValue / (float) byte.MaxValue * 0.823529434f);
      TimeSpan timeSpan1 = this.GetTotalSpan();
      TimeSpan timeSpan2 = this.GetDistanceFromHottest(time);
      // A time farther from the hottest point than the whole span is clamped to the hue-240
      // colour.
      if (timeSpan2 > timeSpan1)
        return colorFromAhsb3;
      float num1 = (float) timeSpan2.TotalSeconds / (float) timeSpan1.TotalSeconds;
      float h = colorFromAhsb1.GetHue();
      float hue = colorFromAhsb3.GetHue();
      float num2 = 0.25f;
      // The first quarter of the range is stretched over the leg from the first to the second hue,
      // and the rest over the leg from the second to the third, so hue changes faster near the
      // hottest time. For example, 0.5 becomes (0.5 - 0.25) / 0.75 = 0.333, giving 120 + 120 *
      // 0.333 = 160.
      if ((double) num1 <= (double) num2)
      {
        num1 *= 1f / num2;
        hue = colorFromAhsb2.GetHue();
      }
      else
      {
        num1 = (num1 - num2) / (1f - num2);
        h = colorFromAhsb2.GetHue();
      }
      // Linear interpolation from h toward hue, written so that it works whichever of the two is
      // larger.
      float num3 = (double) h < (double) hue ? h + (hue - h) * num1 : hue - (h - hue) * num1;
      int a = (int) colorFromAhsb1.A;
      double num4 = (double) num3;
      double saturation = (double) colorFromAhsb1.GetSaturation();
      double brightness = (double) colorFromAhsb1.GetBrightness();
      return IXLAVO.Util.Misc.ColorFromAhsb(a, (float) num4, (float) saturation, (float) brightness);
    }

    private TimeSpan GetDistanceFromHottest(DateTime time)
    {
      // An absolute difference, so it does not matter whether the time falls before or after the
      // reference.
      return this._hottestTime.HasValue ? (this._hottestTime.Value > time ? this._hottestTime.Value - time : time - this._hottestTime.Value) : (DateTime.UtcNow > time ? DateTime.UtcNow - time : time - DateTime.UtcNow);
    }

    private TimeSpan GetTotalSpan()
    {
      // Also an absolute difference, so the coldest time may lie on either side of the hottest.
      return this._hottestTime.HasValue ? (this._hottestTime.Value > this._coldestTime ? this._hottestTime.Value - this._coldestTime : this._coldestTime - this._hottestTime.Value) : (DateTime.UtcNow > this._coldestTime ? DateTime.UtcNow - this._coldestTime : this._coldestTime - DateTime.UtcNow);
    }
  }
}
