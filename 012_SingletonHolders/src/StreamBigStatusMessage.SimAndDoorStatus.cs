using System;
using System.Collections.Generic;
using System.Text;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed partial class StreamBigStatusMessage
    {
        /// <summary>
        /// One line per SIM licence record.
        /// </summary>
        private void AppendSimStatus(StringBuilder c)
        {
            foreach (SimStatusItem item in SimItems)
                c.AppendLine(item.ToString());
        }

        /// <summary>
        /// Door records have no layout here, so their bytes are shown.
        /// </summary>
        private void AppendDoorStatus(StringBuilder c)
        {
            c.Append(BitConverter.ToString(Status.m_array.ToBytes()));
        }

        /// <summary>
        /// The numbers of the floors whose bit is set, counted from 1, separated by commas.
        /// </summary>
        private static string FormatFloors(FLOOR_BITS_T floors)
        {
            List<string> numbers = new List<string>();
            for (int floor = 0; floor < FLOOR_BITS_T.FLOORS; floor++)
            {
                if (floors[floor])
                    numbers.Add((floor + 1).ToString());
            }
            return string.Join(",", numbers);
        }
    }
}
