using System;
using System.Collections.ObjectModel;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils
{
    /// <summary>
    /// Extension methods to map between underlying CK DB Objects enums and WebApi enums 
    /// </summary>
    public static partial class DtoEnumExtensions
    {
        /// <summary>
        /// One converter per source enum type, boxed as object so a single read-only map holds them
        /// all.
        /// </summary>
        private static readonly ReadOnlyDictionary<Type, Func<object, object>> converterByType;
    }
}
