/*
 * Adds to the partial interface a method taking a list of surrogate identities.
 */
using System.Collections.Generic;

using IXLAVO.Util;

namespace IXLAVO.ORM.Entity.Changes
{
    public partial interface ISurrogateIdentityManager
    {
        void FixupSurrogateIdentities( List<SurrogateIdentity> identityMap );
    }
}
