/*
 * Resolves a bitmap resource named by a member lambda into a small and large icon pair, fetching
 * the other size by swapping the 16x16 or 32x32 suffix and reusing the found image when that
 * partner is absent.
 */
using System;
using System.Drawing;
using System.Linq.Expressions;
using IXLAVO.Util;

namespace App.Schematics
{
  public class ResourceIconSet : IIconSet
  {
    public ResourceIconSet(Expression<Func<Bitmap>> resource)
    {
      // Only the member name is read, so the lambda must be a bare property access; the delegate
      // is never run.
      string name = (resource.Body as MemberExpression).Member.Name;
      if (name.EndsWith("16x16"))
      {
        Small = (Bitmap)ImageResources.ResourceManager.GetObject(name);
        var large = ImageResources.ResourceManager.GetObject(name.Replace("16x16", "32x32")) as Bitmap;
        Large = large ?? Small;
        return;
      }
      if (name.EndsWith("32x32"))
      {
        Large = (Bitmap)ImageResources.ResourceManager.GetObject(name);
        var small = ImageResources.ResourceManager.GetObject(name.Replace("32x32", "16x16")) as Bitmap;
        Small = small ?? Large;
        return;
      }
      Large = Small = (Bitmap)ImageResources.ResourceManager.GetObject(name);
    }

    public Bitmap Large { get; set; }

    public Bitmap Small { get; set; }
  }
}
