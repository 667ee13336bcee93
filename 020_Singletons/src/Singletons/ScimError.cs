/*
 * Holds a SCIM error reply's scimType, detail and status as settable properties. Their lowercase
 * names give the exact serialized key names.
 */
namespace Singletons
{
    public class ScimError
    {
        private string scimTypeValue;
        private string detailValue;
        private int statusValue;

        public ScimError() { }

        public string scimType { get => scimTypeValue; set => scimTypeValue = value; }
        public string detail { get => detailValue; set => detailValue = value; }
        public int status { get => statusValue; set => statusValue = value; }
    }
}
