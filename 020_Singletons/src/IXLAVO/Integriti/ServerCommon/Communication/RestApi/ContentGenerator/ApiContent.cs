/*
 * Defines the web documentation content model. ApiContent is the "Web" kind of Content and holds
 * pages, model and DB link lists, an operator string and the API protocol version.
 */
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator
{
    public abstract class Content
    {
        public abstract string Type { get; }
    }

    public class ApiContent : Content
    {
        public List<PageContent> Pages;

        public List<Link> ModelLinks;

        public List<Link> DBLinks;

        public string Operator;

        public int ProtocolVersion;

        /// <summary>
        /// Stamps the current API_PROTOCOL_VERSION and starts all three lists empty, so callers can
        /// add to them without null checks.
        /// </summary>
        public ApiContent()
        {
            ProtocolVersion = ApiInfoController.API_PROTOCOL_VERSION;
            Pages = new List<PageContent>();
            ModelLinks = new List<Link>();
            DBLinks = new List<Link>();
        }

        public override string Type
        {
            get { return "Web"; }
        }
    }
}
