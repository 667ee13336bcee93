/*
 * Serves as the COM entry object that logs an operator on and hands out the panel, virtual panel,
 * site and custom-field collections. Every call that needs the back end goes through
 * integritiInstance(), a single connection in a static field, shared by all InsightW objects and
 * by items such as InsightAreaW. Those collections are created on first access with this object as
 * parent and then cached. Events reach COM sinks through the add_ and remove_ methods, which keep
 * the delegates in public fields.
 */
using System;


using System.Collections.Generic;

using System.Runtime.InteropServices;

using InsightInterfaceW;


using IXLAVO.Util;

using IXLAVO.Integriti.SharedTypes;

using IXLAVO.Integriti.DbObjects;

using IXLAVO.Integriti.Client;

using IXLAVO.Logging;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

namespace InsightInterfaceW
{
	[ComSourceInterfaces(typeof(_IInsightEventsW))]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[Guid("5A41931C-73B7-41E1-B4D9-130A3B7892F7")]
	public class InsightW : IInsightW, IInsightAuthorisationW, _IInsightEventsW_Event
	{
		/// <summary>
		/// Each field stays null until a handler is added and goes back to null when the last one
		/// is removed, so it must be null-checked before invoking.
		/// </summary>
		public _IInsightEventsW_ReviewMessageEventHandler ReviewMessage;

		public _IInsightEventsW_InsightNotifyMessageEventHandler InsightNotifyMessage;

		public _IInsightEventsW_ConnectionStateChangeEventHandler ConnectionStateChange;

		/// <summary>
		/// Logout drops _panels and _vpanels; _sites and _IMPCustomFields are kept across logins.
		/// </summary>
		protected InsightPanelsW _panels;

		protected InsightVPanelsW _vpanels;

		protected InsightSitesW _sites;

		protected InsightUserCustomFieldsW _IMPCustomFields;

		/// <summary>
		/// Holds the result of the last logon call and is cleared by Logout; IsLoggedOn asks the
		/// connection rather than reading this.
		/// </summary>
		protected bool _bLoggedOn;

		protected InsightVUserW _vUserFound;

		protected static IntegritiConnection _INTEGRITI = null;

		public static DateTime _NoDateTime = new DateTime(1800, 1, 1);

		public static DateTime _FutureDateTime = new DateTime(2050, 1, 1);

		public InsightW()
		{
            IRDefaults.Init("IRInterface");
            IXLAVO.Logging.Log.LogSourceName = "IRInterface.dll";
        }

        [ComVisible(false)]
        public static IntegritiConnection integritiInstance()
		{
			// Created on the first call and returned unchanged afterwards; Logout only logs the
			// shared object out and does not replace it.
			if (_INTEGRITI == null)
			{
				_INTEGRITI = new IntegritiConnection();
			}
			return _INTEGRITI;
		}

		public void add_ReviewMessage(_IInsightEventsW_ReviewMessageEventHandler h)
		{
			// Delegate.Combine appends h, so adding one handler twice makes it run twice, and
			// Delegate.Remove takes out only its last occurrence.
			ReviewMessage = (_IInsightEventsW_ReviewMessageEventHandler)Delegate.Combine(ReviewMessage, h);
		}

		public void remove_ReviewMessage(_IInsightEventsW_ReviewMessageEventHandler h)
		{
			ReviewMessage = (_IInsightEventsW_ReviewMessageEventHandler)Delegate.Remove(ReviewMessage, h);
		}

		public void add_ConnectionStateChange(_IInsightEventsW_ConnectionStateChangeEventHandler h)
		{
			ConnectionStateChange = (_IInsightEventsW_ConnectionStateChangeEventHandler)Delegate.Combine(ConnectionStateChange, h);
		}

		public void remove_ConnectionStateChange(_IInsightEventsW_ConnectionStateChangeEventHandler h)
		{
			ConnectionStateChange = (_IInsightEventsW_ConnectionStateChangeEventHandler)Delegate.Remove(ConnectionStateChange, h);
		}

		public void add_InsightNotifyMessage(_IInsightEventsW_InsightNotifyMessageEventHandler h)
		{
			InsightNotifyMessage = (_IInsightEventsW_InsightNotifyMessageEventHandler)Delegate.Combine(InsightNotifyMessage, h);
		}

		public void remove_InsightNotifyMessage(_IInsightEventsW_InsightNotifyMessageEventHandler h)
		{
			InsightNotifyMessage = (_IInsightEventsW_InsightNotifyMessageEventHandler)Delegate.Remove(InsightNotifyMessage, h);
		}

