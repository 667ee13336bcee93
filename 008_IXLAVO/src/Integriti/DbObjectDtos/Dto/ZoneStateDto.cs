using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
}
