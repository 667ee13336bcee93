/*
 * Builds the rows of an API documentation table for one category, one row per type, and offers a
 * helper that appends text to a response builder. GenerateTableRows walks the category's Get,
 * Delete, Put and Post permission entries in that order, each sorted by type name. Each type gets
 * a single row, keyed by its Type, and later operations that name the type add their text to that
 * row's Permission string.
 */
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;
using Microsoft.Web.Http;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
  public partial class DocController : EntityController
  {
    /// <summary>
    /// apiV of 0 turns off version filtering; otherwise an entry is used only when its
    /// ProtocolVersion passes IsBetweenInc(1, apiV). For example, with apiV 3, a Get entry at
    /// version 5 gets no row, but with apiV 0 it does.
    /// </summary>
    private Dictionary<Type, QueryableTypeRow> GenerateTableRows(ApiCategories.ApiCategory apiCatagory, int apiV)
    {
      Dictionary<Type, QueryableTypeRow> result = new Dictionary<Type, QueryableTypeRow>();
      // A type listed under both Query and Delete keeps one row, with the Delete text appended.
      foreach (ApiCategories.PermissionEntry j in ApiCategories.GetMembers(apiCatagory, ApiCategories.AccessOperation.Get).OrderBy(p => p.Type.Name))
        if (j.ProtocolVersion.IsBetweenInc(1, apiV) || apiV == 0)
          result.Add(j.Type, new QueryableTypeRow(j.Type, String.Format(ResourceStrings.Get(240671), j.ProtocolVersion), ApiHelpGenerator.GetLegacyOrDynamicText(this, j.Type, "Description")));
      foreach (ApiCategories.PermissionEntry j in ApiCategories.GetMembers(apiCatagory, ApiCategories.AccessOperation.Delete).OrderBy(p => p.Type.Name))
        if (j.ProtocolVersion.IsBetweenInc(1, apiV) || apiV == 0)
          if (result.TryGetValue(j.Type, out QueryableTypeRow d))
            d.Permission += String.Format(ResourceStrings.Get(240698), j.ProtocolVersion);
          else
            result.Add(j.Type, new QueryableTypeRow(j.Type, String.Format(ResourceStrings.Get(240698), j.ProtocolVersion), ApiHelpGenerator.GetLegacyOrDynamicText(this, j.Type, "Description")));
      // For Put and Post, the version check applies only when a new row is created: an existing
      // row gets the appended text whatever the entry's version. Appended text and new-row text
      // come from different resource strings.
      foreach (ApiCategories.PermissionEntry j in ApiCategories.GetMembers(apiCatagory, ApiCategories.AccessOperation.Put).OrderBy(p => p.Type.Name))
      {
        if (result.TryGetValue(j.Type, out QueryableTypeRow r))
          r.Permission += String.Format(ResourceStrings.Get(240741), j.ProtocolVersion);
        else if (j.ProtocolVersion.IsBetweenInc(1, apiV) || apiV == 0)
          result.Add(j.Type, new QueryableTypeRow(j.Type, String.Format(ResourceStrings.Get(240774), j.ProtocolVersion), ApiHelpGenerator.GetLegacyOrDynamicText(this, j.Type, "Description")));
      }
      foreach (ApiCategories.PermissionEntry j in ApiCategories.GetMembers(apiCatagory, ApiCategories.AccessOperation.Post).OrderBy(p => p.Type.Name))
      {
        if (result.TryGetValue(j.Type, out QueryableTypeRow r))
          r.Permission += String.Format(ResourceStrings.Get(240803), j.ProtocolVersion);
        else if (j.ProtocolVersion.IsBetweenInc(1, apiV) || apiV == 0)
          result.Add(j.Type, new QueryableTypeRow(j.Type, String.Format(ResourceStrings.Get(240838), j.ProtocolVersion), ApiHelpGenerator.GetLegacyOrDynamicText(this, j.Type, "Description")));
      }

      return result;
    }

    [Route("dbtypeinfo/{typeName}")]
    [HttpGet, ApiKeyAuthorizationFilter(AllowedContentType = ApiKeyAuthorizationFilter.AllowedContentTypes.Json, IsApiKeyRequired = false)]
    public async Task<IHttpActionResult> DBTypeInfo(string typeName)
    {
      return null;
    }

    [Route("dbenuminfo/{enumName}")]
    [HttpGet, ApiKeyAuthorizationFilter(AllowedContentType = ApiKeyAuthorizationFilter.AllowedContentTypes.Json, IsApiKeyRequired = false)]
    public async Task<IHttpActionResult> DBEnumInfo(string enumName)
    {
      return null;
    }

    [NonAction]
    private void AddToResponse(StringBuilder sb, string content, params object[] args)
    {
      // With no args, content is appended verbatim, so braces in it are not read as format
      // placeholders; with args, String.Format fills them from args.
      if (args.Any())
        sb.Append(String.Format(content, args));
      else
        sb.Append(content);
    }
  }
}
