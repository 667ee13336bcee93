/*
 * GET endpoint that returns product details: the translated name, the application version, the
 * server address and the product type. It also returns a logo path chosen from the server's
 * product type. It carries only the logging filter, so no session or authentication check is
 * applied.
 */
using ActionCommands;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace IXLAVO.Integriti.WebInterface.Controllers
{
    [RoutePrefix("api/ProductInfo")]
    [ActionCommands.ActionLoggingFilter]
    public class WIProductInfoController : WebInterfaceControllerBase
    {
        private const string m_integritiLogoPath = "integriti";
        private const string m_infitityLogoPath = "infiniti";

        [Route("")]
        [HttpGet]
        public IHttpActionResult ProductInfo()
        {
            ProductInfoResult productInfo = new ProductInfoResult();

            productInfo.Name = IXLAVO.Util.TS.TranslateFS(EmbeddedStrings.ReadInternedString(3573));
            productInfo.Version = IXLAVO.Util.Misc.GetApplicationVersionString();
            // Reads the local address on which the OWIN request arrived, not the client's address.
            productInfo.HostIpAddress = Request.GetOwinContext().Request.LocalIpAddress;
            ProductType systemType = WebEnvironment.GetServerStatus();
            // The enum's description text is sent rather than its member name.
            productInfo.Type = IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(systemType);
            // The default logo is used unless the product type appears in the Infiniti list.
            productInfo.LogoPath = m_integritiLogoPath;
            if (ProductTypeLists.InfinitiProductTypes.Contains(systemType)) //Any Infiniti edition
            {
                productInfo.LogoPath = m_infitityLogoPath;
            }

            return Ok(productInfo);
        }

        public class ProductInfoResult
        {
            public string Name { get; set; }
            public string Type { get; set; }
            public string Version { get; set; }
            public string LogoPath { get; set; }
            public string HostIpAddress { get; set; }

        }

    }
}
