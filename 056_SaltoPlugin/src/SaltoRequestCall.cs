/*
 * Request envelopes serialized under a RequestCall element, carrying typed Params and a request
 * name that each concrete subclass fixes.
 */
using System.Xml.Serialization;

namespace SaltoPlugin
{
    [XmlType("RequestCall")]
    public abstract class SaltoRequestCall<T> where T : SaltoRequestParamsClass
    {
        protected SaltoRequestCall()
        {

        }

        public T Params { get; set; }

        public abstract string RequestName { get; set; }
    }

    /// <summary>
    /// Every concrete request uses the same root name, so the request type is told apart only by
    /// RequestName and Params.
    /// </summary>
    [XmlRoot("RequestCall")]
    public class SaltoGetDataSetRowsRequest : SaltoRequestCall<SaltoGetDataSetRowsParams>
    {
        public SaltoGetDataSetRowsRequest() : base() { }
        /// <summary>
        /// The empty setter lets XmlSerializer write this read/write property, while any value read
        /// back is discarded.
        /// </summary>
        public override string RequestName { get => "GetDataSetRows"; set { } }
    }

    [XmlRoot("RequestCall")]
    public class SaltoAssignNewMobileKeyRequest : SaltoRequestCall<SaltoAssignNewMobileKeyParams>
    {
        public SaltoAssignNewMobileKeyRequest() : base() { }
        public override string RequestName { get => "AssignNewMobileKey"; set { } }
    }
}
