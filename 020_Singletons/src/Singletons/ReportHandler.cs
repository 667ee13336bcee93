/*
 * Serves HTML help pages through an HttpListener response: a report on one data type, a list of
 * one enum's values, or an embedded template whose placeholders are filled with generated tables.
 * ProcessRequest picks the page from the request's URL segments and builds the HTML through
 * BuildTypePage, BuildEnumPage or LoadTemplate. It then runs each placeholder builder through
 * ReplacePlaceholder and passes the result to WriteResponse, which closes the response. The
 * builders append to a StringBuilder through Write, and TypeLink produces links whose targets the
 * type and enum lookups can resolve. The knownTypes map, built per instance, decides which types
 * get a full report, while systemInfo is computed once and shared.
 */
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web;

namespace Singletons
{
	internal class ReportHandler
	{
		/// <summary>
		/// Supplies the URL segments: segment 1 picks the page kind and segment 2 the type or enum
		/// name.
		/// </summary>
		private RequestHandler request;
		/// <summary>
		/// Written and closed by WriteResponse, or closed without a body when no HTML could be
		/// built.
		/// </summary>
		private HttpListenerResponse response;
		/// <summary>
		/// Used only by AppendExample, to open a session and fetch a sample row.
		/// </summary>
		private DatabaseManager serverConnection;
		/// <summary>
		/// Keyed by simple type name, so ToDictionary throws if two data object types share a name.
		/// A type's presence here decides whether its page shows the full report and whether
		/// TypeLink targets the short or the full name.
		/// </summary>
		private Dictionary<string, Type> knownTypes;

		public ReportHandler(RequestHandler request, HttpListenerResponse response, DatabaseManager serverConnection)
		{
			knownTypes = RequestHandler.GetDbObjectTypes().ToDictionary(t => t.Name);
			this.request = request;
			this.response = response;
			this.serverConnection = serverConnection;
		}

		/// <summary>
		/// Static, so the license system info is formatted once, when the class is first used, and
		/// reused by AppendVersionInfo for every request.
		/// </summary>
		private static string systemInfo = LicenseFormatter.Format(LicenseManager2.Instance.GetSystemInfoBlob());

		internal void ProcessRequest()
		{
			response.StatusCode = 200;
			response.ContentType = ResourceStrings.FromMilliseconds(134853);
			string page = request.GetSegment(1);
			string path = request.GetSegmentsFrom(1);
			if (string.IsNullOrEmpty(page))
			{
				page = ResourceStrings.FromMilliseconds(134902);
			}
			// Paths with one particular suffix are first tried as embedded resources. If that
			// write reports failure, the request falls through to the page selection below.
			if (path.ToLower().EndsWith(ResourceStrings.FromMilliseconds(134911)))
			{
				if (RequestHandler2.WriteEmbeddedResource(page, response))
				{
					return;
				}
			}
			string html = "";
			// The type and enum pages keep the content type set above; only templates get a
			// content type derived from the path by MimeMapping.
			if (page == ResourceStrings.FromMilliseconds(134918))
			{
				html = BuildTypePage();
			}
			else if (page == ResourceStrings.FromMilliseconds(134929))
			{
				html = BuildEnumPage();
			}
			else
			{
				html = LoadTemplate(path);
				response.ContentType = MimeMapping.GetMimeMapping(path);
			}
			// An empty result, such as a template that LoadTemplate could not find, ends the
			// request with a status description and no body.
			if (string.IsNullOrEmpty(html))
			{
				response.StatusDescription = ResourceStrings.FromMilliseconds(134940);
				response.Close();
				return;
			}
			// Each builder runs only if its placeholder is in the HTML at that moment, in this
			// fixed order. The generated type and enum pages also pass through these replacements.
			ReplacePlaceholder(ResourceStrings.FromMilliseconds(134979), AppendEntityLists, ref html);
			ReplacePlaceholder(ResourceStrings.FromMilliseconds(135016), AppendReviewTypes, ref html);
			ReplacePlaceholder(ResourceStrings.FromMilliseconds(135055), AppendLicenseFeatures, ref html);
			ReplacePlaceholder(ResourceStrings.FromMilliseconds(135092), AppendActionTypes, ref html);
			ReplacePlaceholder(ResourceStrings.FromMilliseconds(135133), AppendQueryHelp, ref html);
			ReplacePlaceholder(ResourceStrings.FromMilliseconds(135192), AppendVersionInfo, ref html);
			WriteResponse(html);
		}

