/*
 * Builds a documentation page that lists every value of an enum type, looked up by its full name
 * in the loaded assemblies, and returns it as camel-cased, indented JSON. One table row is built
 * per enum member, holding its integer code, its name, and a description with an optional protocol
 * version note. Two specific enums get one extra column each. If no type matches, the page holds
 * only an HTML message naming the lookup that failed.
 */
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
	public partial class DocController : EntityController
	{
		public async Task<IHttpActionResult> GetLookups(string enumName)
		{
			SinglePageContent value = new SinglePageContent("JSON Lookups", "");
			StringBuilder stringBuilder = new StringBuilder();
			JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
			CamelCasePropertyNamesContractResolver value2 = new CamelCasePropertyNamesContractResolver();
			jsonSerializerSettings.ContractResolver = value2;
			jsonSerializerSettings.Formatting = Formatting.Indented;
			// Each loaded assembly is asked for the exact full name. The first non-null result in
			// the domain's assembly order wins, so a name defined in several assemblies resolves
			// to whichever assembly comes first.
			Type type = ((IEnumerable<Assembly>)AppDomain.CurrentDomain.GetAssemblies()).Select((Assembly a) => a.GetType(enumName)).Where((Type t) => t != null).FirstOrDefault<Type>();
			if (type == (Type)null)
			{
				// The requested name comes from the caller and is echoed into HTML content, so it
				// is encoded before it is inserted.
				stringBuilder.AppendFormat("Could not find Lookup {0}", WebUtility.HtmlEncode(enumName));
				value.AddContent(new HtmlContent
				{
					Content = stringBuilder.ToString()
				});
				return ResponseMessage(BuildStatusResponse(JsonConvert.SerializeObject((object)value, jsonSerializerSettings)));
			}

			TableContent tableContent = new TableContent("Flags in " + type.FullName.ToHtmlWithBreakPoints(), "Description");
			// The first argument of each column definition is the key that every row dictionary
			// below must use, such as "TypeCode".
			tableContent.ColDefinitions.Add(new ColDefinition("TypeCode", "TypeCode"));
			tableContent.ColDefinitions.Add(new ColDefinition("Description", "Description"));
			tableContent.ColDefinitions.Add(new ColDefinition("Unique Integriti ID (UIID)", "UIID"));
			if (type.Equals(typeof(Transitions)))
			{
				tableContent.ColDefinitions.Add(new ColDefinition("name", "Name"));
			}
			else if (type.Equals(typeof(EntityType)))
			{
				tableContent.ColDefinitions.Add(new ColDefinition("iconurl", "Icon URL"));
			}
			foreach (object value3 in Enum.GetValues(type))
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary["TypeCode"] = Convert.ToInt32(value3);
				dictionary["Description"] = value3.ToString();
				string description = IXLAVO.Util.EnumDescriptionExtensions.GetEnumDescription((Enum)value3);
				VersionAttribute versionAttribute = type.GetField(value3.ToString()).GetCustomAttribute<VersionAttribute>(false);
				if (versionAttribute != null)
				{
					// The second argument is true only when the enum member already has
					// description text.
					description += GetProtocolVersionDescription(versionAttribute.Version, !string.IsNullOrEmpty(description));
				}
				dictionary["Unique Integriti ID (UIID)"] = description;
				if (type.Equals(typeof(Transitions)))
				{
					dictionary["name"] = GetTransitionName((Transitions)value3);
				}
				else if (type.Equals(typeof(EntityType)))
				{
					EntityManager.Entry entry = EntityManager.GetEntityInfo((EntityType)value3);
					// An entity with no registry entry, or with no icon, gets an empty string, so
					// the icon column is still present in every row.
					Type iconType = ((entry == null) ? null : entry.Icon);
					string value4 = "";
					if (iconType != null)
					{
						value4 = DbIconsHelper.GetIconUrl(this, iconType, null, false);
					}
					dictionary["iconurl"] = value4;
				}
				tableContent.Rows.Add(dictionary);
			}
			value.AddContent(tableContent);
			HttpResponseMessage result2 = BuildStatusResponse(JsonConvert.SerializeObject((object)value, jsonSerializerSettings));
			return ResponseMessage(result2);
		}
	}
}
