/*
 * Returns an import's outcome as a list of exceptions raised and a list of typed identifiers for
 * the entries.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes
{
    public class ImportOperationSummary
    {
        public List<Exception> Exceptions { get; set; }
        public List<TypedIdentifier> Entries{ get; set; }
    }
}
