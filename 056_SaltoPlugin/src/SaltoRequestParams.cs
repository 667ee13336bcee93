/*
 * Defines the parameter bodies that go inside a request's Params element, plus two more fixed-name
 * request envelopes and one response shape. Each parameter type derives from
 * SaltoRequestParamsClass, so it can be the type argument of SaltoRequestCall.
 */
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public class SaltoGetMobileKeyDataParams : SaltoRequestParamsClass
    {
        public SaltoGetMobileKeyDataParams() : base() { }

        public string ExtUserID { get; set; }
        public SaltoMobilePhoneStructure MobilePhoneStructure { get; set; }
    }

    public class SaltoMobilePhoneStructure
    {
        public SaltoMobilePhoneStructure()
        {

        }
        public string MobilePhoneID { get; set; }

        /// <summary>
        /// Get-only and always 0; XmlSerializer writes only public read/write properties, so this
        /// value does not appear in the output.
        /// </summary>
        public int DataType => 0; //More complicated classes we do not need to implement
    }

    public partial class SaltoGetDataSetRowsParams : SaltoRequestParamsClass
    {
        public SaltoGetDataSetRowsParams() : base() { }

        public string DBEntityName { get; set; }
        /// <summary>
        /// An int that defaults to 0 when it is not set.
        /// </summary>
        public int MaxRows { get; set; }
    }

    public class SaltoAssignNewMobileKeyParams : SaltoRequestParamsClass
    {
        public SaltoAssignNewMobileKeyParams() : base() { }

        public string ExtUserID { get; set; }
    }

    [XmlRoot("RequestCall")]
    public class SaltoAssignNewEncoderKeyRequest : SaltoRequestCall<SaltoAssignNewEncoderKeyParams>
    {
        public SaltoAssignNewEncoderKeyRequest() : base() { }
        /// <summary>
        /// As in the other requests, the empty setter keeps the name serializable while the fixed
        /// value wins.
        /// </summary>
        public override string RequestName { get => "AssignNewEncoderKey"; set { } }
    }

    public partial class SaltoAssignNewEncoderKeyParams : SaltoRequestParamsClass
    {
        public string ExtUserID { get; set; }

        public string EncoderID { get; set; }

        public int Timeout { get; set; }

        public int ReturnROMCode { get; set; }

        public int SkipKeyRemoval { get; set; }
    }

    /// <summary>
    /// Derives from SaltoParamsClass, not SaltoRequestParamsClass, so it cannot serve as the type
    /// argument of SaltoRequestCall.
    /// </summary>
    public class SaltoNewEncoderKeyResponse : SaltoParamsClass
    {
        public string ExtUserID { get; set; }
        public string ROMCode { get; set; }
    }

    [XmlRoot("RequestCall")]
    public class SaltoDeleteKeyRequest : SaltoRequestCall<SaltoDeleteKeyRequestParams>
    {
        public SaltoDeleteKeyRequest() : base() { }
        public override string RequestName { get => "DeleteKey"; set { } }
    }

    /// <summary>
    /// The key to delete is identified only by EncoderID.
    /// </summary>
    public class SaltoDeleteKeyRequestParams : SaltoRequestParamsClass
    {
        public string EncoderID { get; set; }
    }
}
