/*
 * Wraps a named request or its reply: the base carries an optional SaltoException, and the generic
 * subclasses add typed Params, both serializing under the XML type name RequestResponse.
 */
using System.Xml.Serialization;

namespace SaltoPlugin
{
    public class SaltoParamsClass { }

    public abstract class SaltoRequestResponse
    {
        protected SaltoRequestResponse() { }

        [XmlIgnore]
        public bool HasException => this.Exception != null;

        public SaltoException Exception { get; set; }

        public string RequestName { get; set; }
    }

    /// <summary>
    /// Params type for requests that carry no parameters.
    /// </summary>
    public class SaltoEmptyRequestResponse : SaltoParamsClass { }

    [XmlType(TypeName = "RequestResponse")]
    public class SaltoGenericRequestResponse<T> : SaltoRequestResponse where T : SaltoParamsClass
    {
        public T Params { get; set; }
    }

    [XmlType(TypeName = "RequestResponse")]
    public class SaltoReadRequestResponse<T> : SaltoRequestResponse where T : SaltoReadResponse
    {
        public T Params { get; set; }
    }
}
