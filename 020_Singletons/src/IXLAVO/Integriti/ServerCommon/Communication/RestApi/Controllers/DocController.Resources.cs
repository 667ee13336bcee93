/*
 * Builds documentation responses for a REST API. One action describes a single type as HTML
 * fragments in a SinglePageContent, and the other assembles an index of help-link pages. Both
 * serialize their result to indented JSON with the HypermediaJsonSerializationHelper converter and
 * return it through BuildStatusResponse and ResponseMessage.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using Newtonsoft.Json;
using System.Net.Http;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    public partial class DocController : EntityController
    {
        public async Task<IHttpActionResult> SendResourcelistRequest(string typeName)
        {
            var content = new SinglePageContent("", "");
            Type resType = null;
            // A name found as a key in m_validTypes marks the type as a base type straight away.
            // Other names fall back to a scan of the loaded assemblies.
            bool isBaseType = m_validTypes.TryGetValue(typeName, out resType);
            if (!isBaseType)
            {
                // The scan matches on the simple Name only, ignoring the namespace, so when
                // several assemblies define the same name, the first one in enumeration order
                // wins.
                resType = (from e_assembly in AppDomain.CurrentDomain.GetAssemblies() from e_type in e_assembly.GetTypes() where e_type.Name == typeName select e_type).FirstOrDefault();
            }

            var jssettings = new JsonSerializerSettings();
            jssettings.Converters.Add(new HypermediaJsonSerializationHelper());
            jssettings.Formatting = Formatting.Indented;

            var sb = new StringBuilder();
            if (resType == null)
            {
                //If its not a known type
                sb.AppendFormat("This is not a known type, cant provide more info for type={0}", System.Net.WebUtility.HtmlEncode(typeName ?? ""));
                // The unknown-type page echoes the requested name HTML-encoded, with null shown as
                // empty, and returns without further lookups.
                content.AddContent(new HtmlContent() {Content = sb.ToString()});
                return ResponseMessage(BuildStatusResponse(JsonConvert.SerializeObject(content, jssettings)));
            }
            else
            {
                Type baseType = null;
                // A resolved type with no base type, such as an interface, skips this lookup.
                if (resType.BaseType != null && m_validTypes.TryGetValue(resType.BaseType.Name, out baseType))
                {
                    // A type found by the assembly scan is still treated as a base type when the
                    // m_validTypes entry keyed by its base class's name is the type itself.
                    if (baseType == resType)
                    {
                        //Its a base type
                        isBaseType = true;
                    }
                }

                sb.AppendFormat("typeName = {0}<br />", ControllerIdAllocator.GetEntityDisplayName(resType, false));
                sb.AppendFormat("BaseType = {0}<br />", resType.BaseType == null ? null : resType.BaseType.FindGenericName(false));

                //Add in a datatable type
                sb.AppendFormat("SplittableType = {0}<br />", MakeHelpLink(FindDataTableType(resType), null, false));

                // This header fragment is added before any branch below returns, so every known
                // type gets the name, base type and splittable-type lines.
                content.AddContent(new HtmlContent() {Content = sb.ToString()});

                // Types from the assembly that holds User get the base-type documentation
                // appended. Processing then continues, so the checks below still apply.
                if (resType.Assembly.FullName == typeof(User).Assembly.FullName)
                {
                    this.GetDocPageForBaseType(content, resType);
                }

                // Types from the assembly that holds GrantAccessActionOptions end here with
                // resource-list docs and a null model type, whether or not they are base types.
                if (resType.Assembly.FullName == typeof(GrantAccessActionOptions).Assembly.FullName)
                {
                    this.GetDocPageForResourceList(content, resType, null);
                    var tstString = JsonConvert.SerializeObject(content, jssettings);
                    var tstRequest = this.BuildStatusResponse(tstString);
                    return this.ResponseMessage(tstRequest);
                }
                // A type that is not a base type returns with only the header and any base-type
                // page added above.
                if (!isBaseType)
                {
                    var str = JsonConvert.SerializeObject(content, jssettings);
                    var tmpRequest = this.BuildStatusResponse(str);
                    return this.ResponseMessage(tmpRequest);
                }

                var modelType = FindModelType(resType);
                // A fresh builder keeps the header from being added twice. When no model type is
                // found, an empty fragment is still added.
                sb = new StringBuilder();
                if (modelType != null)
                {
                    sb.AppendFormat("{0}<br />", MakeHelpLink(modelType, null, false));
                }
                content.AddContent(new HtmlContent() { Content = sb.ToString() });
                this.GetDocPageForResourceList(content, resType, modelType);
                var resRequest = this.BuildStatusResponse(JsonConvert.SerializeObject(content, jssettings));
                return this.ResponseMessage(resRequest);
            }
        }

        /// <summary>
        /// Provide the documentation index with the help links for each topic.
        /// </summary>
        /// <returns></returns>
        public async Task<IHttpActionResult> Get()
        {
            var jssettings = new JsonSerializerSettings();
            jssettings.Converters.Add(new HypermediaJsonSerializationHelper());
            jssettings.Formatting = Formatting.Indented;

            //Build a document for this
            var doc = new ApiContent();
            // Operator is filled only when a principal is attached to the request.
            if (User != null)
            {
                doc.Operator = User.Identity.Name;
            }

            // Pages appear in the serialized index in the order they are added here.
            doc.Pages.Add(GetModelHelpLinks());
            doc.Pages.Add(GetResourceListHelpLinks());
            doc.Pages.Add(GetDataTableHelpLinks());
            doc.Pages.Add(GetObjectAttributeHelpLinks());
            doc.Pages.Add(GetAssociationHelpLinks());
            doc.Pages.Add(GetNotificationHelpLinks());
            doc.Pages.Add(GetIdentityHelpLinks());
            doc.Pages.Add(GetLinkValueHelpLinks());
            doc.Pages.Add(GetLinkListHelpLinks());

            //Grab the ModelLinks
            doc.ModelLinks = m_modelTypeHelpLinks.Values.ToList();
            // ToList captures the current help-link values at the moment the index is built. Their
            // order follows the dictionary's enumeration order.
            doc.DBLinks = m_dbTypeHelpLinks.Values.ToList();

            //Populate out doc
            var json = JsonConvert.SerializeObject(doc, jssettings);

            var resRequest = this.BuildStatusResponse(json);

            return this.ResponseMessage(resRequest);
        }
    }
}
