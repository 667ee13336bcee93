/*
 * Holds a primary URI (the object itself) plus a second URI exposed as Fallback.
 */
using System;
using System.Net.Http;

namespace Singletons
{
    public class UriWithFallback : Uri
    {
        public Uri Fallback;

        public UriWithFallback(string uriCutOffPart1, string uriCutOffPart2) : base(uriCutOffPart1)
        {
            // Both strings must be absolute URIs, otherwise the Uri constructors throw.
            Fallback = new Uri(uriCutOffPart2);
        }
    }
}
