/*
 * Builds three parts of the REST API documentation for DocController: an updates section with one
 * page per API version, an interactive login example page, and a license status table.
 * GenerateUpdatesContent walks GetApiVersions, looks each version up in ApiToDocumentList and
 * fills a page with welcome HTML, class documentation from GenerateApiClassesContent, and a fixed
 * series of controller sections. GenerateExampleContent pairs a jQuery script with a form whose
 * element ids the script reads. GenerateAvailableLicenseContent turns ServiceSettings flags into a
 * status string for each API category.
 */
using Singletons;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using System.Text;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    public partial class DocController : EntityController
    {
        /// <summary>
        /// Returns a MultiPageContent holding one SinglePageContent per API version that has an
        /// ApiToDocumentList entry; with no matching versions the result holds only the background
        /// image.
        /// </summary>
        private PageContent GenerateUpdatesContent()
        {
            MultiPageContent pages = new MultiPageContent();

            pages.BackgroundImage(CoreFolders.GetFilePath(CoreFilename.WebInterface_background_photo), strings._Background_Image);

            foreach (var apiId in GetApiVersions())
            {
                // Versions with no entry in ApiToDocumentList get no page at all.
                if (!ApiToDocumentList.TryGetValue(apiId, out var apiDetails))
                    continue;

                // Item1 of the tuple serves as the page title prefix and background label, Item2
                // as the heading, and Item3 as the list of documentation details.
                var apiVersionPage = new SinglePageContent(apiDetails.Item1 + strings._Api, "");

                // The version page's background call gets the formatted version text and the Item1
                // name, whereas the outer pages get the background photo file path.
                apiVersionPage.BackgroundImage(strings._API_Version_Doc_Page_Text.csFormat(apiId), apiDetails.Item1);

                var htmlBuilder = new StringBuilder();
                htmlBuilder.AppendLine(strings._Welcome_To_);
                htmlBuilder.AppendLine("<h5>" + apiDetails.Item2 + "</h5>");
                htmlBuilder.AppendLine(strings._For_detailed_documentation_on_the_integriti_api_please_visit);

                // The list is emitted only when Item3 has entries, so an empty <ul> never appears;
                // each entry is inserted into the HTML as is.
                if (apiDetails.Item3.Length > 0)
                {
                    htmlBuilder.Append("<ul>");

                    foreach (var docDetail in apiDetails.Item3)
                    {
                        htmlBuilder.AppendLine("   <li>" + docDetail + "</li>");
                    }
                    htmlBuilder.Append("</ul>");
                }

                htmlBuilder.AppendLine(strings._If_you_have_any_questions_please_contact_your_api_representative_on);
                htmlBuilder.AppendLine("<br>");

                apiVersionPage.GetContent().Add(new HtmlContent{Content = htmlBuilder.ToString()});

                // The builder is reused for the next block, so clearing it keeps the welcome text
                // from being repeated in the explanation block.
                htmlBuilder.Clear();

                // Content is appended in order, so the class documentation sits between the
                // welcome block and the explanation block.
                GenerateApiClassesContent(apiVersionPage, apiId);

                htmlBuilder.AppendLine(strings._An_explanation_for_APIs_version_);
                htmlBuilder.AppendLine("<br>");

                apiVersionPage.GetContent().Add(new HtmlContent{Content = htmlBuilder.ToString()});

                // Each of the six controller sections is added only when its controller yields
                // documentation strings for BaseParticipant at this version, so a version lacking
                // a controller simply omits its heading and links.
                var controllerDocString = GenerateControllerDocumentationStrings(typeof(AuthenticationController), ApiCategories.ApiCategory.BaseParticipant, apiId);
                if (controllerDocString.Count != 0)
                {
                    apiVersionPage.GetContent().Add(H4(strings._The_most_useful_API_you_should_look_at_is_in_the_link_named_ + "Authentication" + strings._This_API_is_used_for_logging_in_and_out_of_Integriti));
                    GenerateControllerHtmlContent(apiVersionPage, controllerDocString, "Authentication");
                }

                controllerDocString = GenerateControllerDocumentationStrings(typeof(UserManagementController), ApiCategories.ApiCategory.BaseParticipant, apiId);
                if (controllerDocString.Count != 0)
                {
                    apiVersionPage.GetContent().Add(H4(strings._The_most_useful_API_you_should_look_at_is_in_the_link_named_ + "User Management" + strings._This_API_allows_you_to_manipulate_users_within_Integriti_to_add_revoke_or_remove_access));
                    GenerateControllerHtmlContent(apiVersionPage, controllerDocString, "User Management");
                }

                controllerDocString = GenerateControllerDocumentationStrings(typeof(ReviewIOController), ApiCategories.ApiCategory.BaseParticipant, apiId);
                if (controllerDocString.Count != 0)
                {
                    apiVersionPage.GetContent().Add(H4(strings._The_most_useful_API_you_should_look_at_is_in_the_link_named_ + "Review I/O" + strings._This_API_allows_you_to_manipulate_your_controllers_inputs_and_outputs_with_Integriti));
                    GenerateControllerHtmlContent(apiVersionPage, controllerDocString, "Review I/O");
                }

                controllerDocString = GenerateControllerDocumentationStrings(typeof(VirtualCardBadgeController), ApiCategories.ApiCategory.BaseParticipant, apiId);
                if (controllerDocString.Count != 0)
                {
                    apiVersionPage.GetContent().Add(H4(strings._The_most_useful_API_you_should_look_at_is_in_the_link_named_ + "Virtual Card/Badge" + strings._This_API_allows_you_to_manipulate_the_user_card_badges_virtually_on_the_users_mobile_device));
                    GenerateControllerHtmlContent(apiVersionPage, controllerDocString, "Virtual Card/Badge");
                }

                controllerDocString = GenerateControllerDocumentationStrings(typeof(BasicStatusAndControlController), ApiCategories.ApiCategory.BaseParticipant, apiId);
                if (controllerDocString.Count != 0)
                {
                    apiVersionPage.GetContent().Add(H4(strings._The_most_useful_API_you_should_look_at_is_in_the_link_named_ + "Basic Status and Control" + strings._This_API_allows_you_to_perform_basic_status_control_checks_like_opening_doors_and_checking_sensors));
                    GenerateControllerHtmlContent(apiVersionPage, controllerDocString, "Basic Status and Control");
                }

                controllerDocString = GenerateControllerDocumentationStrings(typeof(ApiInfoController), ApiCategories.ApiCategory.BaseParticipant, apiId);
                if (controllerDocString.Count != 0)
                {
                    apiVersionPage.GetContent().Add(H4(strings._The_most_useful_API_you_should_look_at_is_in_the_link_named_ + "API Info" + strings._This_API_allows_you_to_check_your_API_is_compatible_for_example));
                    GenerateControllerHtmlContent(apiVersionPage, controllerDocString, "API Info");
                }

                // The finished page is attached only after all its sections are added.
                pages.SubPages.Add(apiVersionPage);
            }

            return pages;
        }

        /// <summary>
        /// Returns a single page whose first block is the login script and whose second is the form
        /// the script reads from.
        /// </summary>
        private PageContent GenerateExampleContent()
        {
            var pages = new SinglePageContent(strings._Example_Authentication + strings._Api, "");

            pages.BackgroundImage(CoreFolders.GetFilePath(CoreFilename.WebInterface_background_photo), strings._Background_Image);

            var htmlBuilder = new StringBuilder();

            // On a click of the login button the script sends a GET request to a fixed local auth
            // endpoint, passing username, password, guid and code as request headers, and writes
            // the response into the output paragraph; these ids must match the form below.
            htmlBuilder.AppendLine(@"<script>
$(document).ready(function()
{
    $('#login').click(function()
    {
        $.ajax({
            url: ""http://localhost:9280/v2/auth"",
            type: ""get"",
            headers:{
                ""username"": $('#username').val(),
                ""password"": $('#password').val(),
                ""guid"": $('#guid').val(),
                ""code"": $('#twofactor').val()
            },
            processdata: false,
            success: function(result, status, xhr) {
                $('#output').html(result);
            }
        });
    });
});
</script>");

            // The script is its own block ahead of the form; $(document).ready defers the click
            // binding until the form elements exist.
            pages.GetContent().Add(new HtmlContent
            {
                Content = htmlBuilder.ToString()
            });

            #region Form
            // A new builder starts the form block, so the script text is not included a second
            // time.
            htmlBuilder = new StringBuilder();

            htmlBuilder.AppendLine("<div class=\"card\">");
            htmlBuilder.AppendLine("<div class=\"card-body\">");
            htmlBuilder.AppendLine("<form>");
            htmlBuilder.AppendLine("<div class=\"form-group\">");
            htmlBuilder.AppendLine(InputGroup("username", "Username"));
            htmlBuilder.AppendLine(InputGroup("password", "Password", "password"));
            htmlBuilder.AppendLine(InputGroup("guid", "GUID (hex)", "text", "new", "text", false));
            htmlBuilder.AppendLine(InputGroup("twofactor", "2FA (optional)"));
            htmlBuilder.AppendLine("</div>");

            // A type="button" button does not submit the form, so the page does not reload and the
            // click handler alone sends the request.
            htmlBuilder.AppendLine("<button type=\"button\" href=\"#\" class=\"btn btn-success\" id=\"login\">Submit</button>");

            htmlBuilder.AppendLine("</form>");

            // The paragraph with id output receives the login response; min-height keeps it
            // visible while empty and word-wrap breaks long response strings.
            htmlBuilder.AppendLine("<p style='word-wrap:break-word;max-width: 50vw;min-height:20px;' id=\"output\"></p>");

            htmlBuilder.AppendLine("</div> </div>");

            pages.GetContent().Add(new HtmlContent
            {
                Content = htmlBuilder.ToString()
            });
            #endregion

            return pages;
        }

        /// <summary>
        /// Builds a two-column table with one row per API category (Standard, Database,
        /// Integration, ActiveControl) and its license status text.
        /// </summary>
        private TableContent GenerateAvailableLicenseContent()
        {
            var tableContent = new TableContent("Licenses", "License");

            // Create Table content here
            tableContent.SortBy = "License";

            tableContent.ColDefinitions.Add(new TableHeaderContent("License", "License"));
            tableContent.ColDefinitions.Add(new TableHeaderContent("Status", "Status"));
            var status = "License is not in use";
            var licenseInUseStatus = "License is in use";
            string initialValue;
            // For the Standard row a false iLicenseApiExampleEnabled gives "License is in use"; a
            // true flag gives "License is not in use" followed by a suffix.
            if (!ServiceSettings.iLicenseApiExampleEnabled)
            {
                initialValue = licenseInUseStatus;
            }
            else
            {
                initialValue = status;
            }

            var statusValue = initialValue;

            // Example: with both iLicenseApiExampleEnabled and iConcurrentLicenseExample true the
            // text becomes "License is not in use :concurrent"; with the second flag false a
            // single trailing space is added instead.
            if (ServiceSettings.iLicenseApiExampleEnabled)
            {
                statusValue += ServiceSettings.iConcurrentLicenseExample ? " :concurrent" : " ";
            }

            tableContent.Rows.Add(new LicenseRecord<string, string>(ApiCategories.ApiCategory.Standard.ToString(), statusValue));
            // The remaining rows follow one rule: a true flag shows "License is not in use" and a
            // false flag shows "License is in use".
            tableContent.Rows.Add(new LicenseRecord<string, string>(ApiCategories.ApiCategory.Database.ToString(), ServiceSettings.iLicensedApiEnabled ? status : licenseInUseStatus));
            tableContent.Rows.Add(new LicenseRecord<string, string>(ApiCategories.ApiCategory.Integration.ToString(), ServiceSettings.iLicensedIntegrationEnabled ? status : licenseInUseStatus));
            tableContent.Rows.Add(new LicenseRecord<string, string>(ApiCategories.ApiCategory.ActiveControl.ToString(), ServiceSettings.iLicensedActiveControlEnabled ? status : licenseInUseStatus));

            return tableContent;
        }
    }
}
