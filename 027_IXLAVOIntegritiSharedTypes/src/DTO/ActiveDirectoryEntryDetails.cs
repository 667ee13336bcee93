/*
 * Holds one directory entry's name, distinguished name and parent distinguished name, plus an
 * optional RID and member count set through the second constructor. The UI properties are
 * read-only views: DistinguishedNameUI echoes DistinguishedName, and NumMembersUI hides the count
 * in one case. ToString returns the distinguished name.
 */
namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public class ActiveDirectoryEntryDetails
    {
        public ActiveDirectoryEntryDetails(string name, string distinguishedName, string parentDN)
        {
            Name = name;
            DistinguishedName = distinguishedName;

            ParentDN = parentDN;
        }

        public ActiveDirectoryEntryDetails(string name, string distinguishedName, string rid, string parentDN, int numMembers) :
            this(name, distinguishedName, parentDN)
        {
            RID = rid;
            NumMembers = numMembers;
        }

        public string Name { get; set; }
        public string DistinguishedName { get; set; }
        public string DistinguishedNameUI { get { return DistinguishedName; } }


        public string ParentDN { get; set; }

        public string RID { get; set; }
        public int NumMembers { get; set; }
        public string NumMembersUI
        {
            get
            {
                // Example: NumMembers 0 with a null RID gives "", but NumMembers 0 with a RID set
                // gives "0". An entry with a non-empty RID therefore shows its count even when
                // that count is zero.
                if (NumMembers <= 0 && string.IsNullOrEmpty(RID))
                    return "";
                else
                    return NumMembers.ToString();
            }
        }
        public int Order { get; set; }

        public override string ToString()
        {
            return DistinguishedName;
        }
    }
}