		private void WriteResponse(string html)
		{
			// Length counts characters, not bytes. A 9,999-character page is sent uncompressed
			// even if its UTF-8 form is longer, and a 10,000-character page is gzipped.
			if (html.Length < 10000)
			{
				response.Close(Encoding.UTF8.GetBytes(html), false);
				return;
			}
			// The content-encoding header is added before Close writes the body, because headers
			// cannot follow it.
			response.Headers.Add(HttpResponseHeader.ContentEncoding, ResourceStrings.FromMilliseconds(135235));
			using (MemoryStream buffer = new MemoryStream())
			using (GZipStream zip = new GZipStream(buffer, CompressionMode.Compress))
			{
				byte[] data = Encoding.UTF8.GetBytes(html);
				zip.Write(data, 0, data.Length);
				// Closing the GZipStream flushes the remaining compressed data and trailer into
				// buffer. ToArray is read only after that, and MemoryStream.ToArray still works on
				// a closed stream.
				zip.Close();
				byte[] compressed = buffer.ToArray();
				response.Close(compressed, false);
			}
		}

		/// <summary>
		/// Builds the header, an optional state-type link, an API block for supported non-review
		/// types, an extra block for User, the property table and a serialized example. It stops
		/// after the header when AppendTypeHeader returns null, which happens for both unknown and
		/// unregistered types.
		/// </summary>
		private string BuildTypePage()
		{
			StringBuilder sb = new StringBuilder();
			string typeName = request.GetSegment(2);
			Type type = AppendTypeHeader(sb, typeName);
			if (type == null)
			{
				return sb.ToString();
			}
			// The paired entity state type, or null. It is passed on so that EntityState
			// properties link to it, or are hidden when it is null.
			Type stateType = EntityManager.ConvertToEntityStateType(type);
			if (stateType != null)
			{
				Write(sb, ResourceStrings.FromMilliseconds(135244), TypeLink(stateType));
			}
			if (RequestHandler.IsSupportedType(type))
			{
				if (!typeof(ReviewBase).IsAssignableFrom(type))
				{
					// Without type info, the resource string also used as AppendExample's sort
					// column is shown in place of the ORM primary key name.
					DBObjectTypeInfo info = DBObjectTypeInfo.Get(type);
					Write(sb, ResourceStrings.FromMilliseconds(135319));
					Write(sb, ResourceStrings.FromMilliseconds(135422),
						request.URL.GetLeftPart(UriPartial.Authority),
						WebUtility.HtmlEncode(type.Name),
						WebUtility.HtmlEncode(info == null ? ResourceStrings.FromMilliseconds(3385) : info.ORMTypeInfo.PrimaryKey.PropertyName));
				}
			}
			if (type == typeof(User))
			{
				Write(sb, ResourceStrings.FromMilliseconds(135810));
				Write(sb, ResourceStrings.FromMilliseconds(135903));
				Write(sb, ResourceStrings.FromMilliseconds(135910));
				Write(sb, ResourceStrings.FromMilliseconds(136106));
				Write(sb, ResourceStrings.FromMilliseconds(136360));
				Write(sb, ResourceStrings.FromMilliseconds(136369), request.URL.GetLeftPart(UriPartial.Authority), WebUtility.HtmlEncode(type.Name));
				Write(sb, ResourceStrings.FromMilliseconds(136593));
				Write(sb, ResourceStrings.FromMilliseconds(136725), WebUtility.HtmlEncode(ResourceStrings.FromMilliseconds(137031)));
			}
			Write(sb, ResourceStrings.FromMilliseconds(137973));
			// All sets every flag. The table therefore gets the inherited-from column and includes
			// inherited properties, and because Brief is set it stays sorted by category and then
			// name.
			AppendPropertyTable(sb, type, stateType, ReportOptions.All);
			AppendExample(sb, type);
			return sb.ToString();
		}

		/// <summary>
		/// Review types get no example.
		/// </summary>
		private void AppendExample(StringBuilder sb, Type type)
		{
			if (!typeof(ReviewBase).IsAssignableFrom(type))
			{
				try
				{
					using (ISession session = serverConnection.GetSession())
					{
						// Takes the first stored row, sorted ascending by the same column name
						// that BuildTypePage shows when there is no primary key info.
						DBObject sample = session.CreateQuery(type).Top(int.Parse(ResourceStrings.FromMilliseconds(138014))).OrderBy(ResourceStrings.FromMilliseconds(3385), SortOrder.Ascending).FirstResult() as DBObject;
						if (sample == null)
						{
							// An empty table falls back to a new instance built with the
							// parameterless constructor, so the example still shows the XML shape.
							sample = Activator.CreateInstance(type) as DBObject;
						}
						DbObjectXmlReader writer = new DbObjectXmlReader(session)
						{
							XmlWriterSettings = { Indent = true }
						};
						Write(sb, ResourceStrings.FromMilliseconds(138021));
						Write(sb, ResourceStrings.FromMilliseconds(138068), writer.Serialize(sample));
					}
				}
				catch (Exception ex)
				{
					// Any failure in the query, construction or serialization is logged, and the
					// page is returned without an example. The using block disposes the session in
					// every case.
					Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(138452));
				}
			}
		}

