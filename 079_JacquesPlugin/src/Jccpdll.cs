using System;
using System.Runtime.InteropServices;
using Bindings;

namespace JacquesPlugin
{
	/// <summary>
	/// P/Invoke bindings for jccpdll.dll. Every entry point is Cdecl and returns an int status to
	/// compare against the JCCP_ERR_* codes, where JCCP_ERR_OK is 0.
	/// </summary>
	public partial class Jccpdll
	{
		/// <summary>
		/// Runs once, before the first static member of this class is used, so before any
		/// jccpdll.dll call made through it.
		/// </summary>
		static Jccpdll()
        {
			InstanceHolder054.c6d42727a81d8ac7743b18d76d716f596(StringTable.ReadString(3135));
		}

		/// <summary>
		/// Returns the handle (hjccp) that every later call takes as its first argument.
		/// </summary>
		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpAllocateHandle")]
		public static extern IntPtr jccpAllocateHandle();

		/// <summary>
		/// The server string is marshaled as a null-terminated ANSI string in the system code page.
		/// The same holds for every LPStr parameter in this class.
		/// </summary>
		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpInstall")]
		public static extern int jccpInstall(IntPtr hjccp, [MarshalAs(UnmanagedType.LPStr)] [In] string server);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpRemove")]
		public static extern int jccpRemove(IntPtr hjccp);

		/// <summary>
		/// Adds a count to a call handle (hcall). Each jccpAddRef needs a matching jccpRelease on
		/// the same handle.
		/// </summary>
		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpAddRef")]
		public static extern int jccpAddRef(IntPtr hcall);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpRelease")]
		public static extern int jccpRelease(IntPtr hcall);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpAddClientInformation")]
		public static extern int jccpAddClientInformation(IntPtr hjccp, [MarshalAs(UnmanagedType.LPStr)] [In] string name, [MarshalAs(UnmanagedType.LPStr)] [In] string value);

		/// <summary>
		/// The library keeps only the native function pointer made from the delegate. The caller
		/// must hold a reference to the delegate, such as a field, for as long as callbacks can
		/// arrive, or the garbage collector can free it. This applies to every Set*HandlerEx
		/// method.
		/// </summary>
		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpSetServerStatusHandlerEx")]
		public static extern int jccpSetServerStatusHandlerEx(IntPtr hjccp, Jccpdll.SetServerStatusHandler_CALLBACK handler);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpSetCallHandlerEx")]
		public static extern int jccpSetCallHandlerEx(IntPtr hjccp, Jccpdll.SetCallHandler_CALLBACK handler);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpSetStateHandlerEx")]
		public static extern int jccpSetStateHandlerEx(IntPtr hjccp, Jccpdll.SetStateHandler_CALLBACK handler);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpSetCallNotifyHandlerEx")]
		public static extern int jccpSetCallNotifyHandlerEx(IntPtr hjccp, Jccpdll.SetCallNotifyHandler_CALLBACK handler);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpSetTagNotifyHandlerEx")]
		public static extern int jccpSetTagNotifyHandlerEx(IntPtr hjccp, Jccpdll.SetTagNotifyHandler_CALLBACK handler);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpSetEndpointEventHandlerEx")]
		public static extern int jccpSetEndpointEventHandlerEx(IntPtr hjccp, Jccpdll.SetEndpointEventHandler_CALLBACK handler);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpSetSiteEventHandlerEx")]
		public static extern int jccpSetSiteEventHandlerEx(IntPtr hjccp, Jccpdll.SetSiteEventHandler_CALLBACK handler);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpSetPropertyResultHandlerEx")]
		public static extern int jccpSetPropertyResultHandlerEx(IntPtr hjccp, Jccpdll.SetPropertyResultHandler_CALLBACK handler);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpSetCallResponseHandlerEx")]
		public static extern int jccpSetCallResponseHandlerEx(IntPtr hjccp, Jccpdll.SetCallResponseHandler_CALLBACK handler);

		/// <summary>
		/// phqueue receives a queue handle on success. jccp_queue_selection takes one of the
		/// JCCP_QUEUE_* values.
		/// </summary>
		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpGetQueue")]
		public static extern int jccpGetQueue(IntPtr hjccp, int jccp_queue_selection, ref IntPtr phqueue);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpGetQueueByTag")]
		public static extern int jccpGetQueueByTag(IntPtr hjccp, [MarshalAs(UnmanagedType.LPStr)] [In] string tag, int jccp_queue_selection, ref IntPtr phqueue);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpQueueSize")]
		public static extern int jccpQueueSize(IntPtr hqueue, ref int psize);

