/*
 * Wraps the native Jccpdll API to read string values: single properties, arrays of property
 * fields, per-call properties and whole call queues. GetPropertyValue registers
 * PropertyResultCallback, waits on a shared static AutoResetEvent that the callback sets, and then
 * copies the value out of a fixed 128-byte unmanaged buffer. GetPropertyArray builds on it for
 * indexed fields. GetCallQueue walks a native queue and hands each call handle to
 * CreateJacquesCallData, which reads call properties through GetCallProperty and fills in device
 * names from the connection details. A failed lookup throws in GetPropertyValue, but yields null
 * from GetCallProperty and an empty string in CreateJacquesCallData.
 */
using IXLAVO.Integration.Jacques;
using IXLAVO.Integration.Jacques.DataStructures;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using static JacquesPlugin.PluginDescription.JacquesPersistedConnection;
using System.Threading;

namespace JacquesPlugin
{
    public static class JacquesHelpers
    {
        /// <summary>
        /// Byte size of each unmanaged buffer allocated here, and the length passed to the native
        /// string readers along with it. It is also passed to Jccpdll_GetCallHandle.
        /// </summary>
        const int STRING_LEN = 128;

        /// <summary>
        /// Shared by all GetPropertyValue calls. PropertyResultCallback sets it, and the next
        /// WaitOne consumes the signal, because an AutoResetEvent resets itself after releasing one
        /// waiter.
        /// </summary>
        static AutoResetEvent m_resetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Maps a native result code to its constant name for use in exception text. Codes with no
        /// case, such as 5 or any negative value, give "UNEXPECTED ERROR".
        /// </summary>
        public static string GetErrorMessage(int errorCode)
        {
            // Reference: dll_prog_error_codes 
            switch (errorCode)
            {
                case 0: return "JPE_SUCCESS";
                case 1: return "JPE_FAIL";
                case 2: return "JPE_INVALID_ERROR_CODE";
                case 3: return "JPE_QUEUE_FULL";
                case 4: return "JPE_INVALID_QUEUE";
                case 6: return "JPE_NO_MEMORY";
                case 7: return "JPE_CONNECTION_IN_PROGRESS";
                case 8: return "JPE_ALREADY_LOGGED_IN";
                case 9: return "JPE_ALREADY_LOGGED_OUT";
                case 10: return "JPE_NO_DATA";
                case 11: return "JPE_INVALID_HANDLE";
                case 12: return "JPE_INVALID_PARAMETER";
                case 13: return "JPE_INVALID_ROLE";
                case 14: return "JPE_UNSUPPORTED_PROPERTY";
                case 15: return "JPE_REQUESTED_PROPERTY_INVALID";
                case 16: return "JPE_ALREADY_IN_PROGRESS";
                case 17: return "JPE_PROPERTY_NOT_REQUESTED";
                default: return "UNEXPECTED ERROR";
            }
        }

        /// <summary>
        /// Returns a named property's value as an ANSI string and throws if the property handle
        /// cannot be found or the read fails. The buffer and the callback registration are both
        /// undone in the finally block, so they are released on every exit path.
        /// </summary>
        public static string GetPropertyValue(IntPtr handle, string propertyName)
        {
            IntPtr propertyValue = IntPtr.Zero;
            Jccpdll.SetPropertyResultHandler_CALLBACK callbackDelegate = null;

            try
            {
                // allocate memory dynamically for a string
                propertyValue = Marshal.AllocHGlobal(STRING_LEN);

                // register 'wait for value' callback
                callbackDelegate = new Jccpdll.SetPropertyResultHandler_CALLBACK(PropertyResultCallback);
                int ret = Jccpdll.Jccpdll_SetPropertyResultHandler(handle, callbackDelegate);

                IntPtr propertyHandle = IntPtr.Zero;

                // get a handle to the specific property by name
                ret = Jccpdll.Jccpdll_FindPropertyHandle(handle, propertyName, ref propertyHandle);
                if (ret != (int)JccpErrors.JPE_SUCCESS)
                {
                    throw new Exception("JccpDataCollector__OnJccpStatusChanged: Jccpdll_FindPropertyHandle failed: " + GetErrorMessage(ret));
                }

                // Wait for value succeeded callback event
                bool got = m_resetEvent.WaitOne(15000);

                // retrieve property value string into marshalled memory space
                ret = Jccpdll.Jccpdll_GetPropertyAsString(handle, propertyHandle, propertyValue, STRING_LEN);
                if (ret != (int)JccpErrors.JPE_SUCCESS)
                {
                    throw new Exception("JccpDataCollector__OnJccpStatusChanged: Jccpdll_GetPropertyAsString failed: " + GetErrorMessage(ret));
                }

                // Convert from unmanaged memory to managed string
                return Marshal.PtrToStringAnsi(propertyValue);
            }
            finally
            {
                // Deregister 'wait for results succeeded' callback
                Jccpdll.Jccpdll_SetPropertyResultHandler(handle, null);
                GC.KeepAlive(callbackDelegate);

                // release memory allocated to the string
                Marshal.FreeHGlobal(propertyValue);
            }
        }