		/// <summary>
		/// Lists each browsable property whose type is public or nested public, one row per
		/// property, then closes the table.
		/// </summary>
		private void AppendPropertyTable(StringBuilder sb, Type type, Type stateType, ReportOptions options)
		{
			Write(sb, ResourceStrings.FromMilliseconds(138539), options.HasFlag(ReportOptions.Verbose) ? ResourceStrings.FromMilliseconds(138739) : "");

			List<PropertyDescriptor> properties = TypeDescriptor.GetProperties(type)
				.Cast<PropertyDescriptor>()
				.Where(p => p.IsBrowsable && (p.PropertyType.IsPublic || p.PropertyType.IsNestedPublic))
				.ToList();

			// The default order is category, then name. Verbose without Brief groups rows by
			// declaring class first.
			IOrderedEnumerable<PropertyDescriptor> ordered = properties.OrderBy(p => p.Category).ThenBy(p => p.Name);
			if (options.HasFlag(ReportOptions.Verbose))
			{
				if (!options.HasFlag(ReportOptions.Brief))
				{
					ordered = properties.OrderBy(p => p.ComponentType.Name).ThenBy(p => p.Category).ThenBy(p => p.Name);
				}
			}

			foreach (PropertyDescriptor property in ordered)
			{
				// Starts as the display name; IsHiddenProperty may append a hidden marker through
				// the ref parameter.
				string notes = string.Format(ResourceStrings.FromMilliseconds(1800), property.DisplayName);
				DBObjectPropertyDescriptor dbProperty = property as DBObjectPropertyDescriptor;
				if (IsHiddenProperty(dbProperty, stateType, ref notes))
				{
					continue;
				}
				string readOnlyMarker = property.IsReadOnly ? ResourceStrings.FromMilliseconds(138788) : "";
				// ComponentType is the declaring class, so any property declared on a base class
				// counts as inherited.
				bool inherited = property.ComponentType != type;
				// A row is written only when (declared here or Expanded) and (inherited or Brief).
				// For example, Expanded alone would list only inherited properties, while All
				// lists every property.
				if (!inherited || options.HasFlag(ReportOptions.Expanded))
				{
					if (inherited || options.HasFlag(ReportOptions.Brief))
					{
						Write(sb, ResourceStrings.FromMilliseconds(138861), readOnlyMarker);
						Write(sb, ResourceStrings.FromMilliseconds(138878), WebUtility.HtmlEncode(property.Name));
						Write(sb, ResourceStrings.FromMilliseconds(138878), PropertyTypeLink(type, property, dbProperty != null ? dbProperty.ORMPropertyInfo : null, stateType));
						if (options.HasFlag(ReportOptions.Verbose))
						{
							Write(sb, ResourceStrings.FromMilliseconds(138878), inherited ? TypeLink(property.ComponentType) : "");
						}
						Write(sb, ResourceStrings.FromMilliseconds(138878), WebUtility.HtmlEncode(notes));
						Write(sb, ResourceStrings.FromMilliseconds(138878), WebUtility.HtmlEncode(property.Category));
						// Read-only properties show fixed text instead of their description, and a
						// null description becomes empty.
						Write(sb, ResourceStrings.FromMilliseconds(138878), WebUtility.HtmlEncode(property.IsReadOnly ? ResourceStrings.FromMilliseconds(138903) : property.Description ?? ""));
						Write(sb, ResourceStrings.FromMilliseconds(138954));
					}
				}
			}
			Write(sb, ResourceStrings.FromMilliseconds(138965));
		}

		/// <summary>
		/// Builds an anchor from a CSS class, a URL-encoded target and HTML-encoded text. Enums and
		/// types missing from knownTypes target their full name, which matches the assembly-wide
		/// GetType lookups in AppendTypeHeader and BuildEnumPage. For example, typeof(object)
		/// targets "System.Object". A null type yields empty text and target with the default
		/// class.
		/// </summary>
		private string TypeLink(Type type, string text = null)
		{
			if (text == null)
			{
				text = type?.Name ?? "";
			}
			string target = type?.Name ?? "";
			string cssClass = ResourceStrings.FromMilliseconds(92499);
			if (type != null)
			{
				if (type.IsEnum)
				{
					cssClass = ResourceStrings.FromMilliseconds(138982);
				}
				if (type.IsEnum || !knownTypes.ContainsKey(type.Name))
				{
					target = type.FullName;
				}
			}
			return string.Format(ResourceStrings.FromMilliseconds(138991), cssClass, WebUtility.UrlEncode(target), WebUtility.HtmlEncode(text));
		}

