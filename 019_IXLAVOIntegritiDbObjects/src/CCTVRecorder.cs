/*
 * Defines an integrated system that reports Recorder as its own device type and Camera as the
 * default type for its child devices.
 */
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Represents a CCTV Recorder System
    /// </summary>
    [EntityDisplayName("CCTV System", "CCTV Systems")]
    [Union]
    [TypeId(IntegratedDeviceType.Recorder)]
    public class CCTVRecorder : IntegratedSystem
    {

        public CCTVRecorder() : base()
        {
        }

        /// <summary>
        /// Returns Recorder, the same value given in the class's TypeId attribute.
        /// </summary>
        protected override IntegratedDeviceType Type => IntegratedDeviceType.Recorder;

        /// <summary>
        /// Overrides the base value so this system's default child type is Camera.
        /// </summary>
        public override IntegratedDeviceType DefaultChildType => IntegratedDeviceType.Camera;

    }
}
