/*
 * Per-visit state keyed by Guid, with a map that starts empty.
 */
using System;
using IXLAVO.Integration.Util;

namespace SinePlugin
{
  public class SineStateData
  {
    public SineStateData()
    {
      SineVisitMap = new XmlDictionary<Guid, SineVisit>();
    }
    
    public XmlDictionary<Guid, SineVisit> SineVisitMap { get; set; }
  }
}