		/// <summary>
		/// Returns true to drop the row, and keeps any descriptor that is not a DB property. It
		/// drops write-only properties, EntityState-typed properties when the owner has no state
		/// type, and two named Operator-typed properties.
		/// </summary>
		private bool IsHiddenProperty(DBObjectPropertyDescriptor property, Type stateType, ref string notes)
		{
			if (property == null)
			{
				return false;
			}
			PropertyInfo info = property.PropertyInfo;
			if (info != null)
			{
				if (!info.CanRead)
				{
					return true;
				}
			}
			if (stateType == null)
			{
				if (property.PropertyType == typeof(EntityState))
				{
					return true;
				}
			}
			if (typeof(Operator).IsAssignableFrom(property.PropertyType))
			{
				if (property.Name == ResourceStrings.FromMilliseconds(139082) || property.Name == ResourceStrings.FromMilliseconds(139107))
				{
					return true;
				}
			}
			bool isId = false;
			// The property named by the primary-key fallback string is exempt from the hidden
			// marker.
			if (property.Name == ResourceStrings.FromMilliseconds(3385))
			{
				isId = true;
			}
			if (property.Visibility == VisLevel.Hidden && !isId)
			{
				notes = notes + ResourceStrings.FromMilliseconds(139132);
			}
			return false;
		}

		private string PropertyTypeLink(Type ownerType, PropertyDescriptor property, ORMPropertyInfo ormInfo, Type stateType)
		{
			// ORM info, when present, supplies the type from the reflected property instead of
			// from the descriptor.
			Type valueType = ormInfo != null ? ormInfo.PropertyInfo.PropertyType : property.PropertyType;
			bool isCollection;
			Type elementType = GetElementType(valueType, out isCollection);
			// Types from an assembly other than the owner's are shown as plain text with no link,
			// named from the descriptor's type rather than from valueType.
			if (elementType.Assembly != ownerType.Assembly)
			{
				return WebUtility.HtmlEncode(FriendlyTypeName(property.PropertyType));
			}
			string prefix = "";
			string suffix = "";
			// A collection is detected either from the generic shape or from the ORM mapping.
			if (isCollection || ormInfo != null && ormInfo.IsCollection)
			{
				prefix = ResourceStrings.FromMilliseconds(139151);
			}
			if (ormInfo != null)
			{
				if (ormInfo.IsAssociation)
				{
					if (ormInfo.PropertyInfo.IsDefined(typeof(NotNullAttribute), true))
					{
						suffix = suffix + ResourceStrings.FromMilliseconds(139180);
					}
					if (ormInfo.IsCascadeDelete)
					{
						suffix = suffix + ResourceStrings.FromMilliseconds(139189);
					}
				}
			}
			// An EntityState property links to the concrete state type. Its prefix replaces any
			// collection prefix rather than adding to it.
			if (stateType != null)
			{
				if (property.PropertyType == typeof(EntityState))
				{
					elementType = stateType;
					prefix = ResourceStrings.FromMilliseconds(139212);
				}
			}
			// The enum marker is appended after any collection or state prefix.
			if (elementType.IsEnum)
			{
				prefix = prefix + ResourceStrings.FromMilliseconds(139239);
			}
			return string.Format(ResourceStrings.FromMilliseconds(139252), WebUtility.HtmlEncode(prefix), TypeLink(elementType), WebUtility.HtmlEncode(suffix));
		}

		/// <summary>
		/// Unwraps one level. For example, int? gives int, List&lt;string&gt; gives string with
		/// isCollection true, and Dictionary&lt;K,V&gt; gives its first argument K. Non-generic
		/// types, arrays included, come back unchanged.
		/// </summary>
		private Type GetElementType(Type type, out bool isCollection)
		{
			isCollection = false;
			if (type.IsGenericType)
			{
				Type definition = type.GetGenericTypeDefinition();
				if (definition == typeof(Nullable) || definition == typeof(Nullable<>))
				{
					return Nullable.GetUnderlyingType(type);
				}
				if (typeof(IEnumerable).IsAssignableFrom(type))
				{
					isCollection = true;
					return type.GetGenericArguments()[0];
				}
			}
			return type;
		}

		/// <summary>
		/// Recursive: List&lt;int?&gt; formats the inner nullable as well, around "Int32". Other
		/// generic types fall back to Type.ToString, which gives the full framework name.
		/// </summary>
		private string FriendlyTypeName(Type type)
		{
			if (!type.IsGenericType)
			{
				return type.Name;
			}
			Type definition = type.GetGenericTypeDefinition();
			if (definition == typeof(Nullable) || definition == typeof(Nullable<>))
			{
				return string.Format(ResourceStrings.FromMilliseconds(139271), FriendlyTypeName(Nullable.GetUnderlyingType(type)));
			}
			if (typeof(IEnumerable).IsAssignableFrom(type))
			{
				return string.Format(ResourceStrings.FromMilliseconds(139296), FriendlyTypeName(type.GetGenericArguments()[0]));
			}
			return type.ToString();
		}