		/// <summary>
		/// The explicit interface events route subscriptions to the add_ and remove_ methods, so
		/// both paths edit the same public fields.
		/// </summary>
		event _IInsightEventsW_ReviewMessageEventHandler _IInsightEventsW_Event.ReviewMessage { add => add_ReviewMessage(value); remove => remove_ReviewMessage(value); }

		event _IInsightEventsW_ConnectionStateChangeEventHandler _IInsightEventsW_Event.ConnectionStateChange { add => add_ConnectionStateChange(value); remove => remove_ConnectionStateChange(value); }

		event _IInsightEventsW_InsightNotifyMessageEventHandler _IInsightEventsW_Event.InsightNotifyMessage { add => add_InsightNotifyMessage(value); remove => remove_InsightNotifyMessage(value); }

		public Array AuthenticationToken(string sAppName)
		{
			// Marshal.ThrowExceptionForHR throws for this negative HRESULT, so the return after it
			// is never reached.
			Marshal.ThrowExceptionForHR(-2147467263);
			return null;
		}

		public void AuthenticateApplication(Array token, int nAccessLvl)
		{
			Marshal.ThrowExceptionForHR(-2147467263);
		}

		public void Login(string sOperator, string sPassword, string sURL, int nPort)
		{
			// Any empty operator, password or URL throws a COM exception before anything changes;
			// a null one fails earlier on .Length with NullReferenceException, and nPort is not
			// checked.
			if (sOperator.Length == 0 || sPassword.Length == 0 || sURL.Length == 0)
			{
				Marshal.ThrowExceptionForHR(-2147024809);
			}
			// Logging out first clears the cached panels, so the next Panels read loads them for
			// the new session.
			Logout();
			_bLoggedOn = InsightW.integritiInstance().logon(sOperator, sPassword, sURL, nPort);
		}

		public void Logout()
		{
			InsightW.integritiInstance().logout();
			_bLoggedOn = false;
			_panels = null;
			_vpanels = null;
		}

		public InsightPanelsW Panels
		{
			get
			{
                // A collection built while logged out stays cached without panel data until the
                // next Logout or Login clears it.
                if ( _panels == null )
                {
	                _panels = new InsightPanelsW();
	                _panels.parent = this;
	
	                if ( IsLoggedOn )
	                {
		                _panels.panels = InsightW.integritiInstance().panels();
	                }
                }
				return _panels;
			}
		}

		public void StartLiveReview()
		{
			Marshal.ThrowExceptionForHR(-2147467263);
		}

		public void EndLiveReview()
		{
		}

		public bool LiveReviewEnabled
		{
			get
			{
				return false;
			}
		}

		public InsightReviewMessagesW GetReviewMessages(DateTime dtstart, DateTime dtEnd)
		{
			Marshal.ThrowExceptionForHR(-2147467263);
			return null;
		}

		public bool IsLoggedOn
		{
			get
			{
				return InsightW.integritiInstance().isLoggedOn();
			}
		}

		public InsightImageLibraryW ImageLibrary
		{
			get
			{
				return null;
			}
		}

		public void LoginWithToken(string sOperator, Array token, string sURL, int nPort)
		{
			Marshal.ThrowExceptionForHR(-2147467263);
		}

		public InsightForeignKeysW ForeignKeys()
		{
			Marshal.ThrowExceptionForHR(-2147467263);
			return null;
		}

		public InsightVPanelsW VirtualPanels
		{
			get
            {
                if (_vpanels == null)
                {
                    _vpanels = new InsightVPanelsW();
                    _vpanels.parent = this;
                }
                return _vpanels;
			}
		}

		public void LoginDialog(ushort appID)
		{
			// Same order as Login: any session is ended and the cached panels dropped before the
			// dialog logon runs.
			Logout();
			_bLoggedOn = InsightW.integritiInstance().logonWithDlg();
		}

		public void HelpAbout(string sTitle)
		{
		}

		public InsightPhotoIDTemplatesW PhotoIDTemplates
		{
			get
			{
				Marshal.ThrowExceptionForHR(-2147467263);
				return null;
			}
		}

		public InsightPhotoIDCardsW PhotoIDCards
		{
			get
			{
				Marshal.ThrowExceptionForHR(-2147467263);
				return null;
			}
		}

		public InsightPhotoIDFieldsW PhotoIDFields
		{
			get
			{
				Marshal.ThrowExceptionForHR(-2147467263);
				return null;
			}
		}

