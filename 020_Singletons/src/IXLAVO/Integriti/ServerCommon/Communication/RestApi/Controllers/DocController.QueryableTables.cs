/*
 * Builds content for the API documentation pages: query parameter descriptors taken from a type's
 * properties, and tables that list queryable types. GenerateQueryParams creates an instance of the
 * type so that each property's initial value becomes the pre-filled value. It also maps each
 * property's type to a text, select or number input. The two table methods share one five-column
 * layout sorted by name and fill it from GenerateTableRows, either for a single category or merged
 * across four categories with duplicate rows removed.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using Singletons;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Web.Http;
using static IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator.QueryParam;
using static IXLAVO.Util.Numeric;
using Types = IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator.QueryParam.Types;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    public partial class DocController : EntityController
    {
        [NonAction]
        private List<QueryParam> GenerateQueryParams(Type type)
        {
            // A default instance is needed so each property's initial value can be read; a type
            // without a usable parameterless constructor makes this call throw before the null
            // check is reached.
            var param = Activator.CreateInstance(type);
            if (param == null)
            {
                return null;
            }

            var ret = new List<QueryParam>();
            // Properties carrying DerivedPropertyAttribute are filtered out here, so they never
            // appear as query parameters.
            foreach (PropertyDescriptor element in TypeDescriptor.GetProperties(type).Cast<PropertyDescriptor>().Where(x => x.Attributes.Cast<object>().FirstOrDefault(a => a is DerivedPropertyAttribute) == null).ToList())
            {
                var value = element.GetValue(param);
                string value_str = value?.ToString();

                // A null initial value becomes an empty string, so neither Value nor DefaultValue
                // is ever null.
                if (value_str == null)
                    value_str = "";

                QueryParam queryParam = new QueryParam();

                queryParam.Key = (element.Name);
                queryParam.Value = (value_str);
                queryParam.DefaultValue = (value_str);
                var description = (element.Description);
                var versionAttribute = element.Attributes.OfType<VersionAttribute>().FirstOrDefault();
                if (versionAttribute != null)
                {
                    // The second argument tells the helper whether any description text already
                    // precedes it; for a property with an empty description it receives false.
                    description += GetProtocolVersionDescription(versionAttribute.Version, !string.IsNullOrEmpty(description));
                }
                queryParam.Description = (description);
                queryParam.Selected = false;
                // Text is the fallback. The checks below are exclusive and only the first match
                // overrides it: a bool property becomes a Select with the two true/false strings,
                // while a string property stays Text.
                queryParam.Type = Types.Text;

                if (element.PropertyType.IsEnum)
                {
                    queryParam.Type = Types.Select;
                    queryParam.Options = new List<string>();
                    // Options follow the order Enum.GetValues returns, which is sorted by
                    // underlying value, so an enum declared as B = 2, A = 1 lists A before B.
                    foreach (var item in (Enum.GetValues(element.PropertyType)))
                    {
                        queryParam.Options.Add(item.ToString());
                    }
                }
                else if (element.PropertyType == typeof(bool))
                {
                    queryParam.Type = Types.Select;
                    var options = new List<string>();
                    options.Add(Strings.True);
                    options.Add(Strings.False);
                    queryParam.Options = options;
                }
                else if (IsNumericType(element.PropertyType))
                {
                    queryParam.Type = Types.Number;
                }


                ret.Add(queryParam);
            }

            return ret;
        }

        private void GenerateQueryableTableForAllCategories(SinglePageContent page, int apiV)
        {
            var table = new TableContent(Strings.Types, Strings.Name);
            table.SortBy = Strings.Name;
            table.ColDefinitions.Add(new ColDefinition(Strings.Types, Strings.DownloadCSV));
            table.ColDefinitions.Add(new ColDefinition(Strings.Name, Strings.Name));
            table.ColDefinitions.Add(new ColDefinition(Strings.DisplayName, Strings.DisplayName));
            table.ColDefinitions.Add(new ColDefinition(Strings.Permission, Strings.Permission));
            table.ColDefinitions.Add(new ColDefinition(Strings.Info, Strings.Info));

            var rows = GenerateTableRows(ApiCategories.ApiCategory.Core, apiV).Values.ToList();
            rows.AddRange(GenerateTableRows(ApiCategories.ApiCategory.DeviceDriver, apiV).Values.ToList());
            rows.AddRange(GenerateTableRows(ApiCategories.ApiCategory.Integration, apiV).Values.ToList());
            rows.AddRange(GenerateTableRows(ApiCategories.ApiCategory.Music, apiV).Values.ToList());

            // Rows are grouped on their four displayed fields and only the first row of each group
            // is kept. A type returned by both Core and Integration therefore shows once, taken
            // from Core because the categories were appended in that order.
            table.Rows = rows.GroupBy(r => new { r.Name, r.DisplayName, r.Permission, r.Info }).Select(g => g.First()).ToList<object>();
            page.AddContent(table);
        }

        private void GenerateQueryableTable(SinglePageContent page, ApiCategories.ApiCategory apiCatagory)
        {
            var table = new TableContent(Strings.Types, Strings.Name);
            table.SortBy = Strings.Name;
            table.ColDefinitions.Add(new ColDefinition(Strings.Types, Strings.DownloadCSV));
            table.ColDefinitions.Add(new ColDefinition(Strings.Name, Strings.Name));
            table.ColDefinitions.Add(new ColDefinition(Strings.DisplayName, Strings.DisplayName));
            table.ColDefinitions.Add(new ColDefinition(Strings.Permission, Strings.Permission));
            table.ColDefinitions.Add(new ColDefinition(Strings.Info, Strings.Info));

            // Passes 0 as the version argument, whereas the all-categories table passes the
            // caller's apiV.
            var products = GenerateTableRows(apiCatagory, 0);
            table.Rows = products.Values.ToList<object>();
            page.AddContent(table);
        }
    }
}
