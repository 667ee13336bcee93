/*
 * Adds GetDomain and GetLogin extension methods on IIdentity that forward to
 * IdentityExtensionMethods, and any call to them fails compilation because they are obsolete with
 * the error flag.
 */
using System;
using System.ComponentModel;
using System.Security.Principal;

using IXLAVO.Util;

namespace Annotations
{
  [Obsolete("DO NOT USE", true)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static class IdentityExtensions
  {
    public static string GetDomain(this IIdentity identity)
    {
      return IdentityExtensionMethods.GetDomain(identity);
    }

    public static string GetLogin(this IIdentity identity)
    {
      return IdentityExtensionMethods.GetLogin(identity);
    }
  }
}