		/// <summary>
		/// Tries the short name first, then scans loaded assemblies with GetType, which needs a
		/// full name, and keeps only serializable types. Unknown names get a not-found message and
		/// null.
		/// </summary>
		private Type AppendTypeHeader(StringBuilder sb, string typeName)
		{
			Type type;
			bool known = knownTypes.TryGetValue(typeName, out type);
			if (!known)
			{
				type = AppDomain.CurrentDomain.GetAssemblies()
					.Select(assembly => assembly.GetType(typeName))
					.Where(t => t != null && t.IsSerializable)
					.FirstOrDefault();
			}
			if (type == null)
			{
				Write(sb, ResourceStrings.FromMilliseconds(139331), WebUtility.HtmlEncode(typeName ?? ""));
				return null;
			}
			Type registered;
			// A type found by full name still counts as known when it is the same Type instance
			// registered under its short name, as when a link used FullName.
			if (knownTypes.TryGetValue(type.Name, out registered))
			{
				if (registered == type)
				{
					known = true;
				}
			}
			Write(sb, ResourceStrings.FromMilliseconds(139368));
			Write(sb, ResourceStrings.FromMilliseconds(139461), WebUtility.HtmlEncode(ControllerIdAllocator.GetEntityDisplayName(type, false)));
			Write(sb, ResourceStrings.FromMilliseconds(139514), WebUtility.HtmlEncode(type.Name));
			Write(sb, ResourceStrings.FromMilliseconds(139559), TypeLink(type.BaseType));
			// Derived types are listed only for types in User's assembly, compared by full
			// assembly name.
			if (type.Assembly.FullName == typeof(User).Assembly.FullName)
			{
				AppendDerivedTypes(sb, type);
			}
			// The header is already written, but unregistered types return null so that
			// BuildTypePage stops here.
			if (!known)
			{
				return null;
			}
			return type;
		}

		/// <summary>
		/// Lists public concrete subclasses, at any depth, from the base type's own assembly,
		/// sorted by name, and writes nothing when there are none. Each listed subclass is expected
		/// to have DBObjectTypeInfo, since its DisplayName is read directly.
		/// </summary>
		private void AppendDerivedTypes(StringBuilder sb, Type baseType)
		{
			List<Type> derived = baseType.Assembly.GetTypes()
				.Where(t => t.IsSubclassOf(baseType) && !t.IsAbstract && t.IsPublic)
				.ToList();
			if (derived.Any())
			{
				Write(sb, ResourceStrings.FromMilliseconds(139608));
				Write(sb, ResourceStrings.FromMilliseconds(139669));
				Write(sb, ResourceStrings.FromMilliseconds(139684));
				foreach (Type type in derived.OrderBy(t => t.Name))
				{
					string displayName = DBObjectTypeInfo.Get(type).DisplayName;
					Write(sb, ResourceStrings.FromMilliseconds(139805), WebUtility.HtmlEncode(displayName), WebUtility.HtmlEncode(type.Name), TypeLink(type));
				}
				Write(sb, ResourceStrings.FromMilliseconds(138965));
			}
		}

		/// <summary>
		/// Finds an enum by full name across the loaded assemblies and writes one row per value:
		/// number, name, description and, for two specific enums, an extra column. The extra header
		/// cell keeps the header aligned with those rows.
		/// </summary>
		private string BuildEnumPage()
		{
			StringBuilder sb = new StringBuilder();
			string typeName = request.GetSegment(2);
			Type type = AppDomain.CurrentDomain.GetAssemblies()
				.Select(assembly => assembly.GetType(typeName))
				.Where(t => t != null && t.IsEnum)
				.FirstOrDefault();
			if (type == null)
			{
				Write(sb, ResourceStrings.FromMilliseconds(139896), WebUtility.HtmlEncode(typeName ?? ""));
				return sb.ToString();
			}
			Write(sb, ResourceStrings.FromMilliseconds(139941));
			Write(sb, ResourceStrings.FromMilliseconds(140034), WebUtility.HtmlEncode(type.Name));
			string extraHeader = "";
			if (type == typeof(ReviewBase.Transitions))
			{
				extraHeader = ResourceStrings.FromMilliseconds(140081);
			}
			else if (type == typeof(EntityType))
			{
				extraHeader = ResourceStrings.FromMilliseconds(140110);
			}
			Write(sb, ResourceStrings.FromMilliseconds(139669));
			Write(sb, ResourceStrings.FromMilliseconds(140137) + extraHeader + ResourceStrings.FromMilliseconds(138954));
			foreach (object value in Enum.GetValues(type))
			{
				string description = IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription((Enum)value);
				string extra = "";
				if (type == typeof(ReviewBase.Transitions))
				{
					// Transitions rows list the review categories declared by attributes on the
					// matching enum field.
					extra = ResourceStrings.FromMilliseconds(140254) + GetTransitionCategories((ReviewBase.Transitions)value) + ResourceStrings.FromMilliseconds(140285);
				}
				if (type == typeof(EntityType))
				{
					// EntityType rows link to the entity class registered for the value, or show
					// fixed text when none is registered.
					EntityManager.Entry entry = EntityManager.GetEntityInfo((EntityType)value);
					Type entityClass = entry == null ? null : entry.Type;
					string link = ResourceStrings.FromMilliseconds(140296);
					if (entityClass != null)
					{
						link = TypeLink(entityClass);
					}
					extra = ResourceStrings.FromMilliseconds(140331) + link + ResourceStrings.FromMilliseconds(140285);
				}
				// Convert.ToInt64 gives the number whatever the enum's underlying integer type.
				Write(sb, ResourceStrings.FromMilliseconds(140340), Convert.ToInt64(value), value.ToString(), description, extra);
			}
			Write(sb, ResourceStrings.FromMilliseconds(138965));
			return sb.ToString();
		}

