/*
 * Holds an account's distinguished name and RID as a mutable pair, both set by the constructor and
 * changeable afterwards.
 */
namespace Singletons
{
    public class AccountIdentity
        {
        string distinguishedName;
        string rid;

        public AccountIdentity(string distinguishedName, string rid)
        {
        DistinguishedName = distinguishedName;
            RID = rid;
        }

        public string DistinguishedName { get { return distinguishedName; } set { distinguishedName = value; } }
        public string RID { get { return rid; } set { rid = value; } }
    }
}