		/// <summary>
		/// Reads at most buf_count entries into the unmanaged buffer behind pbuf and reports the
		/// number written in pgot. For example, buf_count 10 with 3 waiting calls gives pgot 3.
		/// </summary>
		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpQueueNext")]
		public static extern int jccpQueueNext(IntPtr hqueue, int buf_count, ref IntPtr pbuf, ref int pgot);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpGetMembership")]
		public static extern int jccpGetMembership(IntPtr hjccp, IntPtr hcall, ref IntPtr phqueue);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpSetProperty")]
		public static extern int jccpSetProperty(IntPtr hjccp, [MarshalAs(UnmanagedType.LPStr)] [In] string name, [MarshalAs(UnmanagedType.LPStr)] [In] string value, ref IntPtr phproperty);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpGetProperty")]
		public static extern int jccpGetProperty(IntPtr hjccp, [MarshalAs(UnmanagedType.LPStr)] [In] string name, ref IntPtr phproperty);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpGetPropertyArray")]
		public static extern int jccpGetPropertyArray(IntPtr hjccp, [MarshalAs(UnmanagedType.LPStr)] [In] string path, int field_count, ref IntPtr fields, ref IntPtr phproperty);

		/// <summary>
		/// The caller allocates and frees the unmanaged buffer, for example with
		/// Marshal.AllocHGlobal, and passes its size in bytes. JCCP_MAX_STR_LEN (256) is the size
		/// used for one string. The same rule applies to the other buffer-taking Get* calls below.
		/// </summary>
		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpGetPropertyName")]
		public static extern int jccpGetPropertyName(IntPtr hjccp, IntPtr hproperty, IntPtr property_name_buffer, int property_name_buffer_length);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpGetPropertyValue")]
		public static extern int jccpGetPropertyValue(IntPtr hjccp, IntPtr hproperty, IntPtr property_value_buffer, int property_value_buffer_length);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpGetPropertyValueNext")]
		public static extern int jccpGetPropertyValueNext(IntPtr hjccp, IntPtr hproperty, int field_index, IntPtr property_value_buffer, int property_value_buffer_length);

		/// <summary>
		/// Reports the number of fields and the length of an array property, so the caller can size
		/// a jccpGetPropertyValueNext loop with field_index running from 0 to p_field_count - 1.
		/// </summary>
		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpGetPropertyDimensions")]
		public static extern int jccpGetPropertyDimensions(IntPtr hjccp, IntPtr hproperty, ref int p_field_count, ref int p_length);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpGetCallProperty")]
		public static extern int jccpGetCallProperty(IntPtr hjccp, IntPtr hcall, [MarshalAs(UnmanagedType.LPStr)] [In] string propname, IntPtr propvaluebuffer, int propvaluebufferlength);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallConnect")]
		public static extern int jccpCallConnect(IntPtr hjccp, int jccp_call_type, [MarshalAs(UnmanagedType.LPStr)] [In] string tag);

		/// <summary>
		/// The *Ex variants match their plain forms but also return a request handle through
		/// ph_call_request. A SetCallResponseHandler callback can then be matched to the request
		/// that caused it.
		/// </summary>
		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallConnectEx")]
		public static extern int jccpCallConnectEx(IntPtr hjccp, int jccp_call_type, [MarshalAs(UnmanagedType.LPStr)] [In] string tag, ref IntPtr ph_call_request);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallAnswer")]
		public static extern int jccpCallAnswer(IntPtr hjccp, IntPtr hcall);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallAnswerEx")]
		public static extern int jccpCallAnswerEx(IntPtr hjccp, IntPtr hcall, ref IntPtr ph_call_request);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallAnswerNext")]
		public static extern int jccpCallAnswerNext(IntPtr hjccp);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallAnswerNextEx")]
		public static extern int jccpCallAnswerNextEx(IntPtr hjccp, ref IntPtr ph_call_request);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallEnd")]
		public static extern int jccpCallEnd(IntPtr hjccp, IntPtr hcall);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallEndEx")]
		public static extern int jccpCallEndEx(IntPtr hjccp, IntPtr hcall, ref IntPtr ph_call_request);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallEndCurrent")]
		public static extern int jccpCallEndCurrent(IntPtr hjccp);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallEndCurrentEx")]
		public static extern int jccpCallEndCurrentEx(IntPtr hjccp, ref IntPtr ph_call_request);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallHold")]
		public static extern int jccpCallHold(IntPtr hjccp, IntPtr hcall);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallHoldEx")]
		public static extern int jccpCallHoldEx(IntPtr hjccp, IntPtr hcall, ref IntPtr ph_call_request);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallForward")]
		public static extern int jccpCallForward(IntPtr hjccp, IntPtr hcall, [MarshalAs(UnmanagedType.LPStr)] [In] string tag);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpCallForwardEx")]
		public static extern int jccpCallForwardEx(IntPtr hjccp, IntPtr hcall, [MarshalAs(UnmanagedType.LPStr)] [In] string tag, ref IntPtr ph_call_request);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpIsConnected")]
		public static extern int jccpIsConnected(IntPtr hjccp);