		/// <summary>
		/// Reads ReviewCategoryAttribute from the enum field named by the value. Categories within
		/// one attribute are joined by one separator, and attributes by another; a field with no
		/// attributes yields an empty string.
		/// </summary>
		private string GetTransitionCategories(ReviewBase.Transitions transition)
		{
			IEnumerable<ReviewCategoryAttribute> attributes = typeof(ReviewBase.Transitions)
				.GetField(transition.ToString(ResourceStrings.FromMilliseconds(140437)))
				.GetCustomAttributes(false)
				.OfType<ReviewCategoryAttribute>();
			IEnumerable<string> categories = attributes.Select(attribute => string.Join(ResourceStrings.FromMilliseconds(282678), attribute.Category.Select(category => category.ToString())));
			return string.Join(ResourceStrings.FromMilliseconds(140440), categories);
		}

		/// <summary>
		/// Writes one row per ActionType, sorted by name, kept only when its name matches a data
		/// object type name or a RequestHandler.typesByName key.
		/// </summary>
		private void AppendActionTypes(StringBuilder sb)
		{
			Write(sb, ResourceStrings.FromMilliseconds(140471));
			List<string> typeNames = RequestHandler.GetDbObjectTypes().Select(t => t.Name).ToList();
			foreach (ActionType actionType in Enum.GetValues(typeof(ActionType)).Cast<ActionType>().OrderBy(a => a.ToString()))
			{
				ActionInfo.ActionPredicateNames predicates = ActionInfo.GetActionPredicates(actionType);
				string name = actionType.ToString();
				if (typeNames.Contains(name) || RequestHandler.typesByName.ContainsKey(name))
				{
					List<string> parts = new List<string>();
					// On and Off predicates that contain certain text are replaced by fixed
					// wording. Empty predicates are skipped and the rest are joined into one cell.
					if (!string.IsNullOrEmpty(predicates.On))
					{
						parts.Add(predicates.On.Contains(ResourceStrings.FromMilliseconds(140590)) ? ResourceStrings.FromMilliseconds(140605) : predicates.On);
					}
					if (!string.IsNullOrEmpty(predicates.Off))
					{
						parts.Add(predicates.Off.Contains(ResourceStrings.FromMilliseconds(140610)) ? ResourceStrings.FromMilliseconds(140627) : predicates.Off);
					}
					if (!string.IsNullOrEmpty(predicates.Toggle))
					{
						parts.Add(predicates.Toggle);
					}
					Write(sb, ResourceStrings.FromMilliseconds(140634), WebUtility.HtmlEncode(name), WebUtility.HtmlEncode(string.Join(ResourceStrings.FromMilliseconds(2954), parts)));
				}
			}
			Write(sb, ResourceStrings.FromMilliseconds(138965));
		}

