using System;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    /// <summary>
    /// Outcome of IDataServices.SafeGetObject: the object, or why there is none. The callers name
    /// each outcome (and the outcome property) in more than one way; the names are joined here.
    /// </summary>
    [Serializable]
    public class GetObjectResult
    {
        public enum ResultTypes
        {
            Fine,
            MissingObject,
            NoAccess,
            Success = Fine,
            Found = Fine,
            ObjectNotFound = MissingObject,
            NotFound = MissingObject,
            NoPermission = NoAccess
        }

        public ResultTypes Result { get; set; }

        public ResultTypes ResultType
        {
            get => Result;
            set => Result = value;
        }

        public object Object { get; set; }
    }
}
