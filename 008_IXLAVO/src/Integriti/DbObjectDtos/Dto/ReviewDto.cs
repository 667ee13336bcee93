using Newtonsoft.Json;
using IXLAVO.Core;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    //EchoCodeAnalysisDisable
    public class ReviewDto : ReviewBaseDto { }
}
