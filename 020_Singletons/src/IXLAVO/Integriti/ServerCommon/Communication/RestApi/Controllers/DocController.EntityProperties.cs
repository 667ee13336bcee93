/*
 * Builds the help-page tables that document an entity type. One table lists the type's browsable
 * properties with their type, description, default value and read-only flag; another lists the
 * types that derive from it. It also builds anchor strings that point to other types' help.
 * GenerateEntityProperty walks the property descriptors, drops some through ShouldHideProperty,
 * and builds each row with GetDefaultValueDescription, GenerateTypeRefHTML and MakeHelpLink.
 * MakeHelpLink can also record its links in m_modelTypeHelpLinks or m_dbTypeHelpLinks, which then
 * gather links across calls on the same controller instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
	/// <summary>The REST API controller for Help APIs.</summary>
	public partial class DocController : EntityController
	{
		/// <summary>
		/// Appends to the page one property table for the type, with one row for each browsable
		/// property that ShouldHideProperty keeps.
		/// </summary>
		private void GenerateEntityProperty(SinglePageContent page, Type type, Type stateObjType)
		{
			// The flag is set to true, so the Editable column is always added, giving seven
			// columns.
			bool restrictSomeStuff = true;

			TableContent table = new TableContent("propertytable", "display-table font-normal");
			table.ColDefinitions.Add(new ColDefinition("Name", "width-300 text-bold"));
			table.ColDefinitions.Add(new ColDefinition("Type", "width-120"));
			// The three columns given remove-header-cls use a different header class from the
			// rest.
			ColDefinition removeColHdrCls = new ColDefinition("&nbsp;", "width-30");
			removeColHdrCls.HeaderClasses = "remove-header-cls";
			table.ColDefinitions.Add(removeColHdrCls);
			ColDefinition removeColDescCls = new ColDefinition("Description", "text-bold");
			removeColDescCls.HeaderClasses = "remove-header-cls";
			table.ColDefinitions.Add(removeColDescCls);
			ColDefinition removeColDefaultCls = new ColDefinition("&nbsp;", "width-30");
			removeColDefaultCls.HeaderClasses = "remove-header-cls";
			table.ColDefinitions.Add(removeColDefaultCls);
			if (restrictSomeStuff)
			{
				table.ColDefinitions.Add(new ColDefinition("Editable", "width-80"));
			}
			table.ColDefinitions.Add(new ColDefinition("Read-Only", "width-80"));

            // Needs a public parameterless constructor; the instance is used only to read property
            // values that stand in as defaults.
            var instance = Activator.CreateInstance(type);
            // Rows come out sorted by Category first, then by Name within each category.
            var ipdcs = TypeDescriptor.GetProperties(type).Cast<PropertyDescriptor>()
                .Where(o => o.IsBrowsable)
                .ToList()
                .OrderBy(o => o.Category)
                .ThenBy(o => o.Name);
			
			foreach (PropertyDescriptor ipdc in ipdcs)
			{
				// This is a copy of the display name, because ShouldHideProperty may add the
				// subset-only suffix to it through ref.
				string uiName = string.Format("{0}", ipdc.DisplayName);
				DBObjectPropertyDescriptor asPdc = ipdc as DBObjectPropertyDescriptor;
				// Descriptors that are not DBObjectPropertyDescriptor are never hidden.
				if (ShouldHideProperty(asPdc, stateObjType, ref uiName))
					continue;

				// Read-only properties show the read-only resource text in place of their
				// description; version and update notes are then added after it.
				string visLevel = SanitizeHtml(ipdc.IsReadOnly ? Resources.APIDocHelper.ReadOnly : ipdc.Description);
				VersionAttribute vla = ipdc.Attributes.OfType<VersionAttribute>().FirstOrDefault();
				if (vla != null)
				{
					visLevel += GetProtocolVersionDescription(vla.Version, !string.IsNullOrWhiteSpace(visLevel));
				}
				TitledDocAttribute versionAttribute = ipdc.Attributes.OfType<TitledDocAttribute>().FirstOrDefault();
				if (versionAttribute != null)
				{
					visLevel += GetUpdateDescription(versionAttribute.Title, versionAttribute.Description, true);
				}

				string defaultVal = GetDefaultValueDescription(instance, ipdc);
				string name = SanitizeHtml(ipdc.Name);
				string typeString = GenerateTypeRefHTML(type, ipdc, asPdc != null ? asPdc.ORMPropertyInfo : null, stateObjType);
				string componentLink;
				// The link to the declaring type is made only when the property is declared on a
				// type other than the one being documented.
				if (ipdc.ComponentType != type)
				{
					componentLink = MakeHelpLink(ipdc.ComponentType, null, false);
				}
				else
				{
					componentLink = "";
				}
				string uiNameString = SanitizeHtml(uiName);
				string categoryString = SanitizeHtml(ipdc.Category);
				TableRowOptions detailOptions = new TableRowOptions();
				detailOptions.IsReadOnly = ipdc.IsReadOnly;

				// Each row is an anonymous object; every field is passed through SanitizeHtml
				// except type, link and options.
				table.Rows.Add(new
				{
					name = name,
					type = typeString,
					link = componentLink,
					uiName = uiNameString,
					category = categoryString,
					val = visLevel,
					options = detailOptions,
					defaultValue = SanitizeHtml(defaultVal)
				});
			}

			page.Contents.Add(table);
		}

		/// <summary>
		/// Returns the description of a property's default value, or its current value on the instance.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <param name="pd">The property descriptor.</param>
		/// <returns></returns>
		[NonAction]
		private string GetDefaultValueDescription(object instance, PropertyDescriptor pd)
		{
			// Checks run in this order: an explicit Singletons.DescriptionAttribute, then excluded
			// kinds of property, then the live value.
			if (instance == null || pd == null)
			{
				return "";
			}

			var defaultValue = pd.Attributes.OfType<Singletons.DescriptionAttribute>().FirstOrDefault();
			if (defaultValue != null)
			{
				return defaultValue.Description;
			}

			// String implements IEnumerable, so a string property gives an empty default unless it
			// carries the attribute.
			if (typeof(IEnumerable).IsAssignableFrom(pd.PropertyType))
			{
				return "";
			}

			if (typeof(DateTimeOffset).IsAssignableFrom(pd.PropertyType) || typeof(DateTime).IsAssignableFrom(pd.PropertyType))
			{
				return "";
			}

			// On DBObject types, the state object property and the one named "Actions.ActionOfT`1"
			// never show a value.
			if (typeof(DBObject).IsAssignableFrom(pd.ComponentType))
			{
				if (pd.Name == Resources.APIDocHelper.StateObjText || pd.Name == "Actions.ActionOfT`1")
				{
					return "";
				}
			}

			// A null value gives an empty string rather than null.
			return pd.GetValue(instance)?.ToString() ?? "";
		}

		/// <summary>
		/// Adds a table of the types that derive from the passed in type.
		/// </summary>
		/// <param name="page">The page.</param>
		/// <param name="type">The type.</param>
		[NonAction]
		private void GenerateDerivedTypeLinks(SinglePageContent page, Type type)
		{
			var helpType = type;
			// Only the type's own assembly is searched; interfaces and abstract types that are
			// assignable are included, but the type itself is not.
			var types = helpType.Assembly.GetTypes().Where(o => o != helpType && helpType.IsAssignableFrom(o)).ToList();
			// No table is added when nothing derives from the type.
			if (types.Any())
			{
				TableContent table = new TableContent("popuptable11", "display-table");
				table.ColDefinitions.Add(new ColDefinition("Derived Types", "text-bold"));
				table.ColDefinitions.Add(new ColDefinition("Description", "width-300 text-bold"));
				table.ColDefinitions.Add(new ColDefinition("Detail", "text-center width-60"));
				foreach (Type derivedType in types.OrderBy(o => o.Name))
				{
					string helpLink = GetFriendlyTypeName(derivedType);
					table.Rows.Add(new
					{
						type = SanitizeHtml(helpLink),
						description = SanitizeHtml(derivedType.Name),
						details = MakeHelpLink(derivedType, null, false)
					});
				}

				page.Contents.Add(table);
			}
		}

		/// <summary>
		/// Make the help link.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="label">The label.</param>
		/// <param name="addToHelpLinks">Whether to record the link in the help links.</param>
		/// <returns></returns>
		[NonAction]
		public string MakeHelpLink(Type type, string label = null, bool addToHelpLinks = false)
		{
			// A null type gives an empty link.
			if (type == null)
			{
				return "";
			}

			if (label == null)
			{
				label = type.Name;
			}

			string href = type.Name;
			string cls = "color-blue font-italic";
			string codeCls = "dblue-code-text";
			bool isModel = false;
			// Types from the same assembly as GrantAccessActionOptions count as model types and
			// get the black code style.
			if (type.Assembly.FullName == typeof(GrantAccessActionOptions).Assembly.FullName)
			{
				isModel = true;
				cls = "color-blue black-code-text";
			}

			if (type.IsInterface)
			{
				codeCls = "chocolate-code-text";
			}

			// Interfaces, and types whose Name is not a key in m_validTypes, use the friendly type
			// name as href.
			if (type.IsInterface || !m_validTypes.ContainsKey(type.Name))
			{
				href = GetFriendlyTypeName(type);
			}

			string link = string.Concat(new string[] { "-html", cls, codeCls, "id", EncodeHref(href) });
			var formatLabel = SanitizeHtml(label);
			// Links are keyed by the full link string, so the first label recorded for a link is
			// kept and later ones are dropped.
			if (addToHelpLinks)
			{
				if (isModel && m_modelTypeHelpLinks != null)
				{
					if (!m_modelTypeHelpLinks.ContainsKey(link))
					{
						m_modelTypeHelpLinks.Add(link, new Link(link, formatLabel));
					}
				}
				else if (!isModel && m_dbTypeHelpLinks != null)
				{
					if (!m_dbTypeHelpLinks.ContainsKey(link))
					{
						m_dbTypeHelpLinks.Add(link, new Link(link, formatLabel));
					}
				}
			}

			return string.Format("#href {0}", link, formatLabel);
		}

		[NonAction]
		private bool ShouldHideProperty(DBObjectPropertyDescriptor dboPd, Type stateObjType, ref string uiName)
		{
			// Only DBObject descriptors can be hidden or renamed.
			if (dboPd == null)
			{
				return false;
			}

			PropertyInfo property = dboPd.PropertyInfo;

			if (property != null)
			{
				if (!IsAllowedLegacyProperty(property))
				{
					return true;
				}
			}

			// When no state object type is given, properties declared on EntityState are hidden.
			if (stateObjType == null)
			{
				if (dboPd.ComponentType == typeof(EntityState))
				{
					return true;
				}
			}

			// DVRChannelID on Operator doesn't exist
			if (typeof(Operator).IsAssignableFrom(dboPd.ComponentType))
			{
				// Both name forms are hidden on Operator and on every type derived from it.
				if (dboPd.Name == "DVRChannelID" || dboPd.Name == "DVRChannelID 1")
				{
					return true;
				}
			}

			bool propIsStateObj = false;
			if (dboPd.Name == Resources.APIDocHelper.StateObjText)
			{
				propIsStateObj = true;
			}

			// A property shown only in grids is still listed, but its display name gets the
			// subset-only suffix; the state object property is exempt.
			if (dboPd.Visibility == VisLevel.InGrid && !propIsStateObj)
			{
				uiName += Resources.APIDocHelper.SubsetOnly;
			}

			return false;
		}
	}
}
