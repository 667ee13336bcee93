/*
 * Holds the mapper's warning and error session and the static table of enum maps, keyed by type.
 */
using System;
using System.Collections.Generic;

namespace Holders
{
    public sealed partial class EnumMapper
    {
        #region Private Members

        private EntityWriteSession errorReporter;
        private static System.Collections.Generic.Dictionary<System.Type, EnumMapper.Binding> bindings;

        #endregion
    }
}
