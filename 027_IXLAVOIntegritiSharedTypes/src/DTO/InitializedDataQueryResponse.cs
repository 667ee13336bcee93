/*
 * First reply of a data query: a refresh id, the total row count and an untyped first chunk of
 * rows.
 */
using System.Collections;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class InitializedDataQueryResponse
    {
        public int refreshId { get; set; }
        public int totalCount { get; set; }
        public IList fristChunk { get; set; }
    }
}
