/*
 * Declares a disposable contract for binding typed identifiers and reporting whether binding has
 * happened.
 */
using System;
using System.Collections.Generic;

using IXLAVO.ORM;

namespace Singletons
{
    public interface IIdentifierBinder : IDisposable
    {
        bool IsBound { get; }

        void BindIdentifiers(IEnumerable<TypedIdentifier> identifiers);
    }
}
