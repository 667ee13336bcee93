/*
 * Response messages carry a Guid ID, and requests name their response type.
 */
using System;


namespace IXLAVO.Skytunnel.Common.Messages
{
    public interface ISkyResponse
    {
        Guid ID { get; }
    }
}
