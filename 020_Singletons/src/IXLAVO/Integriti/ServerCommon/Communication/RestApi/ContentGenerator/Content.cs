using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator
{
    /// <summary>
    /// A container for the document generation content
    /// </summary>
    public class DocContent : Content
    {
        public List<Content> Contents;

        public DocContent()
        {
            this.Contents = new List<Content>();
        }

        public override string Type { get { return "Document"; } }

        /// <summary>
        /// Adds a content object to this page
        /// </summary>
        /// <param name="content">Content to add to this page</param>
        public void AddContent(Content content)
        {
            // Null items are dropped so the document never holds a null entry.
            if (content == null) return;
            this.Contents.Add(content);
        }

        /// <summary>
        /// Adds multiple content objects to this page
        /// </summary>
        /// <param name="contents">Contents to add to this page</param>
        public void AddContents(List<Content> contents)
        {
            if (this.Contents == null || contents == null) return;
            // AddRange keeps any null items inside the given list, unlike AddContent.
            this.Contents.AddRange(contents);
        }
    }

    /// <summary>
    /// A simple title content object
    /// </summary>
    public class TitleContent : Content, ITitle
    {
        public TitleContent(string title, string subTitle)
        {
            this.SetTitle(title, subTitle);
        }

        public override string Type { get { return "Title"; } }

        #region interface ITitle

        /// <summary>
        /// Main title of the content container
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Sub title or summary of the content container.
        /// </summary>
        public string SubTitle { get; set; }

        /// <summary>
        /// Sets the title data for the page
        /// </summary>
        /// <param name="title">Main title of the page</param>
        /// <param name="subTitle">Sub title or summary of the page</param>
        public void SetTitle(string title, string subTitle)
        {
            this.Title = title;
            this.SubTitle = subTitle;
        }
        #endregion
    }

    /// <summary>
    /// A container for raw html to output on doc pages.
    /// </summary>
    public class HtmlContent : Content
    {
        public string Content;
        public HtmlContent() { }

        public HtmlContent(string content)
        {
            this.Content = content;
        }

        public override string Type { get { return "Html"; } }

    }

    /// <summary>
    /// Options for a table row.
    /// </summary>
    public class TableRowOptions
    {
        /// <summary>
        /// Allows Creating or Deleting
        /// </summary>
        public bool IsReadOnly;

        public TableRowOptions() { }
    }

    /// <summary>
    /// Describes one table column; Name and Field both start as the field name and Align starts as
    /// "left".
    /// </summary>
    public class ColDefinition
    {
        public string Name;
        public string Field;
        public string Label;
        public string Align;
        public string HeaderClasses;
        public string HeaderStyle;

        public ColDefinition(string field, string label)
        {
            // Name mirrors Field so a column can be looked up by either value unless one is
            // changed later.
            this.Name = field;
            this.Field = field;
            this.Label = label;
            this.Align = "left";
        }
    }

    public class TableContent : Content
    {
        public string Title;
        public List<ColDefinition> ColDefinitions;

        public string RowKey;

        /// <summary>
        /// Rows are untyped objects; ColDefinition.Field names the member read from each row for
        /// that column.
        /// </summary>
        public List<object> Rows;

        public string SortBy;

        /// <summary>
        /// The column and row lists start empty so callers can append without a null check.
        /// </summary>
        public TableContent(string title, string rowKey)
        {
            this.Title = title;
            this.RowKey = rowKey;
            this.ColDefinitions = new List<ColDefinition>();
            this.Rows = new List<object>();
        }

        public override string Type { get { return "Table"; } }
    }

    /// <summary>
    /// An API method content object
    /// </summary>
    public class MethodContent : Content
    {
        public string Verb;
        public string Route;
        public string Description;
        
        public DocContent RequestDescription;
        public DocContent ResponseDescription;
        public QueryParamContent QueryParamContent;
        public MethodParamContent MethodParamContent;
        public int ProtocolVersion;

        /// <summary>
        /// The link that can be followed to this method
        /// </summary>
        public string LinkTo;
        public string Name;

        public MethodContent()
        {
            // The counter is static and starts at 1, so the first instance gets "method-2", the
            // next "method-3", and so on across all pages for the life of the process. The
            // increment is not atomic, so instances created on several threads at once can receive
            // the same link.
            m_count++;
            // Create a link to this method/link base on its instance in the page
            this.LinkTo = "method-" + m_count;
        }

        private static int m_count = 1;

        public override string Type { get { return "Method"; } }
    }

    /// <summary>
    /// A summary of an API method content object
    /// </summary>
    public class MethodSummaryContent : Content
    {
        public string Verb;
        public string Route;
        public int ProtocolVersion;
        /// <summary>
        /// The link that can be followed to this method description
        /// </summary>
        public string LinkToMethod;
        public string Name;

        /// <summary>
        /// LinkToMethod is not copied from the method and stays null until a caller sets it.
        /// </summary>
        public MethodSummaryContent(MethodContent method)
        {
            this.Verb = method.Verb;
            this.Route = method.Route;
            this.ProtocolVersion = method.ProtocolVersion;
            this.Name = method.Name;
        }

        public override string Type { get { return "MethodSummary"; } }
    }

    public class MethodParamContent
    {
        public List<MethodParam> MethodParams;

        public MethodParamContent()
        {
            MethodParams = new List<MethodParam>();
        }
    }

    public class MethodParam
    {

        public string Param;
        public string Description;
        public string Value;

        public List<string> Options;

        public enum Types
        {
            Text,
            Select
        }
        public Types Type;
    }

    public class QueryParamContent
    {
        public HtmlContent HtmlContent;
        public List<QueryParam> QueryParams;

        public QueryParamContent()
        {
            // Both members are created up front, so a method with no query values still has an
            // empty list and an empty html block.
            this.HtmlContent = new HtmlContent();
            this.QueryParams = new List<QueryParam>();
        }
    }

    /// <summary>
    /// A container for basic code
    /// </summary>
    public class BasicCodeContent : Content
    {
        public string Code;

        public BasicCodeContent() { }

        public BasicCodeContent(string code)
        {
            this.Code = code;
        }

        public override string Type { get { return "BasicCode"; } }

    }
    public class ListContent : Content
    {
        public enum ListTypes
        {
            UL,
            OL,
            LI
        }
        public ListTypes ListType;

        public DocContent DocContent;

        /// <summary>
        /// The list items are held in a fresh DocContent, so items can be added straight away.
        /// </summary>
        public ListContent(ListTypes type)
        {
            this.ListType = type;
            this.DocContent = new DocContent();
        }

        public override string Type { get { return "ListContent"; } }
    }
    public class QueryParam
    {
        public enum Types
        {
            Text,
            Number,
            Select
        }

        public string Key;
        public string Value;
        public string Description;
        public string DefaultValue;
        public Boolean Selected;
        public List<String> Options;
        public Types Type;
    }

    public class Link
    {
        public string To;
        public string Text;

        public Link(string to, string text)
        {
            this.To = to;
            this.Text = text;
        }
    }
}
