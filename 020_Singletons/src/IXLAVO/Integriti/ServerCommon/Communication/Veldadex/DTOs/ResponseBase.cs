using System.Collections.Generic;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs
{
    /// <summary>
    /// Base for every reply of the elevator service: a result code (0 = success), its text and
    /// the validation errors behind a failure.
    /// </summary>
    public class ResponseBase
    {
        public int ResponseCode { get; set; }

        public string ResponseMessage { get; set; }

        public List<ValidationError> ValidationErrors { get; set; }
    }

    /// <summary>One validation failure reported by the service.</summary>
    public class ValidationError
    {
        public string PropertyName { get; set; }

        public string ErrorMessage { get; set; }

        public string AttemptedValue { get; set; }
    }

    /// <summary>
    /// T ties each request to its reply type, so the reply to parse is fixed by the request type
    /// alone.
    /// </summary>
    public abstract class RequestBase<T> where T : ResponseBase
    {
    }
}

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs
{
    /// <summary>Kinds of access right the service lists; the client filters on the profile kinds.</summary>
    public enum AccessRightTypeEnum
    {
        Profile,
        ProfileCollection,
        ProfileSuperCollection
    }
}
