using System.Collections.Generic;
using IXLAVO.Integriti.Integration.IntegritiInterface;

namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// Treats two scan data properties as equal when they share a ScanApID and a Name, whatever
    /// their other members hold.
    /// </summary>
    public class ScanDataPropertyComparer : IEqualityComparer<ScanIdDataPropertyInfo>
    {
        public bool Equals(ScanIdDataPropertyInfo x, ScanIdDataPropertyInfo y)
        {
            //Check whether the compared objects reference the same data.
            if (ReferenceEquals(x, y))
                return true;

            //Check whether any of the compared objects is null.
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return false;

            //Check whether the data field properties are equal.
            return x.ScanApID == y.ScanApID && x.PropertyName == y.PropertyName;
        }

        /// <summary>
        /// The hash uses only the two members that Equals compares, so equal items always hash
        /// alike. Null members count as 0.
        /// </summary>
        public int GetHashCode(ScanIdDataPropertyInfo obj)
        {
            //Check whether the object is null
            if (ReferenceEquals(obj, null)) return 0;

            //Get hash code for the data field if it is not null.
            int hashPropertyName = obj.PropertyName == null ? 0 : obj.PropertyName.GetHashCode();

            //Get hash code for the scan ap id if it is not null.
            int hashScanApID = obj.ScanApID == null ? 0 : obj.ScanApID.GetHashCode();

            //Calculate the hash code for the data property.
            return hashPropertyName ^ hashScanApID;
        }
    }

}
