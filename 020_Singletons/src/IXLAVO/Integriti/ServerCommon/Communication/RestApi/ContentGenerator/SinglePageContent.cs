using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator
{
    /// <summary>
    /// An object to represent the content of a page
    /// </summary>
    public class SinglePageContent : PageContent, IPageLink
    {
        public List<Content> Contents;

        // Names of the page script's functions run before and after the page's content is loaded.
        public string BeforeAjaxContentLoadMethod { get; set; }
        public string AfterAjaxContentLoadMethod { get; set; }

        /// <summary>
        /// Contents is created here, so AddContent can append without a null check on the list
        /// itself.
        /// </summary>
        public SinglePageContent(string title, string subTitle) : base(title, subTitle)
        {
            this.Contents = new List<Content>();
        }

        public override string Type { get { return "Page"; } }

        public void AddContent(Content content)
        {
            // Null items are skipped so renderers iterating Contents never meet a null entry.
            if (content == null) return;
            this.Contents.Add(content);
        }

        public void AddContents(List<Content> contents)
        {
            // Unlike AddContent, this copies null items inside the list as they are; only a null
            // list is ignored.
            if (this.Contents == null || contents == null) return;
            foreach (Content content in contents)
            {
                this.Contents.Add(content);
            }
        }
    }

    /// <summary>
    /// An object to represent a api method onto a page.
    /// </summary>
    public class MethodPageContent : PageContent
    {
        public MethodPageContent(MethodContent methodContent)
        {
            // The navigation text falls back to the route when the method has no name, so the link
            // text is never left empty just because Name is.
            this.SetPageLink(methodContent.LinkTo, String.IsNullOrEmpty(methodContent.Name) ? methodContent.Route : methodContent.Name);
            // Title can still be null or empty here, since the name is used as given and the
            // fallback applies only to the link text.
            this.SetTitle(methodContent.Name, methodContent.Route);
            this.MethodContent = methodContent;
        }

        public override string Type { get { return "MethodPage"; } }

        public MethodContent MethodContent { get; }
    }
}