        /// <summary>
        /// Native result handler. Only a JPR_PROPERTY_SET result signals the waiting
        /// GetPropertyValue; any other result leaves it waiting until its timeout.
        /// </summary>
        public static void PropertyResultCallback(IntPtr hjccp, int jccp_property_result, IntPtr hproperty)
        {
            if (jccp_property_result == (int)JccpPropertyResult.JPR_PROPERTY_SET)
            {
                bool setEvent = m_resetEvent.Set();
            }
        }

        /// <summary>
        /// Reads an indexed property as a table, with one row per element and one column per entry
        /// in fields, in the same order. For propertyName "Calls", fields {"A","B"} and a length of
        /// 2, it reads Calls[0].A, Calls[0].B, Calls[1].A and Calls[1].B, each through
        /// GetPropertyValue with its own wait. It returns null if the array-length value is not an
        /// integer or the property handle is not found, and a length of 0 gives an empty array.
        /// </summary>
        public static string[][] GetPropertyArray(IntPtr handle, string propertyName, string[] fields)
        {
            int arrayLength;
            string indexStr = string.Format("[{0}]", JccpPropertyField.JPF_ARRAY_LENGTH);
            if (!int.TryParse(JacquesHelpers.GetPropertyValue(handle, propertyName + indexStr), out arrayLength))
                return null;

            IntPtr callsHandle = new IntPtr();
            if (Jccpdll.Jccpdll_FindPropertyHandle(handle, propertyName, ref callsHandle) != (int)JccpErrors.JPE_SUCCESS)
                return null;

            string[][] result = new string[arrayLength][];
            for (int i = 0; i < arrayLength; i++)
            {
                result[i] = new string[fields.Length];
                for (int j = 0; j < fields.Length; j++)
                {
                    result[i][j] = JacquesHelpers.GetPropertyValue(handle, String.Format("{0}[{1}].{2}", propertyName, i, fields[j]));
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the calls in the queue chosen by jccp_queue_selection. The native queue length
        /// caps the loop, and each step calls Jccpdll_GetCallHandle on the queue. The loop stops
        /// early on an invalid row or a zero handle, so the list can be shorter than the reported
        /// length, and it is empty when the length is 0.
        /// </summary>
        public static List<JacquesQueueElement> GetCallQueue(IntPtr handle, int jccp_queue_selection, JacquesConnectionDetails details)
        {
            List<JacquesQueueElement> queueElements = new List<JacquesQueueElement>();

            IntPtr queueHandle;
            int ret = Jccpdll.Jccpdll_FindQueueHandle(handle, jccp_queue_selection, out queueHandle);

            int length = 0;
            Jccpdll.Jccpdll_GetQueueLength(queueHandle, out length);

            IntPtr callHandle;
            int isValid = 0;

            for (int i = 0; i < length; i++)
            {
                Jccpdll.Jccpdll_GetCallHandle(queueHandle, STRING_LEN, out callHandle, out isValid);

                // rows not valid, break out
                if (isValid != (int)JccpInstanceState.JPI_VALID)
                    break;

                // no more calls, break out
                if (callHandle == IntPtr.Zero)
                    break;

                queueElements.Add(CreateJacquesCallData(handle, callHandle, details));
            }
            return queueElements;
        }

        /// <summary>
        /// Reads one property of one call into a 128-byte buffer. It returns null when either
        /// handle is zero or the native read does not report success, and it frees the buffer on
        /// every path.
        /// </summary>
        public static string GetCallProperty(IntPtr handle, IntPtr callHandle, string propertyName)
        {
            if (handle == IntPtr.Zero || callHandle == IntPtr.Zero)
            {
                return null;
            }

            string propertyValue = null;
            IntPtr memHandle = IntPtr.Zero;
            try
            {
                // allocate memory
                memHandle = Marshal.AllocHGlobal(STRING_LEN);
                int ret;

                // request the property value
                ret = Jccpdll.Jccpdll_GetCallPropertyAsString(handle, callHandle, propertyName, memHandle, STRING_LEN);

                // check result
                if (ret == (int)JccpErrors.JPE_SUCCESS)
                {
                    // copy from unmanaged memory
                    propertyValue = Marshal.PtrToStringAnsi(memHandle);
                }

                return propertyValue;
            }
            finally
            {
                Marshal.FreeHGlobal(memHandle);
            }
        }

        /// <summary>
        /// Builds a queue element from a call's properties and turns missing values into empty
        /// strings. The oldCall locals all refer to the same new instance, so each assignment
        /// updates call.
        /// </summary>
        public static JacquesQueueElement CreateJacquesCallData(IntPtr hjccp, IntPtr hcall, JacquesConnectionDetails details)
        {
            JacquesQueueElement call = new JacquesQueueElement();

            // update the call type
            JacquesQueueElement oldCall = call;
            string valueS = JacquesHelpers.GetCallProperty(hjccp, hcall, JacquesConstants.CallType);
            if (valueS == null)
            {
                valueS = "";
            }
            oldCall.CallType = valueS;

            // update the originating source id
            JacquesQueueElement oldCall2 = call;
            valueS = JacquesHelpers.GetCallProperty(hjccp, hcall, JacquesConstants.OriginatingSourceID);
            oldCall2.FromTag = valueS ?? "";

            // update the hold status
            JacquesQueueElement oldCall3 = call;
            valueS = JacquesHelpers.GetCallProperty(hjccp, hcall, JacquesConstants.HoldStatus);
            oldCall3.CallHoldStatus = valueS ?? "";

            // update the establishment status
            JacquesQueueElement oldCall4 = call;
            valueS = JacquesHelpers.GetCallProperty(hjccp, hcall, JacquesConstants.EstablishmentStatus);
            oldCall4.CallEstablishedStatus = valueS ?? "";

            // update the target tag
            JacquesQueueElement oldCall5 = call;
            valueS = JacquesHelpers.GetCallProperty(hjccp, hcall, JacquesConstants.TargetDestinationStatus);
            oldCall5.TargetTag = valueS ?? "";

            // update the call duration
            JacquesQueueElement oldCall6 = call;
            valueS = JacquesHelpers.GetCallProperty(hjccp, hcall, JacquesConstants.CallDuration);
            oldCall6.CallDuration = valueS ?? "";

            // update the Intercom Call Status, which is less granular
            JacquesQueueElement oldCall7 = call;
            // Reads the three statuses again and combines them. A missing value formats as empty
            // rather than being replaced: an established status "x", a null hold status and a
            // target status "y" give "E:x,H:,T:y".
            valueS = string.Format("E:{0},H:{1},T:{2}", JacquesHelpers.GetCallProperty(hjccp, hcall, JacquesConstants.EstablishmentStatus), JacquesHelpers.GetCallProperty(hjccp, hcall, JacquesConstants.HoldStatus), JacquesHelpers.GetCallProperty(hjccp, hcall, JacquesConstants.TargetDestinationStatus));
            oldCall7.CallStatus = valueS;

            // Without connection details, the element gets no descriptions and no timestamp.
            if (details == null)
                return call;

            // Originating Description
            string from;
            // Descriptions come from DeviceMap, keyed by tag. A tag that is missing from the map
            // leaves the matching description unset.
            if ((from = call.FromTag as string) != null)
            {
                DeviceInfo fromDevice;
                if (details.DeviceMap.TryGetValue(from, out fromDevice))
                {
                    call.FromDescription = fromDevice.Name;
                }
            }

            // Target Description
            string to;
            if ((to = call.TargetTag as string) != null)
            {
                DeviceInfo toDevice;
                if (details.DeviceMap.TryGetValue(to, out toDevice))
                {
                    call.ToDescription = toDevice.Name;
                }
            }

            // Last updated
            call.DateTime = details.LastCallRefresh;

            // The timestamp assigned above is the connection's last call refresh time, not a value
            // read from the call itself.
            return call;
        }
    }
}