		[DllImport("jccpdll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_jccpGetDllVersion")]
		public static extern int jccpGetDllVersion(ref int major, ref int minor, ref int build);

		/// <summary>
		/// These values must match the native library exactly. Keep the numbering gaps, such as no
		/// code 5, and never renumber.
		/// </summary>
		public const int JCCP_ERR_OK = 0;

		public const int JCCP_ERR_ALREADY_INSTALLED = 1;

		public const int JCCP_ERR_INVALID_ENDPOINT_ID = 2;

		public const int JCCP_ERR_NO_SUCH_ENDPOINT = 3;

		/// <summary>
		/// Returned when a caller-supplied buffer cannot hold the result. Retry with a larger
		/// buffer.
		/// </summary>
		public const int JCCP_ERR_BUFFER_TOO_SMALL = 4;

		public const int JCCP_ERR_PERMISSION_DENIED = 6;

		public const int JCCP_ERR_JCCP_QUEUE_IS_FULL = 7;

		public const int JCCP_ERR_NOT_CONNECTED = 8;

		public const int JCCP_ERR_INVALID_HANDLE = 9;

		public const int JCCP_ERR_INVALID_SERVER = 10;

		public const int JCCP_ERR_INVALID_PARAMETER = 11;

		public const int JCCP_ERR_NO_MEMORY = 12;

		public const int JCCP_ERR_PROPERTY_NOT_DEFINED = 13;

		public const int JCCP_ERR_INTERNAL_ERROR = 14;

		public const int JCCP_ERR_REQUEST_INVALID = 15;

		public const int JCCP_ERR_REQUEST_REJECTED = 16;

		public const int JCCP_ERR_REQUEST_DISCARDED = 17;

		public const int JCCP_GET_VERSION_AUTOBUILD = 1;

		public const int JCCP_GET_JCCPDLL_CONFIGURATION = 2;

		/// <summary>
		/// Buffer size in bytes for a single string returned by the library.
		/// </summary>
		public const int JCCP_MAX_STR_LEN = 256;

		public const int JCCP_SERVER_EVENT_INSTALLED = 0;

		public const int JCCP_SERVER_EVENT_CONNECT = 1;

		public const int JCCP_SERVER_EVENT_DISCONNECT = 2;

		public const int JCCP_SERVER_EVENT_HEARTBEAT = 3;

		public const int JCCP_CALL_EVENT_INVITE = 0;

		public const int JCCP_CALL_EVENT_QUEUED = 1;

		public const int JCCP_CALL_EVENT_CONNECT = 2;

		public const int JCCP_CALL_EVENT_DISCONNECT = 3;

		public const int JCCP_CALL_EVENT_TERMINATE = 4;

		public const int JCCP_STATE_EVENT_STARTUP = 0;

		public const int JCCP_STATE_EVENT_IDLE = 1;

		public const int JCCP_STATE_EVENT_CONNECTED = 2;

		public const int JCCP_STATE_EVENT_CALLING = 3;

		public const int JCCP_STATE_EVENT_RINGING = 4;

		public const int JCCP_STATE_EVENT_REMOTED = 5;

		public const int JCCP_STATE_EVENT_ISOLATED = 6;

		public const int JCCP_CALL_NOTIFY_REQUEST = 0;

		public const int JCCP_CALL_NOTIFY_CONNECT = 1;

		public const int JCCP_CALL_NOTIFY_DISCONNECT = 2;

		public const int JCCP_CALL_NOTIFY_TERMINATE = 3;

		public const int JCCP_CALL_NOTIFY_MEMBERSHIP_JOIN = 4;

		public const int JCCP_CALL_NOTIFY_MEMBERSHIP_LEAVE = 5;

		public const int JCCP_CALL_NOTIFY_MEMBERSHIP_UPDATE = 6;

		public const int JCCP_TAG_NOTIFY_ONLINE = 0;

		public const int JCCP_TAG_NOTIFY_OFFLINE = 1;

		public const int JCCP_TAG_NOTIFY_ISOLATED = 2;

		public const int JCCP_TAG_NOTIFY_REMOTED = 3;

		public const int JCCP_ENDPOINT_EVENT_ONLINE = 0;

		public const int JCCP_ENDPOINT_EVENT_OFFLINE = 1;

