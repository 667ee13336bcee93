/*
 * Carries an X, Y, Z position as plain properties, built empty or copied from any other
 * ILocationProvider.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
  public class GeoLocation : ILocationProvider
  {
    public GeoLocation() : base() { }
    public GeoLocation(ILocationProvider i) 
    { 
      this.UpdateFrom(i);
    }

    /// <summary>
    /// Copies the three doubles rather than keeping the source, so later changes to the source are
    /// not seen here.
    /// </summary>
    public void UpdateFrom(ILocationProvider i)
    {
      this.XPosition = i.XPosition;
      this.YPosition = i.YPosition;
      this.ZPosition = i.ZPosition;
    }

    public double XPosition
    {
      get;set;
    }

    public double YPosition
    {
      get;set;
    }

    public double ZPosition
    {
      get;set;
    }
  }
}
