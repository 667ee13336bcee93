using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator
{
    /// <summary>
    /// A base page object to contain all page related content objects
    /// </summary>
    public abstract class PageContent : Content, ITitle, IPageLink
    {
        /// <summary>
        /// If set to true the nave would be expanded in the output content.
        /// </summary>
        public bool ExpandNavigation = false;

        /// <summary>
        /// Leaves Title, SubTitle and the link fields null; derived pages such as MethodPageContent
        /// set them afterwards.
        /// </summary>
        public PageContent() { }

        public PageContent(string title, string subTitle)
        {
            // Goes through SetTitle so that a page built with a title fills Title and SubTitle the
            // same way as a later call.
            this.SetTitle(title, subTitle);
        }

        #region interface ITitle
        /// <summary>
        /// Main title of the page
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Sub title or summary of the page
        /// </summary>
        public string SubTitle { get; set; }

        /// <summary>
        /// Sets the title data for the page
        /// </summary>
        /// <param name="title">Main title of the page</param>
        /// <param name="subTitle">Sub title or summary of the page</param>
        public void SetTitle(string title, string subTitle)
        {
            // Both values are stored as given, with null or empty allowed; nothing here checks
            // them.
            this.Title = title;
            this.SubTitle = subTitle;
        }
        #endregion

        #region interface IPageLink
        /// <summary>
        /// Sets the link to this page, usually for displaying in the navigation
        /// </summary>
        public string LinkTo { get; set; }

        /// <summary>
        /// The text to display in the navigation as link to this page
        /// </summary>
        public string LinkText { get; set; }

        /// <summary>
        /// Sets the link to this page, usually for displaying in the navigation
        /// </summary>
        /// <param name="linkTo">The endpoint to the page this content is associated with</param>
        /// <param name="linkText">The text to display in the navigation as link to this page</param>
        public void SetPageLink(string linkTo, string linkText)
        {
            // The link is stored as given, with no check that it is unique among pages, so two
            // pages can share a link target.
            this.LinkTo = linkTo;
            this.LinkText = linkText;
        }
        #endregion

    }
}
