/*
 * Pairs an entity type name with an ID of any type, and supplies a comparer that orders such pairs
 * by type name first, then by the ID's hash code.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects{
    public class EntityRef{
        public EntityRef(string type, object objID){
            EType = type;
            ID = objID;
        }
		
		public string EType{
			get;set;
		}
		
		public object ID{
			get;set;
		} 


        public class EntityRefComparer : IComparer<EntityRef>
        {
            public int Compare(EntityRef x, EntityRef y)
            {
                if (x.EType == y.EType){
					// Within one type, IDs are ordered by hash code: int IDs 3 and 7 sort 3 first,
					// since an int's hash is its own value.
					return x.ID.GetHashCode().CompareTo(y.ID.GetHashCode());
				}else{
					return x.EType.CompareTo(y.EType);
				}
            }
        }
    }
}
