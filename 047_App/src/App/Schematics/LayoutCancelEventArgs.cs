/*
 * Cancelable event data carrying a source and a destination index, both read-only after
 * construction; a handler can set the inherited Cancel flag to veto.
 */
using System.ComponentModel;

namespace App.Schematics
{
  public class LayoutCancelEventArgs : CancelEventArgs
  {
    private int fromIndex;
    private int toIndex;

    public LayoutCancelEventArgs(int fromIndex, int toIndex)
    {
      this.fromIndex = fromIndex;
      this.toIndex = toIndex;
    }

    public int FromIndex
    {
      get
      {
        return this.fromIndex;
      }
    }

    public int ToIndex
    {
      get
      {
        return this.toIndex;
      }
    }
  }
}
