/*
 * Wraps a licence plate detection in a LicensePlateDetectedDetails record and routes it by
 * monitoring mode. Every overload funnels into the four-argument LicensePlateRecognised. Disabled
 * drops the detection, and ReviewOnly only logs it. Smart first offers the detection to the LPR
 * interface, choosing the richest call the interface supports, and logs it only when that call
 * returns false.
 */
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;

namespace IXLAVO.Integration.Util
{
    public static class LicensePlateRecognition
    {
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum LPRMonitoringType
        {
            /// <summary>
            /// Log license plate and run rules.
            /// </summary>
            [IRDescription("Smart LPR")]
            Smart,
            /// <summary>
            /// Log license plate but do not run rules.
            /// </summary>
            [IRDescription("Review Only")]
            ReviewOnly,
            /// <summary>
            /// Ignore license plate detections
            /// </summary>
            [IRDescription("Disabled")]
            Disabled
        }

        /// <summary>
        /// Snapshot is not set here, so the details carry its default value; use the next overload
        /// to pass one.
        /// </summary>
        public static void LicensePlateRecognised(LoggingOracle loggingOracle, ILicencePlateRecognitionInterface lprInterface, LPRMonitoringType monitoringType, DeviceInfo camera, string plate, DateTimeOffset detectedDateTime)
        {
            var details = new LicensePlateDetectedDetails();
            details.Camera = camera;
            details.DetectedDateTime = detectedDateTime;
            details.Plate = plate;

            LicensePlateRecognised(loggingOracle, lprInterface, monitoringType, details);
        }

        public static void LicensePlateRecognised(LoggingOracle loggingOracle, ILicencePlateRecognitionInterface lprInterface, LPRMonitoringType monitoringType, DeviceInfo camera, string plate, DateTimeOffset detectedDateTime, EventSnapshot snapshot)
        {
            var details = new LicensePlateDetectedDetails();
            details.Camera = camera;
            details.DetectedDateTime = detectedDateTime;
            details.Plate = plate;
            details.Snapshot = snapshot;

            LicensePlateRecognised(loggingOracle, lprInterface, monitoringType, details);
        }

        /// <summary>
        /// With no mode given, Smart is used, so the interface is tried before logging.
        /// </summary>
        public static void LicensePlateRecognised(LoggingOracle loggingOracle, ILicencePlateRecognitionInterface lprInterface, LicensePlateDetectedDetails details)
        {
            LicensePlateRecognised(loggingOracle, lprInterface, LPRMonitoringType.Smart, details);
        }

        public static void LicensePlateRecognised(LoggingOracle loggingOracle, ILicencePlateRecognitionInterface lprInterface, LPRMonitoringType monitoringType, LicensePlateDetectedDetails details)
        {
            // A disabled detection is neither handed to the interface nor logged.
            if (monitoringType == LPRMonitoringType.Disabled)
            {
                return;
            }
            else if (monitoringType == LPRMonitoringType.Smart)
            {
                // If we can send details with the full detail do so.
                if (lprInterface is ILicencePlateRecognitionInterfaceWithDetails interfaceDetails)
                {
                    // Only one interface call is ever made, because the type checks form an
                    // else-if chain. An interface that takes full details is never sent the
                    // snapshot or the plain call, even when this call returns false.
                    if (interfaceDetails.LicencePlateRecognised(details))
                    {
                        return;
                    }
                }
                // If the interface has LPR and snapshot but it has not failed with more details so just pass this along
                else if (lprInterface is ILicencePlateRecognitionWithSnapshotInterface interfaceWithSnapshot)
                {
                    // This passes only the camera, plate and snapshot; the detected time is not
                    // sent.
                    if (interfaceWithSnapshot.LicencePlateRecognised(details.Camera, details.Plate, details.Snapshot))
                    {
                        return;
                    }
                }
                else if (lprInterface.LicencePlateRecognised(details.Camera, details.Plate) == true)
                {
                    return;
                }
            }

            // This is reached in ReviewOnly mode, and in Smart mode when the chosen interface call
            // returns false.
            loggingOracle.LogLicensePlateRecognised(details);
        }
    }
}
