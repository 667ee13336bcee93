namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator
{
    /// <summary>Title of a doc content object (TitleContent, PageContent).</summary>
    public interface ITitle
    {
        string Title { get; set; }
        string SubTitle { get; set; }
        void SetTitle(string title, string subTitle);
    }

    /// <summary>Navigation link of a doc page (PageContent).</summary>
    public interface IPageLink
    {
        string LinkTo { get; set; }
        string LinkText { get; set; }
        void SetPageLink(string linkTo, string linkText);
    }
}
