/*
 * Declares an empty class with only a no-op constructor, hidden and marked obsolete.
 */
using System;
using System.ComponentModel;

namespace Annotations
{

  [EditorBrowsable(EditorBrowsableState.Never)]
  [Obsolete("DO NOT USE", true)]
  public class Placeholder
  {

    public Placeholder()
    {
    } // Placeholder

  } // Placeholder

} // Annotations