		public InsightUserCustomFieldsW UserCustomFields
		{
			get
            {
                if (_IMPCustomFields == null)
                {
                    _IMPCustomFields = new InsightUserCustomFieldsW();
                    _IMPCustomFields.parent = this;
                }
                return _IMPCustomFields;
			}
		}

		public InsightPhotoIDCardsUsersW PhotoIDCardsUsers
		{
			get
			{
				Marshal.ThrowExceptionForHR(-2147467263);
				return null;
			}
		}

		public InsightUserW FindUserByDataId(long nDataID)
		{
            return null;
		}

		public InsightVUserW FindVUserByDataId(long nDataID)
		{
			// Sets bit 48 on the id before the lookup: nDataID 5 becomes 281474976710656 + 5 =
			// 281474976710661, and an id with bit 48 already set is unchanged.
			long lValue = (1L << 48) | nDataID;
            User user = InsightW.integritiInstance().FindUserByID(lValue);
			if (user != null)
			{
                InsightVPanelsW vpanels = VirtualPanels;

                // The found user is cached in _vUserFound, replacing any earlier one; a miss
                // returns null and leaves that field as it was.
                this._vUserFound = new InsightVUserW();
                this._vUserFound.IntegritiUser = user;

                if (vpanels != null && vpanels.Count > 0)
                {
                    // The user is passed vpanels[1] through setPanel; with no virtual panels it is
                    // returned without one and a Debug-level trace is written.
                    InsightVPanelW vpanel = vpanels[1];
                    _vUserFound.setPanel(vpanel);
                }
                else
		        {
                    LogTrace("IRInterfaceW", "FindVUserByDataId no vpanel ");
                }
                return _vUserFound;
            }
			return null;
		}

		public ICustomReviewLoggerW ReviewLogger()
		{
			return null;
		}

		public InsightQualificationsW Qualifications
		{
			get
			{
				// Each read builds a new object, so two reads never return the same instance.
				return new InsightQualificationsW();
			}
		}

		public void RegisterNotifications()
		{
			Marshal.ThrowExceptionForHR(-2147467263);
		}

		public InsightSitesW Sites
        {
			get
            {
                if (_sites == null)
                {
                    _sites = new InsightSitesW();
                    _sites.parent = this;
                }
                return _sites;
			}
		}

		public Array Token
		{
			get
			{
				Marshal.ThrowExceptionForHR(-2147467263);
				return null;
			}
		}

		public string OperatorName
		{
			get
			{
				return "";
			}
		}

		public string DBServer
		{
			get
			{
				return "";
			}
		}

		public int DBServerPort
		{
			get
			{
				return 751;
			}
		}

		public ISpecialPermissionW specialPermissions()
		{
			Marshal.ThrowExceptionForHR(-2147467263);
			return null;
		}

		public bool SwitchOperator(Array Token)
		{
			Marshal.ThrowExceptionForHR(-2147467263);
			return false;
		}

		public void ConnectDB(string sServerAddress, int nPort)
		{
			Marshal.ThrowExceptionForHR(-2147467263);
		}

		public bool OperatorInstaller
		{
			get
			{
				return false;
			}
		}

		public bool OperatorAdministrator
		{
			get
			{
				return false;
			}
		}

		public bool IsTennancyOn
		{
			get
			{
				return false;
			}
		}

		public bool WorkStationLockedDown
        {
			get
            {
				return false;
			}
		}

		public int OperatorID
		{
			get
			{
				return 1;
			}
		}

		public int WorkStationOpGrp
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Each Log method passes sCat and sVal unchanged to Log.WriteNamed; critical maps to
		/// Emergency, message to Info and trace to Debug.
		/// </summary>
		public void LogCritical(string sCat, string sVal)
		{
			IXLAVO.Logging.Log.WriteNamed(LogLevel.Emergency, sCat, sVal);
		}

		public void LogError(string sCat, string sVal)
		{
			IXLAVO.Logging.Log.WriteNamed(LogLevel.Error, sCat, sVal);
		}

		public void LogWarning(string sCat, string sVal)
		{
			IXLAVO.Logging.Log.WriteNamed(LogLevel.Warning, sCat, sVal);
		}

		public void LogMessage(string sCat, string sVal)
		{
			IXLAVO.Logging.Log.WriteNamed(LogLevel.Info, sCat, sVal);
		}

		public void LogTrace(string sCat, string sVal)
		{
			IXLAVO.Logging.Log.WriteNamed(LogLevel.Debug, sCat, sVal);
		}

		/// <summary>
		/// Virtual, so a subclass can return a different answer; this class returns false.
		/// </summary>
		public virtual bool hiLevelLiftLicenced()
		{
			return false;
		}
	}
}
