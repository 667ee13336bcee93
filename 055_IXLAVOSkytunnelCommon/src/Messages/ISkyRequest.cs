/*
 * Identifies a request by a Guid and ties it, by type, to its response.
 */
using System;


namespace IXLAVO.Skytunnel.Common.Messages
{
    public interface ISkyRequest<T> where T : ISkyResponse
    {
        Guid ID { get; }
    }
}
