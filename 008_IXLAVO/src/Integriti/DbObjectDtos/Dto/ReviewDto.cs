using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    //EchoCodeAnalysisDisable
    public class ReviewDto : ReviewBaseDto { }
}
