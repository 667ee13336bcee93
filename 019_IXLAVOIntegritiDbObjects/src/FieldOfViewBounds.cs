/*
 * Holds a position (X, Y, Z), a Vec2D bounds list and a PtzId string as plain settable values to
 * meet ILocationProvider and ILocationBoundsProvider.
 */
using IXLAVO.Integriti.DbObjects.Schematics;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
  public class FieldOfViewBounds : ILocationProvider, ILocationBoundsProvider
  {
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

    public List<Vec2D> Bounds
    {
      get; set;
    }

    public string PtzId
    {
      get;set;
    }

  }
}
