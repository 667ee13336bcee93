using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator
{
    /// <summary>
    /// A class to contain multiple sub pages
    /// </summary>
    public class MultiPageContent : PageContent
    {
        /// <summary>
        /// List of sub pages for this page content, in order of addition
        /// </summary>
        public List<PageContent> SubPages;

        public MultiPageContent()
        {
            // Created before any title is set, so the parameterless constructor still yields a
            // page that AddSubPage can append to.
            this.SubPages = new List<PageContent>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first so SubPages exists before the title is
        /// applied.
        /// </summary>
        public MultiPageContent(string title, string subTitle) : this()
        {
            this.SetTitle(title, subTitle);
        }

        public override string Type { get { return "MultiPage"; } }

        #region Adding Contents to Subpages
        /// <summary>
        /// Adds a page object to this page object
        /// </summary>
        /// <param name="page">The page to add to these subpages</param>
        public void AddSubPage(PageContent page)
        {
            // Null pages and duplicates are accepted as they are and keep their order of addition.
            this.SubPages.Add(page);
        }

        /// <summary>
        /// Adds api method contents to this page as method pages
        /// </summary>
        /// <param name="methodContents">The api method contents to add as subpages</param>
        public void AddSubPages(List<MethodContent> methodContents)
        {
            // A null list throws here; each method becomes one MethodPageContent, keeping the
            // input order.
            foreach (var methodContent in methodContents)
            {
                this.SubPages.Add(new MethodPageContent(methodContent));
            }
        }
        #endregion
    }
}
