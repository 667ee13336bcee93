/*
 * One entry of an update plan: an action string plus a file's name, existence, size, version and
 * hash.
 */
using System;

namespace IXLAVO.AutoUpdate
{
  public class UpdateStep
  {
    public UpdateStep(String action)
    {
      Action = action;
      Exists = true;
    }

    public String Action { get; set; }

    public bool Exists { get; set; }

    public String FileName { get; set; }

    public int Size { get; set; }

    public String Version { get; set; }

    public String SHA1Hash { get; set; }
  }

}
