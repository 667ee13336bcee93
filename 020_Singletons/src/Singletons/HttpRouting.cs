/*
 * Turns request objects into HTTP calls using an attribute on the object's class. The attribute
 * holds the HTTP method, a route template, a template resolver and a body factory. SendRoutedAsync
 * reads that attribute from the content's runtime type, fills the template from the object's
 * properties, builds the body, sends the request and logs both the request and the response.
 * AccessLogEventArgs carries a list of access log entries with an event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Reflection;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;
using IXLAVO.Logging;
using Microsoft.Owin;
namespace Singletons
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class HttpRouteAttribute : Attribute
    {
        public string RouteTemplate { get; set; }

        public string Method { get; set; }

        public Type RouteEntryResolverType
        {
            get { return this.RouteEntryResolver.GetType(); }
            // The getter returns the runtime type of the current resolver; the setter replaces it
            // with a new instance built through Activator, so the assigned type needs a public
            // parameterless constructor and must implement ITextTransform.
            set { this.RouteEntryResolver = (ITextTransform)Activator.CreateInstance(value); }
        }

        public Type BodyContentProviderType
        {
            get { return this.BodyContentProvider.GetType(); }
            set { this.BodyContentProvider = (IContentFactory)Activator.CreateInstance(value); }
        }

        public ITextTransform RouteEntryResolver { get; private set; }

        public IContentFactory BodyContentProvider { get; private set; }

        /// <summary>
        /// The defaults set here are replaced afterwards by any named properties given where the
        /// attribute is used, because attribute named arguments are applied after the constructor
        /// runs.
        /// </summary>
        public HttpRouteAttribute(string method, string routeTemplate)
        {
            if (routeTemplate == null)
            {
                throw new ArgumentNullException("url");
            }

            this.RouteTemplate = routeTemplate;
            this.Method = method;
            this.RouteEntryResolver = new TemplateRouteEntryResolver();
            this.BodyContentProvider = new JsonContentFactory();
        }
    }

    public class TemplateRouteEntryResolver : ITextTransform
    {
        public string Transform(string template, object source)
        {
            // Each brace pair is matched separately because the pattern is lazy. For example,
            // "/doors/{Id}" with Id = 7 gives "/doors/7", and a null property value becomes an
            // empty string. A name with no matching public property throws.
            return Regex.Replace(
                template,
                "{(?<template>.*?)}",
                match => (source.GetType().GetProperty(match.Groups["template"].Value).GetValue(source) ?? "").ToString());
        }
    }

    public static class HttpClientExtensions
    {
        public static async Task<HttpResponseMessage> SendRoutedAsync<TContent>(
            this HttpClient client,
            TContent content,
            string routeName = "")
        {
            // Single throws if the content's type, or a base class since inherit is true, carries
            // no HttpRouteAttribute.
            HttpRouteAttribute routeAttribute = content.GetType().GetCustomAttributes(typeof(HttpRouteAttribute), true).OfType<HttpRouteAttribute>().Single();
            // The route is the resolved template, then a resource string, then routeName, which is
            // empty by default.
            string route = String.Concat(routeAttribute.RouteEntryResolver.Transform(routeAttribute.RouteTemplate, content), ResourceStrings.FromMilliseconds(154697), routeName);

            var request = new HttpRequestMessage(new HttpMethod(routeAttribute.Method), route);
            request.Content = routeAttribute.BodyContentProvider.CreateContent(routeAttribute.Method, content);

            using (var log = new AutoLog(LogLevel.Detailed, ResourceStrings.FromMilliseconds(1800), String.Concat("Restful TX:", request.ToString(), " Content: ", request.Content?.ToString() ?? "", ResourceStrings.FromMilliseconds(5261))))
            {
                // The call completes once the headers arrive, so the body is still unread and the
                // caller owns and must dispose the response.
                var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
                log.AppendToMessage(ResourceStrings.FromMilliseconds(1800), String.Concat("Restful RX:", response.ToString(), ResourceStrings.FromMilliseconds(5261)));
                // The threshold comes from the client's timeout in seconds plus one, so a
                // 100-second timeout gives 101.
                log.IgnoreIfShorterThanMS((long)client.Timeout.TotalSeconds + 1L);
                return response;
            }
        }
    }

    public class AccessLogEventArgs : EventArgs
    {
        /// <summary>
        /// The list starts out empty, so LogMaterials is non-null unless the setter assigns null.
        /// </summary>
        private List<AccessLogEntry> logMaterials = new List<AccessLogEntry>();

        public List<AccessLogEntry> LogMaterials
        {
            get { return logMaterials; }
            set { logMaterials = value; }
        }
    }
}
