/*
 * Declares the flag switching whether memento values are ignored.
 */
using System.Collections.Generic;

namespace IXLAVO.ORM.Entity.Changes
{
    public partial interface ISurrogateIdentityManager
    {
        bool IgnoreMementoValue { get; set; }
    }
}
