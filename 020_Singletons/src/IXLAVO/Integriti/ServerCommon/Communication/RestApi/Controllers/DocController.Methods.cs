namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.Text;
	using System.Web.Http;

	using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
	using IXLAVO.ORM;

	using Singletons;

	/// <summary> Controller for the documentation page.</summary>
	public partial class DocController : EntityController
	{
		/// <summary> Generate the content to be displayed within the functionality list.</summary>
		[NonAction]
		private List<MethodContent> GenerateMethodsContent(Type type, ApiCategories.ApiCategory apiCatagory, int apiProtocolVersion)
		{
			// Store the information about each of our methods.
			List<MethodContent> methods = new List<MethodContent>();

			// We need to pull the route prefix from the controller so that we can display the required route for each method we encounter.
			RoutePrefixAttribute routePrefixAttribute = type.GetCustomAttributes(typeof(RoutePrefixAttribute), true).FirstOrDefault() as RoutePrefixAttribute;

			// We can only generate links for controllers that have a route prefix. Therefore, if none exists, just return the empty content.
			if (routePrefixAttribute == null)
			{
				// An empty list rather than null is returned, so callers can enumerate it
				// directly.
				return methods;
			}

			// We'll need to know if the route has a starting slash, because we won't need to use one in the absence of a prefix.
			string routePrefix = (routePrefixAttribute.Prefix.StartsWith("/")) ? routePrefixAttribute.Prefix : "/" + routePrefixAttribute.Prefix;

			// We need to go through each method searching for the HTTP verbs as well as their routes.
			foreach (var method in type.GetMethods())
			{
				// Skip if not the correct method version
				if (apiProtocolVersion != 0)
				{
					// When a protocol version is requested (non-zero), only methods carrying a
					// VersionAttribute with exactly that version are listed. Methods without one
					// are skipped. Zero means every method is listed regardless of version.
					var apiVersionCheck = method.GetCustomAttributes(typeof(VersionAttribute), true).FirstOrDefault() as VersionAttribute;
					if (apiVersionCheck == null || apiVersionCheck.Version != apiProtocolVersion)
						continue;
				}

				// Try to generate the method content for this method.
				MethodContent method_content = this.GenerateMethodContent(method, apiCatagory, routePrefix);

				// If the method content is not null, we want to add it to the methods.
				if (method_content != null)
				{
					methods.Add(method_content);
				}
			}

			// Return the methods that we found.
			return methods;
		}
		/// <summary> Generate the information that we require about a single method so that we can generate the content about it.</summary>
		[NonAction]
		private MethodContent GenerateMethodContent(MethodInfo method, ApiCategories.ApiCategory apiCatagory, string routePrefix)
		{
			// If a NonActionAttribute is present, then this method does not contain an API call.
			if (method.GetCustomAttributes(typeof(NonActionAttribute), true).FirstOrDefault() != null)
			{
				return null;
			}

			// Check that the method contains an ApiKeyAuthorizationFilter so that we can make sure the catagories match with the desired filter.
			ApiKeyAuthorizationFilter apiCatagoryAttribute = method.GetCustomAttributes(typeof(ApiKeyAuthorizationFilter), true).FirstOrDefault() as ApiKeyAuthorizationFilter;

			// If no catagory can be found, then we want to exclude this method since we don't know what range it serves and therefore don't care about it.
			if (apiCatagoryAttribute == null)
			{
				// Methods without an ApiKeyAuthorizationFilter are never listed, even when no
				// category filter is applied.
				return null;
			}

			// If the two catagories don't match, then we want to exclude this method.
			if (apiCatagory != ApiCategories.ApiCategory.Unassigned && apiCatagoryAttribute.ApiCatagory != apiCatagory)
			{
				// Unassigned acts as "no filter", so every categorised method passes. An explicit
				// category must match the method's filter category exactly.
				return null;
			}

			// Create our method content
			MethodContent method_content = new MethodContent();

			// Get if it has a version
			var apiVersionCheck = method.GetCustomAttribute<VersionAttribute>(false);
			if (apiVersionCheck != null)
			{
				method_content.ProtocolVersion = apiVersionCheck.Version;
			}

			// From here we need to work out what HTTP verb group we're currently dealing with and set the method content's verb to match it.
			if (method.GetCustomAttributes(typeof(HttpGetAttribute), true).FirstOrDefault() != null)
			{
				// The verb checks run in a fixed order and the first match wins. A method carrying
				// both GET and POST attributes is listed as GET only.
				method_content.Verb = "GET";
			}
			else if (method.GetCustomAttributes(typeof(HttpPostAttribute), true).FirstOrDefault() != null)
			{
				method_content.Verb = "POST";
			}
			else if (method.GetCustomAttributes(typeof(HttpPatchAttribute), true).FirstOrDefault() != null)
			{
				method_content.Verb = "PATCH";
			}
			else if (method.GetCustomAttributes(typeof(HttpDeleteAttribute), true).FirstOrDefault() != null)
			{
				method_content.Verb = "DELETE";
			}
			else
			{
				// There are no HTTP verbs present or something else has gone wrong.
				return null;
			}

			// We need to find out what the route defined on this item is.
			RouteAttribute routeAttribute = method.GetCustomAttributes(typeof(RouteAttribute), true).FirstOrDefault() as RouteAttribute;
			// A method with a verb but no RouteAttribute is dropped, because no route could be
			// shown for it.
			if (routeAttribute == null)
			{
				return null;
			}

			// Try and load the route name and description
			NamedDocAttribute apiDescriptionAttribute = method.GetCustomAttributes(typeof(NamedDocAttribute), true).FirstOrDefault() as NamedDocAttribute;
			if (apiDescriptionAttribute != null)
			{
				method_content.Name = apiDescriptionAttribute.Name;
				// The anchor reuses the display name. Without a NamedDocAttribute, the name,
				// anchor and description stay unset.
				method_content.LinkTo = apiDescriptionAttribute.Name;
				method_content.Description = apiDescriptionAttribute.Description;
			}

			method_content.RequestDescription = this.GenerateMethodRequestContent(method);
			method_content.ResponseDescription = this.GenerateMethodResponseContent(method);
			method_content.QueryParamContent = this.GenerateMethodQueryContent(method);
			// The category is passed through so parameter options can be filled in. With
			// Unassigned, parameters are listed without options.
			method_content.MethodParamContent = this.GenerateMethodParamContent(method, apiCatagory);

			// Due to the fact that there are route's at the prefix level, and route's with no prefix, we need to send out a route that reflects what the actual route would be.
			// However, if the route prefix is empty, we just need to use the method's route as it is.
			if (string.IsNullOrEmpty(routePrefix))
			{
				// Without a prefix the template is used bare, and a null template becomes an empty
				// route rather than null.
				method_content.Route = routeAttribute.Template ?? "";
			}
			else
			{
				// routePrefix arrives already starting with "/", so prefix "api" and template
				// "users" give "/api/users". A null template gives "/api/".
				method_content.Route = routePrefix + "/" + routeAttribute.Template;
			}

			return method_content;
		}

		/// <summary> Generate the request content which is associated with this specific method.</summary>
		[NonAction]
		private DocContent GenerateMethodRequestContent(MethodInfo method)
		{
			RequestDocAttribute requestAttribute = method.GetCustomAttributes(typeof(RequestDocAttribute), true).FirstOrDefault() as RequestDocAttribute;
			if (requestAttribute == null)
			{
				return null;
			}

			// The serializer depends on the session, so the request doc is generated before the
			// session is disposed at the end of the using block.
			using (ISession session = new OperatorSession(this.ApiContext.GetSession(), this.Operator))
			{
				IntegritiXmlSerializer data = new IntegritiXmlSerializer(session);
				return requestAttribute.GenerateDoc(this, ApiCategories.ApiCategory.Unassigned, data);
			}
		}

		/// <summary> Generate the response content which is associated with this specific method.</summary>
		[NonAction]
		private DocContent GenerateMethodResponseContent(MethodInfo method)
		{
			ResponseDocAttribute responseAttribute = method.GetCustomAttributes(typeof(ResponseDocAttribute), true).FirstOrDefault() as ResponseDocAttribute;
			if (responseAttribute == null)
			{
				return null;
			}

			// No serializer is passed for responses, so no database session is opened here.
			return responseAttribute.GenerateDoc(this, ApiCategories.ApiCategory.Unassigned, null);
		}

		/// <summary> Generate the method parameter content that may exist on this method. If none exist, then we simply return null.</summary>
		[NonAction]
		private MethodParamContent GenerateMethodParamContent(MethodInfo method, ApiCategories.ApiCategory apiCatagory = ApiCategories.ApiCategory.Unassigned)
		{
			List<QueryParamAttribute> method_params = method.GetCustomAttributes(typeof(QueryParamAttribute), true).Cast<QueryParamAttribute>().ToList();

			if (method_params == null || method_params.Count == 0)
			{
				// Null here lets the page omit the parameter section entirely.
				return null;
			}

			// The content that we will load up with the method params.
			MethodParamContent content = new MethodParamContent();

			foreach (QueryParamAttribute method_param in method_params)
			{
				// Adding the basics
				MethodParam param = new MethodParam();
				param.Param = method_param.Param;
				param.Description = method_param.Description;

				// Now we check if the MethodParam has a type specified that we can use to fill the param options.
				if (apiCatagory != ApiCategories.ApiCategory.Unassigned &&
					method_param.AllowedParamType != QueryParamAttribute.ParamKind.Text)
				{
					List<Type> allowed_types = new List<Type>();
					if (method_param.AllowedParamType == QueryParamAttribute.ParamKind.Number)
					{
						// Number parameters list the Select types first, followed by the
						// ContainsSelect types, in that order.
						allowed_types = ApiCategories.GetMembers(apiCatagory, ApiCategories.AccessOperation.Select).Select(p => p.Type).ToList();
						allowed_types.AddRange(ApiCategories.GetMembers(apiCatagory, ApiCategories.AccessOperation.ContainsSelect).Select(p => p.Type).ToList());
					}
					else if (method_param.AllowedParamType == QueryParamAttribute.ParamKind.Boolean)
					{
						allowed_types = ApiCategories.GetMembers(apiCatagory, ApiCategories.AccessOperation.Column).Select(p => p.Type).ToList();
					}
					else if (method_param.AllowedParamType == QueryParamAttribute.ParamKind.Select)
					{
						allowed_types = ApiCategories.GetMembers(apiCatagory, ApiCategories.AccessOperation.String).Select(p => p.Type).ToList();
					}

					// The parameter becomes a Select whenever its kind is not None. If the kind
					// matches none of the three branches, the option list stays empty.
					param.Type = MethodParam.Types.Select;
					param.Options = allowed_types.Select(t => t.ToString()).ToList();
				}

				content.MethodParams.Add(param);
			}

			return content;
		}

		/// <summary> Generate the query param content that may exist on this method. If none exist, then we simply return null.</summary>
		[NonAction]
		private QueryParamContent GenerateMethodQueryContent(MethodInfo method)
		{
			ModelTypeAttribute method_param = method.GetCustomAttributes(typeof(ModelTypeAttribute), true).FirstOrDefault() as ModelTypeAttribute;

			if (method_param == null)
			{
				// Null is returned when the method has no ModelTypeAttribute, so no query section
				// is shown.
				return null;
			}

			// Generate some content for the HtmlContent
			StringBuilder html_content = new StringBuilder(Resources.QueryParamsDefined);

			// Add our queries
			if (!string.IsNullOrEmpty(method_param.Description))
			{
				html_content.Append(string.Format(Resources.QueryParamDescription, method_param.Description));
			}

			// Add the Html
			QueryParamContent content = new QueryParamContent();
			if (method_param.Type != null)
			{
				// The model type's HTML is wrapped in the same description format as the free-text
				// description, after it.
				html_content.Append(string.Format(Resources.QueryParamDescription, this.MakeHelpLink(method_param.Type, null, true)));
				content.QueryParams = this.GenerateQueryParams(method_param.Type);
			}

			content.HtmlContent.Content = html_content.ToString();
			return content;
		}
	}
}
