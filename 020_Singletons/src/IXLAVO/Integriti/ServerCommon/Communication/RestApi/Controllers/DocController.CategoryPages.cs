/*
 * Builds one documentation page per REST API category, each from a controller type and an optional
 * license category. Every builder creates a MultiPageContent with a title and description, then
 * attaches a "Base URI" SinglePageContent holding the endpoint root and introductory text.
 * GenerateMethodsContent turns the controller into a list of method entries,
 * GenerateMethodSummaryContent adds a linked summary for each entry to the Base URI section, and
 * the same entries are then appended to the page. Category-gated pages also add a license-feature
 * sentence and a permissions section before the summaries.
 */
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using Singletons;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Http;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    public partial class DocController : EntityController
    {

        /// <summary>
        /// The authentication page has no license-feature or permission section, and it gathers its
        /// methods with ApiCategory.None.
        /// </summary>
        private PageContent GenerateAuthenticationContent()
        {
            MultiPageContent content = new MultiPageContent();
            content.AddContentToPage("Authentication", "Login and maintain an authenticated session.");
            SinglePageContent contentBaseURI = new SinglePageContent("Base URI", "");
            contentBaseURI.AddContentToPage("", "https://your_server/V1.0/Authentication/");
            content.AddContentToContent(contentBaseURI);

            StringBuilder sb = new StringBuilder();
            _ = sb.Append("This API is required for authorization to utilize Integriti System through its REST ");
            _ = sb.Append("interface API.  Users must log in and maintain an authenticated session.");
            contentBaseURI.AddContentToPage(new TextContent(sb.ToString()));

            // The same list feeds two steps: first the linked summaries on the Base URI section,
            // then the full entries on the page. Each summary's link is built from the entry's
            // LinkTo value.
            List<MethodContent> method = GenerateMethodsContent(typeof(AuthenticationController), ApiCategories.ApiCategory.None);
            // Uses content.PageStringReference, the reference of the page the full entries are
            // added to, as the link prefix for each summary.
            GenerateMethodSummaryContent(contentBaseURI, method, content.PageStringReference);
            content.AddContentToPage(method);
            return content;
        }
        /// <summary>
        /// Unlike the other builders, this page combines the methods of two controllers,
        /// ApiInfoController and ApiVersionController, on one page.
        /// </summary>
        private PageContent GenerateSystemInfoContent()
        {
            MultiPageContent content = new MultiPageContent();
            content.AddContentToPage("System Information", "Retrieve system information that is specific to the Integriti Server being accessed.");
            SinglePageContent contentBaseURI = new SinglePageContent("Base URI", "");
            contentBaseURI.AddContentToPage("", "https://your_server/V1.0/SystemInfo/");
            content.AddContentToContent(contentBaseURI);

            StringBuilder sb = new StringBuilder();
            _ = sb.Append("This API provides all the source information with respect to the Integriti Installation,");
            _ = sb.Append("interface API.  Users must log in and maintain an authenticated session.");
            contentBaseURI.AddContentToPage(new TextContent(sb.ToString()));

            List<MethodContent> method = GenerateMethodsContent(typeof(ApiInfoController), ApiCategories.ApiCategory.None);
            GenerateMethodSummaryContent(contentBaseURI, method, content.PageStringReference);
            content.AddContentToPage(method);
            // The variable is reused for the second controller. Its summaries are added to the
            // Base URI section after those of ApiInfoController, and its entries follow the first
            // set on the page, so the two listings keep the same order.
            method = GenerateMethodsContent(typeof(ApiVersionController), ApiCategories.ApiCategory.None);
            GenerateMethodSummaryContent(contentBaseURI, method, content.PageStringReference);
            content.AddContentToPage(method);

            return content;
        }
        /// <summary>
        /// Builds the sentence from the enum member's name through ToString. For example,
        /// ApiCategory.ReviewIO yields "... The 'ReviewIO' Feature is required ...". If a value has
        /// no named member, ToString gives its number instead.
        /// </summary>
        private string GetRequiredFeatureTypeDescription(ApiCategories.ApiCategory apiCategory)
        {
            return "This Operation Requires a feature in the license file.  The "
                + "'" + apiCategory.ToString() + "'" + " Feature is required excessing this API.";
        }
        /// <summary>
        /// Sets the pattern shared by the category-gated pages. The feature sentence, the
        /// permissions section and the session note are added to the Base URI section before the
        /// method summaries, so they appear above the summary list. The same category value is
        /// passed to the feature text, the permissions and the method lookup.
        /// </summary>
        private PageContent GenerateUserManagementContent()
        {
            MultiPageContent content = new MultiPageContent();
            content.AddContentToPage("User Management", "Create, Update and Delete Integriti operators");
            SinglePageContent contentBaseURI = new SinglePageContent("Base URI", "");
            contentBaseURI.AddContentToPage("", "https://your_server/V1.0/UserManagement/");
            content.AddContentToContent(contentBaseURI);

            contentBaseURI.AddContentToPage(new TextContent(GetRequiredFeatureTypeDescription(ApiCategories.ApiCategory.UserManagement)));
            GenerateRequiredPermissionsContent(contentBaseURI, ApiCategories.ApiCategory.UserManagement);
            contentBaseURI.AddContentToPage(new TextContent("interface API.  Users must log in and maintain an authenticated session."));

            List<MethodContent> method = GenerateMethodsContent(typeof(UserManagementController), ApiCategories.ApiCategory.UserManagement);
            GenerateMethodSummaryContent(contentBaseURI, method, content.PageStringReference);
            content.AddContentToPage(method);
            return content;
        }
        /// <summary>
        /// Same layout as the user management page, using the ReviewIO category and
        /// ReviewIOController.
        /// </summary>
        private PageContent GenerateReviewIOContent()
        {
            MultiPageContent content = new MultiPageContent();
            content.AddContentToPage("Review I/O", "Retrieve Hardware I/O interface points and statuses.");
            SinglePageContent contentBaseURI = new SinglePageContent("Base URI", "");
            contentBaseURI.AddContentToPage("", "https://your_server/V1.0/ReviewIO/");
            content.AddContentToContent(contentBaseURI);

            contentBaseURI.AddContentToPage(new TextContent(GetRequiredFeatureTypeDescription(ApiCategories.ApiCategory.ReviewIO)));
            GenerateRequiredPermissionsContent(contentBaseURI, ApiCategories.ApiCategory.ReviewIO);
            contentBaseURI.AddContentToPage(new TextContent("interface API.  Users must log in and maintain an authenticated session."));

            List<MethodContent> method = GenerateMethodsContent(typeof(ReviewIOController), ApiCategories.ApiCategory.ReviewIO);
            GenerateMethodSummaryContent(contentBaseURI, method, content.PageStringReference);
            content.AddContentToPage(method);
            return content;
        }
        /// <summary>
        /// Same layout, using the VirtualCardBadge category and VirtualCardBadgeController.
        /// </summary>
        private PageContent GenerateVirutalCardBadgeContent()
        {
            MultiPageContent content = new MultiPageContent();
            content.AddContentToPage("Virtual Card Badge", "Create, Update and Delete Integriti Virtual Card Badges.");
            SinglePageContent contentBaseURI = new SinglePageContent("Base URI", "");
            contentBaseURI.AddContentToPage("", "https://your_server/V1.0/VirtualCardBadge/");
            content.AddContentToContent(contentBaseURI);

            contentBaseURI.AddContentToPage(new TextContent(GetRequiredFeatureTypeDescription(ApiCategories.ApiCategory.VirtualCardBadge)));
            GenerateRequiredPermissionsContent(contentBaseURI, ApiCategories.ApiCategory.VirtualCardBadge);
            contentBaseURI.AddContentToPage(new TextContent("interface API.  Users must log in and maintain an authenticated session."));

            List<MethodContent> method = GenerateMethodsContent(typeof(VirtualCardBadgeController), ApiCategories.ApiCategory.VirtualCardBadge);
            GenerateMethodSummaryContent(contentBaseURI, method, content.PageStringReference);
            content.AddContentToPage(method);
            return content;
        }
        /// <summary>
        /// The page title and URI use "BasicStatusAndControl", which matches the enum member passed
        /// to all three category-dependent calls.
        /// </summary>
        private PageContent GenerateStatusAndControlContent()
        {
            MultiPageContent content = new MultiPageContent();
            content.AddContentToPage("Basic Status And Control", "Retrieve and action basic status and control of integriti system elements.");
            SinglePageContent contentBaseURI = new SinglePageContent("Base URI", "");
            contentBaseURI.AddContentToPage("", "https://your_server/V1.0/BasicStatusAndControl/");
            content.AddContentToContent(contentBaseURI);

            contentBaseURI.AddContentToPage(new TextContent(GetRequiredFeatureTypeDescription(ApiCategories.ApiCategory.BasicStatusAndControl)));
            GenerateRequiredPermissionsContent(contentBaseURI, ApiCategories.ApiCategory.BasicStatusAndControl);
            contentBaseURI.AddContentToPage(new TextContent("interface API.  Users must log in and maintain an authenticated session."));

            List<MethodContent> method = GenerateMethodsContent(typeof(BasicStatusAndControlController), ApiCategories.ApiCategory.BasicStatusAndControl);
            GenerateMethodSummaryContent(contentBaseURI, method, content.PageStringReference);
            content.AddContentToPage(method);
            return content;
        }
        /// <summary>
        /// The URI path segment is "Alert", but the category is ApiCategory.Alerts. The feature
        /// sentence therefore names 'Alerts'.
        /// </summary>
        private PageContent GenerateAlertManagementContent()
        {
            MultiPageContent content = new MultiPageContent();
            content.AddContentToPage("Alert", "Alerting functionality, Integriti's alert system is used for notification of when particular events occur.");
            SinglePageContent contentBaseURI = new SinglePageContent("Base URI", "");
            contentBaseURI.AddContentToPage("", "https://your_server/V1.0/Alert/");
            content.AddContentToContent(contentBaseURI);

            contentBaseURI.AddContentToPage(new TextContent(GetRequiredFeatureTypeDescription(ApiCategories.ApiCategory.Alerts)));
            GenerateRequiredPermissionsContent(contentBaseURI, ApiCategories.ApiCategory.Alerts);
            contentBaseURI.AddContentToPage(new TextContent("interface API.  Users must log in and maintain an authenticated session."));

            List<MethodContent> method = GenerateMethodsContent(typeof(AlertController), ApiCategories.ApiCategory.Alerts);
            GenerateMethodSummaryContent(contentBaseURI, method, content.PageStringReference);
            content.AddContentToPage(method);
            return content;
        }
        /// <summary>
        /// Appends one MethodSummaryContent per method entry to the given section, in list order.
        /// An empty list adds nothing.
        /// </summary>
        private void GenerateMethodSummaryContent(SinglePageContent page, List<MethodContent> methodContents, string linkToParent)
        {
            foreach (MethodContent item in methodContents)
            {
                MethodSummaryContent methodSummaryContent = new MethodSummaryContent(item);
                // The link joins the parent page reference and the entry's anchor with "#". For
                // example, a parent "alertpage" and LinkTo "getalerts" give "alertpage#getalerts".
                methodSummaryContent.LinkToMethod = string.Format("{0}{1}{2}", linkToParent, "#", item.LinkTo);
                page.AddContentToPage(methodSummaryContent);
            }
        }
        /// <summary>
        /// NonAction keeps ASP.NET Web API from treating this method as an HTTP endpoint of the
        /// controller. The method only forwards its two arguments unchanged to MethodsContent and
        /// returns that result.
        /// </summary>
        [System.Web.Http.NonAction]
        private List<MethodContent> GenerateMethodsContent(Type type, ApiCategories.ApiCategory apiCatagory)
        {
            return MethodsContent(type, apiCatagory);
        }

    }
}