		public const int JCCP_ENDPOINT_EVENT_ISOLATED = 2;

		public const int JCCP_ENDPOINT_EVENT_REMOTED = 3;

		public const int JCCP_ENDPOINT_EVENT_RINGING = 4;

		public const int JCCP_ENDPOINT_EVENT_CALLING = 5;

		public const int JCCP_ENDPOINT_EVENT_CONNECTED = 6;

		/// <summary>
		/// Values are compared as raw ints from the callback. Treat them as given and do not
		/// reorder them.
		/// </summary>
		public const int JCCP_ENDPOINT_EVENT_ONHOLD = 7;

		public const int JCCP_ENDPOINT_EVENT_ONHOLD_CALLING = 8;

		public const int JCCP_ENDPOINT_EVENT_ONHOLD_RINGING = 8;

		public const int JCCP_ENDPOINT_EVENT_HOLDER = 9;

		public const int JCCP_PROPERTY_RESULT_OK = 0;

		public const int JCCP_PROPERTY_RESULT_NOT_FOUND = 1;

		public const int JCCP_PROPERTY_RESULT_INVALID_REQUEST = 2;

		public const int JCCP_PROPERTY_RESULT_DISCONNECTED = 3;

		public const int JCCP_CALL_RESPONSE_OK = 0;

		public const int JCCP_CALL_RESPONSE_BUSY = 1;

		public const int JCCP_CALL_RESPONSE_NO_SUCH_TAG = 2;

		public const int JCCP_CALL_RESPONSE_SERVICE_UNAVAILABLE = 3;

		public const int JCCP_CALL_RESPONSE_FORBIDDEN = 4;

		public const int JCCP_CALL_RESPONSE_INSUFFICIENT_RESOURCES = 5;

		public const int JCCP_CALL_RESPONSE_UNRECOGNISED_REQUEST = 6;

		public const int JCCP_CALL_RESPONSE_UNKNOWN_ERROR = 7;

		public const int JCCP_CALL_RESPONSE_PROXY_OFFLINE = 8;

		public const int JCCP_CALL_RESPONSE_PROXY_BUSY = 9;

		public const int JCCP_QUEUE_ANSWER = 0;

		public const int JCCP_QUEUE_ORIGINATE = 1;

		public const int JCCP_QUEUE_NOTIFY = 2;

		public const int JCCP_QUEUE_CONNECT = 3;

		public const int JCCP_QUEUE_HOLD = 4;

		public const int JCCP_CALL_TYPE_DIAL = 0;

		public const int JCCP_CALL_TYPE_NORMAL = 1;

		public const int JCCP_CALL_TYPE_MONITOR = 2;

		public const int JCCP_CALL_TYPE_MASTER = 3;

		public const int JCCP_CALL_TYPE_GRP_ADD = 4;

		public const int JCCP_CALL_TYPE_GRP_DEL = 5;

		public const int JCCP_CALL_TYPE_GROUP = 6;

		public const int JCCP_CALL_TYPE_ANN_ADD = 7;

		public const int JCCP_CALL_TYPE_ANN_DEL = 8;

		public const int JCCP_CALL_TYPE_ANNOUNCE = 9;

		public const int JCCP_CALL_TYPE_GRPANN = 10;

		/// <summary>
		/// Each callback's calling convention must match what the library uses to invoke it. A
		/// mismatch corrupts the stack on return.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void SetCallHandler_CALLBACK(IntPtr hjccp, int jccp_call_event, IntPtr hcall);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void SetCallNotifyHandler_CALLBACK(IntPtr hjccp, int jccp_call_notify_event, IntPtr hcall);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void SetCallResponseHandler_CALLBACK(IntPtr hjccp, int jccp_call_response, IntPtr hcall_response);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void SetEndpointEventHandler_CALLBACK(IntPtr hjccp, int jccp_endpoint_event, IntPtr hcall);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void SetPropertyResultHandler_CALLBACK(IntPtr hjccp, int jccp_property_result, IntPtr hproperty);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void SetServerStatusHandler_CALLBACK(IntPtr hjccp, int jccp_server_event);

		/// <summary>
		/// The two strings are copied into managed strings for the duration of the call, so they
		/// can be kept after the callback returns.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void SetSiteEventHandler_CALLBACK(IntPtr hjccp, [MarshalAs(UnmanagedType.LPStr)] [In] string name, [MarshalAs(UnmanagedType.LPStr)] [In] string value);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void SetStateHandler_CALLBACK(IntPtr hjccp, int jccp_state_event);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void SetTagNotifyHandler_CALLBACK(IntPtr hjccp, int jccp_tag_notify_event, IntPtr hcall);
	}
}