		/// <summary>
		/// Four rows show whether each REST API license feature is present.
		/// </summary>
		private void AppendLicenseFeatures(StringBuilder sb)
		{
			Write(sb, ResourceStrings.FromMilliseconds(139669));
			bool hasApi = LicenseManager2.Instance.HasFeature(FeatureType.RestApi);
			Write(sb, ResourceStrings.FromMilliseconds(140701), hasApi ? ResourceStrings.FromMilliseconds(140811) : ResourceStrings.FromMilliseconds(140786));
			Write(sb, ResourceStrings.FromMilliseconds(140828), LicenseManager2.Instance.HasFeature(FeatureType.RestApiWrite) ? ResourceStrings.FromMilliseconds(140811) : ResourceStrings.FromMilliseconds(140786));
			Write(sb, ResourceStrings.FromMilliseconds(140915), LicenseManager2.Instance.HasFeature(FeatureType.RestApiControl) ? ResourceStrings.FromMilliseconds(140811) : ResourceStrings.FromMilliseconds(140786));
			// This row counts as present when either the basic RestApi feature or RestApiAdvanced
			// is licensed.
			Write(sb, ResourceStrings.FromMilliseconds(141006), hasApi || LicenseManager2.Instance.HasFeature(FeatureType.RestApiAdvanced) ? ResourceStrings.FromMilliseconds(140811) : ResourceStrings.FromMilliseconds(140786));
			Write(sb, ResourceStrings.FromMilliseconds(138965));
		}

		private void AppendVersionInfo(StringBuilder sb)
		{
			// Combines the application version, the product type description, this assembly's
			// version and the cached systemInfo into one HTML-encoded line.
			string version = string.Format(ResourceStrings.FromMilliseconds(141089), new object[]
			{
				IXLAVO.Util.Misc.GetApplicationVersionString(),
				IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription((Enum)LicenseManager2.Instance.ProductType),
				IXLAVO.Util.Misc.GetAssemblyVersionString(typeof(ReportHandler).Assembly),
				systemInfo
			});
			Write(sb, ResourceStrings.FromMilliseconds(1800), WebUtility.HtmlEncode(version));
		}

		/// <summary>
		/// Fixed help text with links to the EntityType and ModuleType enum pages; TypeLink gives
		/// enums the enum CSS class and a full-name target.
		/// </summary>
		private void AppendQueryHelp(StringBuilder sb)
		{
			Write(sb, ResourceStrings.FromMilliseconds(141124));
			Write(sb, ResourceStrings.FromMilliseconds(141312));
			Write(sb, ResourceStrings.FromMilliseconds(141427));
			Write(sb, ResourceStrings.FromMilliseconds(141446));
			Write(sb, ResourceStrings.FromMilliseconds(141586));
			Write(sb, ResourceStrings.FromMilliseconds(141726));
			Write(sb, ResourceStrings.FromMilliseconds(141866));
			Write(sb, ResourceStrings.FromMilliseconds(141941), TypeLink(typeof(EntityType)));
			Write(sb, ResourceStrings.FromMilliseconds(142034));
			Write(sb, ResourceStrings.FromMilliseconds(142312));
			Write(sb, ResourceStrings.FromMilliseconds(142500));
			Write(sb, ResourceStrings.FromMilliseconds(142680));
			Write(sb, ResourceStrings.FromMilliseconds(142749));
			Write(sb, ResourceStrings.FromMilliseconds(142909));
			Write(sb, ResourceStrings.FromMilliseconds(143069));
			Write(sb, ResourceStrings.FromMilliseconds(143229));
			Write(sb, ResourceStrings.FromMilliseconds(143248), TypeLink(typeof(ModuleType)));
			Write(sb, ResourceStrings.FromMilliseconds(143339));
			Write(sb, ResourceStrings.FromMilliseconds(143458));
		}

		private void AppendReviewTypes(StringBuilder sb)
		{
			// Review and its Transitions enum, shown in a table without ID columns.
			List<Type> types = new List<Type>
			{
				typeof(Review),
				typeof(ReviewBase.Transitions)
			};
			Write(sb, ResourceStrings.FromMilliseconds(143469));
			AppendTypeTable(sb, types.OrderBy(t => t.Name), false);
		}

		/// <summary>
		/// Splits the supported types into successive groups, removing each group before the next
		/// test. A type is thus listed once, under the first group it matches: global entities, LAN
		/// modules, controller entities, entity states, then the rest. Only the first three tables
		/// show IDs.
		/// </summary>
		private void AppendEntityLists(StringBuilder sb)
		{
			List<Type> entityTypes = RequestHandler.GetDbObjectTypes().Where(t => RequestHandler.IsSupportedType(t)).ToList();

			HashSet<Type> globalEntities = new HashSet<Type>(entityTypes.Where(t => t.IsSubclassOf(typeof(GlobalEntity))));
			entityTypes.RemoveAll(t => globalEntities.Contains(t));
			Write(sb, ResourceStrings.FromMilliseconds(143514));
			AppendTypeTable(sb, globalEntities.OrderBy(t => t.Name), true);

			HashSet<Type> lanModules = new HashSet<Type>(entityTypes.Where(t => t.IsSubclassOf(typeof(LANModuleBase))));
			entityTypes.RemoveAll(t => lanModules.Contains(t));
			Write(sb, ResourceStrings.FromMilliseconds(143581));
			AppendTypeTable(sb, lanModules.OrderBy(t => t.Name), true);

			HashSet<Type> controllerEntities = new HashSet<Type>(entityTypes.Where(t => typeof(IControllerEntity).IsAssignableFrom(t) || t.IsSubclassOf(typeof(ControllerEntity))));
			entityTypes.RemoveAll(t => controllerEntities.Contains(t));
			Write(sb, ResourceStrings.FromMilliseconds(143646));
			Write(sb, ResourceStrings.FromMilliseconds(143711));
			AppendTypeTable(sb, controllerEntities.OrderBy(t => t.Name), true);

			HashSet<Type> entityStates = new HashSet<Type>(entityTypes.Where(t => t.IsSubclassOf(typeof(EntityState))));
			entityTypes.RemoveAll(t => entityStates.Contains(t));
			Write(sb, ResourceStrings.FromMilliseconds(144043));
			AppendTypeTable(sb, entityStates.OrderBy(t => t.Name), false);

			Write(sb, ResourceStrings.FromMilliseconds(144086));
			AppendTypeTable(sb, entityTypes.OrderBy(t => t.Name), false);
		}

