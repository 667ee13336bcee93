/*
 * Builds one exception message from a response's code, message, errors and warnings. BuildMessage
 * formats the code and message, joins each error and warning into text through DescribeErrorCode,
 * and the constructor hands the result to the base Exception.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;

namespace Singletons;

public class ResponseException : Exception
{
    public ResponseException(ResponseBase response) : base(BuildMessage(response))
    {
    }

    public static string BuildMessage(ResponseBase response)
    {
        var text = string.Format(ResourceStrings.FromMilliseconds(253686), response.ResponseCode, response.Message);
        // Null or empty Errors gives null, which string.Concat treats as empty. A missing Context
        // uses the same fallback text for both name and value.
        var text2 = (response.Errors != null && response.Errors.Any()) ? string.Join(ResourceStrings.FromMilliseconds(5261), response.Errors.Select((IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.Error error) => string.Concat(ResourceStrings.FromMilliseconds(178920), DescribeErrorCode(error.Code), ResourceStrings.FromMilliseconds(297742), error.Context?.Name ?? ResourceStrings.FromMilliseconds(117746), ResourceStrings.FromMilliseconds(297775), error.Context?.Value ?? ResourceStrings.FromMilliseconds(117746)))) : null;
        // Warnings are formatted exactly like errors, with a different leading text for each
        // entry.
        var text3 = (response.Warnings != null && response.Warnings.Any()) ? string.Join(ResourceStrings.FromMilliseconds(5261), response.Warnings.Select((IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.Warning warning) => string.Concat(ResourceStrings.FromMilliseconds(297792), DescribeErrorCode(warning.Code), ResourceStrings.FromMilliseconds(297742), warning.Context?.Name ?? ResourceStrings.FromMilliseconds(117746), ResourceStrings.FromMilliseconds(297775), warning.Context?.Value ?? ResourceStrings.FromMilliseconds(117746)))) : null;
        // Both separator strings are always added, even when the error or warning part is null.
        return string.Concat(text, ResourceStrings.FromMilliseconds(253807), text2, ResourceStrings.FromMilliseconds(253828), text3);
    }

    public static string DescribeErrorCode(string code)
    {
        int value;
        // Codes that are not integers, such as "abc", skip the enum lookup.
        if (!int.TryParse(code, out value))
        {
            return string.Concat(ResourceStrings.FromMilliseconds(253853), code, ResourceStrings.FromMilliseconds(11049));
        }
        // Numeric codes with no matching VeldadexErrorCode member get their own label.
        if (!Enum.IsDefined(typeof(VeldadexErrorCode), value))
        {
            return string.Concat(ResourceStrings.FromMilliseconds(253872), code, ResourceStrings.FromMilliseconds(11049));
        }
        // Known codes show the enum member name followed by the raw code text.
        return string.Concat(((VeldadexErrorCode)value).ToString(), ResourceStrings.FromMilliseconds(118213), code, ResourceStrings.FromMilliseconds(11049));
    }
}
