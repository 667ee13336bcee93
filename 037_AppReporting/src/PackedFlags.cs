/*
 * Holds one public byte of flags followed by four read-only spare bytes.
 */
namespace App.Reporting
{
    using System;

    public struct PackedFlags
    {
        public byte Flags;
        /// <summary>
        /// Nothing here assigns the spare bytes, so they keep their default zero.
        /// </summary>
        [IXLAVO.Integriti.Attributes.SpareBit]
        readonly byte spare1;
        [IXLAVO.Integriti.Attributes.SpareBit]
        readonly byte spare2;
        [IXLAVO.Integriti.Attributes.SpareBit]
        readonly byte spare3;
        [IXLAVO.Integriti.Attributes.SpareBit]
        readonly byte spare4;
    }
}
