using System;

namespace IXLAVO.Integriti.ServerCommon
{
    /// <summary>
    /// What a permission chain's groups hold (ConditionStatementChain.ChainEntities): First once a
    /// permission group starts the chain, Second when a list entity follows.
    /// </summary>
    [Flags]
    public enum Options
    {
        None = 0,
        First = 1,
        Second = 2
    }
}
