/*
 * Describes EkoTek hardware that is known by hardware and serial number but not yet associated.
 * Each concrete subclass fixes PairType to its kind: repeaters return Repeater and pager fobs
 * return PagerFob. The subclasses are serializable and are kept in lists by EkoTekServiceData.
 */
using System;
using System.Xml.Serialization;
using App.Mqtt;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;

namespace App.Mqtt
{
    public abstract class UnassociatedHardware
    {
        public abstract EkoTekHardwareType PairType { get; }

        public String HardwareNo { get; set; }
        public String SerialNo { get; set; }
        public String Name { get; set; }
    }
}

namespace IXLAVO.Integriti.Common.Communication
{
    [Serializable()]
    public class EkoTekUnassociatedRepeater : UnassociatedHardware
    {
        public EkoTekUnassociatedRepeater() { }
        public override EkoTekHardwareType PairType
        {
            get { return EkoTekHardwareType.Repeater; }
        }
    }
    [Serializable()]
    public class EkoTekUnassociatedPagerFob : UnassociatedHardware
    {
        public EkoTekUnassociatedPagerFob() { }
        public override EkoTekHardwareType PairType
        {
            get { return EkoTekHardwareType.PagerFob; }
        }

    }
}
