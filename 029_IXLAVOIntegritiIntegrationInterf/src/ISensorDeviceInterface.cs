using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Interface for sensor devices.
    /// </summary>
    public interface ISensorDeviceInterface
    {
        /// <summary>
        /// Sets the sensor value.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="sensorNumber">The sensor number.</param>
        /// <param name="label">The label.</param>
        /// <param name="value">The value.</param>
        void SetSensorValue(Guid deviceId, int sensorNumber, string label, double value);
        /// <summary>
        /// Sets the sensor value.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="sensorNumber">The sensor number.</param>
        /// <param name="value">The value.</param>
        void SetSensorValue(Guid deviceId, int sensorNumber, double value);
        /// <summary>
        /// Sets the sensor values.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="values">The values.</param>
        void SetSensorValues(Guid deviceId, IEnumerable<KeyValuePair<string, double>> values);
        /// <summary>
        /// Sets the sensor values.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="values">The values.</param>
        void SetSensorValues(Guid deviceId, IEnumerable<double> values);

    }
}
