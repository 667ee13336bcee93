/*
 * Navigation groups form a tree, since each group can refer to a parent group, and a nested
 * enumeration lists the site, label and partition kinds.
 */
namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    public class NavigationGroupDto : DBObjectDto
    {
		public enum Types
		{
			Site,
			Label,
			Partition
		}
		public int ID { get; set; }
        public string Name { get; set; }
        public NavigationGroupDto Parent { get; set; }
    }
}