		/// <summary>
		/// Writes a header, with ID columns when showIds is set, then one row per type sorted by
		/// name whatever order the caller passes. Each row holds the display name and name,
		/// optionally the entity type and formatted ID, and a link.
		/// </summary>
		private void AppendTypeTable(StringBuilder sb, IEnumerable<Type> types, bool showIds = false)
		{
			Write(sb, ResourceStrings.FromMilliseconds(144135));
			if (showIds)
			{
				Write(sb, ResourceStrings.FromMilliseconds(144232));
			}
			Write(sb, ResourceStrings.FromMilliseconds(144293));
			Write(sb, ResourceStrings.FromMilliseconds(138954));
			foreach (Type type in types.OrderBy(t => t.Name))
			{
				Write(sb, ResourceStrings.FromMilliseconds(144330), WebUtility.HtmlEncode(ControllerIdAllocator.GetEntityDisplayName(type, true)), WebUtility.HtmlEncode(type.Name));
				if (showIds)
				{
					Write(sb, ResourceStrings.FromMilliseconds(138878), EntityManager.GetEntityType(type));
					Write(sb, ResourceStrings.FromMilliseconds(138878), FormatTypeId(type));
				}
				Write(sb, ResourceStrings.FromMilliseconds(138878), TypeLink(type));
				Write(sb, ResourceStrings.FromMilliseconds(138954));
			}
			Write(sb, ResourceStrings.FromMilliseconds(138965));
		}

		private string FormatTypeId(Type type)
		{
			return string.Format(ResourceStrings.FromMilliseconds(144387), EntityManager.GetEntityType(type));
		}

		/// <summary>
		/// The builder runs only when the placeholder is present, so unused sections are never
		/// built, and every occurrence receives the same generated text.
		/// </summary>
		private void ReplacePlaceholder(string placeholder, Action<StringBuilder> build, ref string html)
		{
			if (!html.Contains(placeholder))
			{
				return;
			}
			StringBuilder sb = new StringBuilder();
			build(sb);
			html = html.Replace(placeholder, sb.ToString());
		}

		private string LoadTemplate(string path)
		{
			// Turns the request path into a manifest resource name by substituting two substrings
			// and adding a fixed prefix.
			path = path.Replace(ResourceStrings.FromMilliseconds(144400), ResourceStrings.FromMilliseconds(126676));
			path = path.Replace(ResourceStrings.FromMilliseconds(144403), ResourceStrings.FromMilliseconds(126676));
			string content = "";
			using (Stream stream = GetType().Assembly.GetManifestResourceStream(ResourceStrings.FromMilliseconds(144406) + path))
			{
				if (stream == null)
				{
					// A missing resource is logged and yields an empty string, which
					// ProcessRequest treats as not found; an empty resource file looks the same.
					Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(144531), path);
					return "";
				}
				using (StreamReader reader = new StreamReader(stream))
				{
					content = reader.ReadToEnd();
				}
			}
			return content;
		}

		/// <summary>
		/// Without arguments, the text is appended literally, so braces in it are not parsed as
		/// format items; with arguments it goes through string.Format. Each call ends with a line
		/// terminator.
		/// </summary>
		private void Write(StringBuilder sb, string text, params object[] args)
		{
			if (args.Any())
			{
				sb.AppendLine(string.Format(text, args));
				return;
			}
			sb.AppendLine(text);
		}

		/// <summary>
		/// Flags that control AppendPropertyTable. All is 0xFFFF, which includes Brief, Expanded
		/// and Verbose.
		/// </summary>
		[Flags]
		private enum ReportOptions
		{
			None = 0,
			All = 0xFFFF,
			Brief = 1,
			Expanded = 2,
			Verbose = 4,
		}
	}
}
