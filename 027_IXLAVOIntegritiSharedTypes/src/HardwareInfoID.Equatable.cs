/*
 * Identifies a hardware item by numeric id and kind, with value equality on both fields and a
 * readable ToString. Equals(object) accepts only the exact same runtime type, then defers to the
 * typed Equals, and GetHashCode scales the id by a factor picked by kind, so equal values always
 * hash alike.
 */
using IXLAVO.Integriti.DbObjects;
using System;
using System.ComponentModel;

namespace IXLAVO.Integriti.SharedTypes
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class HardwareInfoID : IEquatable<HardwareInfoID>
    {
        public int ID { get; set; }
        public HardwareInfoType Type { get; set; }
        public override string ToString()
        {
            return string.Format("HardwareInfoID ID={0}, Type={1}", ID, Type);
        }

        // override object.Equals
        public override bool Equals(object obj)
        {
            //
            // See the full list of guidelines at
            //   http://go.microsoft.com/fwlink/?LinkID=85237
            // and also the guidance for operator== at
            //   http://go.microsoft.com/fwlink/?LinkId=85238
            //

            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            return Equals((HardwareInfoID)obj);
        }

        // override object.GetHashCode
        public override int GetHashCode()
        {
            // Example: ID 7 hashes to 7 for None, 70 for Controller, 140 for LANModule, 210 for
            // UnibusModule and 280 for ThirdPartyController; any other kind, such as IO or Output,
            // keeps 7.
            int hashResult = ID;

            switch (Type)
            {
                case HardwareInfoType.None: 
                    break;
                case HardwareInfoType.Controller:
                    hashResult = hashResult * 10; 
                    break;
                case HardwareInfoType.LANModule:
                    hashResult = hashResult * 20; 
                    break;
                case HardwareInfoType.UnibusModule:
                    hashResult = hashResult * 30; 
                    break;
                case HardwareInfoType.ThirdPartyController:
                    hashResult = hashResult * 40; 
                    break;
                default:
                    break;
            }

            return hashResult;
        }


        #region IEquatable<HardwareInfoID> Members

        public bool Equals(HardwareInfoID other)
        {
            // A null other is never equal; enum comparison uses the numeric value, so an alias
            // such as Panel equals Controller.
            return other != null && ID == other.ID && Type == other.Type;
        }

        #endregion
    }
}
