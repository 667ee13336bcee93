/*
 * Wraps a failed Veldadex response as an exception carrying an integer error code. One constructor
 * takes the code from the response and builds its message from a resource string, one response
 * value and that code. When the response lists validation errors, it appends a resource separator
 * and the rendered errors. The other constructor takes a code and message directly.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;
namespace Singletons
{
    public class VeldadexResponseException : System.Exception
    {
        private readonly int errorCode;
        public VeldadexResponseException(IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.ResponseBase response) : base(BuildMessage(response))
        {
            errorCode = ResponseCodeReader.Invoke(response);
        }
        public VeldadexResponseException(int errorCode, string message) : base(message)
        {
            this.errorCode = errorCode;
        }
        public int ErrorCode
        {
            get
            {
                return errorCode;
            }
        }
        private static string BuildMessage(IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.ResponseBase response)
        {
            string message = Sentinel1112.Call(ResourceStrings.FromMilliseconds(170422), Holder111.Invoke(response), ResponseCodeReader.Invoke(response));

            // The null test comes first, so SingletonHolder815 only reads a count from an existing
            // error list. A null or empty list returns the base message alone.
            if (SingletonHolder00510.Invoke(response) == null || SingletonHolder815.Invoke(SingletonHolder00510.Invoke(response)) == 0)
            {
                return message;
            }

            // Each validation error becomes one string of three error values interleaved with
            // resource strings, and SingletonHolder0947 combines those strings using another
            // resource string.
            string errors = SingletonHolder0947.Call(ResourceStrings.FromMilliseconds(170441), System.Linq.Enumerable.Select<IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.ValidationError, string>(SingletonHolder00510.Invoke(response), (IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.ValidationError error) => ValueHolder84.Call(new string[] {
            SingletonHolder212.Invoke(error), ResourceStrings.FromMilliseconds(162190),
            SingletonHolder0759.Invoke(error), ResourceStrings.FromMilliseconds(118213),
            SelfInstanceHolder005.Invoke(error), ResourceStrings.FromMilliseconds(11049)
            }
            )));
            return TokenHolder084.Call(message, ResourceStrings.FromMilliseconds(170446), errors);
        }
    }
}
