/*
 * Checks entity changes against access rules and authenticates operator logins for the partial
 * AclFilterBuilder class. HandleEntityChange picks a validation routine from the changed entity's
 * type and its first visible property, then adds an operator-specific check in
 * ValidateOperatorChange. Login runs ValidateLogin, which tries built-in credentials first, then
 * ExternalLoginService, then AuthenticateOperator's OAuth or domain routes, and afterwards records
 * the outcome. ValidateLogin and IsTwoFactorRequired use the same test to decide whether a login
 * continues into LoginFlow.Login. Login failures come back as results built by SelfHolder031 with
 * an AuthenticationResult value rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;

namespace Singletons
{
	public partial class AclFilterBuilder
	{
		/// <summary>
		/// Navigation group changes return after one keyword check, so they never reach the group
		/// or operator checks below. Other types go through either a reference-property check or
		/// ValidateGroupAccess, and then the operator check.
		/// </summary>
		public void HandleEntityChange(ISession session, EntityChange change) {
			Type type = SessionDoorAccessProvider.Invoke(session, SingletonHolder1072.Invoke(change));
			object rootId = Singleton039.Invoke(change);
			IList<PropertyValue> properties = SharedHolder095.Invoke(change);
			PropertyValue property = properties.Where(DelegateCache.Instance.IsVisibleProperty).FirstOrDefault();
			// The as-cast yields null when the property's value is not a ReferenceChange, which
			// skips the reference checks further down.
			ReferenceChange referenceChange = property != null ? StaticHolder129.Invoke(property) as ReferenceChange : null;
			if (StateHolder071.Invoke(typeof(NavigationGroup), type)) {
				if (SingletonHolder185.Invoke(change)) {
					// First() throws if no property passes IsMatchingProperty, so this branch
					// needs that property in the change. Its referenced id is cast to int.
					ReferenceChange groupChange = (ReferenceChange)StaticHolder129.Invoke(SharedHolder095.Invoke(change).Where(DelegateCache.Instance.IsMatchingProperty).First());
					ValidateKeywordAccess(session, type, (int)Singleton039.Invoke(groupChange));
					return;
				}
				ValidateSiteKeywordAccess(session, type, (int)rootId);
				return;
			}
			if (SingletonHolder185.Invoke(change) && referenceChange != null) {
				// The value read from the property is tested against two resource strings to pick
				// a validator. If neither matches, nothing is validated for this change.
				if (BoolParser.Invoke(DefaultHolder032.Invoke(property), ResourceStrings.FromMilliseconds(11393))) {
					ValidateControllerAccess(session, type, rootId, (int)Singleton039.Invoke(referenceChange));
				} else
				if (BoolParser.Invoke(DefaultHolder032.Invoke(property), ResourceStrings.FromMilliseconds(11955))) {
					ValidateObjectAccessForSession(session, type, rootId, (int)Singleton039.Invoke(referenceChange));
				}
			} else
			if (!SingletonHolder185.Invoke(change)) {
				ValidateGroupAccess(session, type, Singleton039.Invoke(change));
			}
			if (StateHolder071.Invoke(typeof(IXLAVO.Integriti.DbObjects.Operator), type)) {
				ValidateOperatorChange(session, change);
			}
		}

		private void ValidateOperatorChange(ISession session, EntityChange change) {
			// No operator checks are made when InstanceHolder0334 yields null for this builder.
			if (InstanceHolder0334.Execute(this) == null) {
				return;
			}
			PropertyValue typeProperty = SharedHolder095.Invoke(change).Where(DelegateCache.Instance.IsEditableProperty).FirstOrDefault();
			ReferenceChange referenceChange = typeProperty != null ? StaticHolder129.Invoke(typeProperty) as ReferenceChange : null;
			PropertyValue linkedProperty = SharedHolder095.Invoke(change).Where(DelegateCache.Instance.IsLinkedProperty).FirstOrDefault();
			// This path applies only when the linked property is absent or its value is null. Both
			// rights from navigationAccess for the referenced operator type must pass, otherwise
			// an exception built from a resource string is thrown.
			if (SingletonHolder185.Invoke(change) && referenceChange != null && (linkedProperty == null || StaticHolder129.Invoke(linkedProperty) == null)) {
				if (InstanceHolder0463.Invoke(navigationAccess.GetRight(typeof(IXLAVO.Integriti.DbObjects.Permissions.OperatorType), (int)Singleton039.Invoke(referenceChange))) && InstanceHolder0682.Invoke(navigationAccess.GetRight(typeof(IXLAVO.Integriti.DbObjects.Permissions.OperatorType), (int)Singleton039.Invoke(referenceChange)))) {
					return;
				}
				throw InstanceHolder1339.Execute(SingletonHolder14010.Execute(ResourceStrings.FromMilliseconds(29470), Array.Empty<object>()));
			}
			// Any on an empty sequence is false, so an operator with no ACL ids also throws here
			// when its linked value is null.
			if (!SingletonHolder185.Invoke(change) && linkedProperty != null && StaticHolder129.Invoke(linkedProperty) == null && !GetObjectAclIds(session, typeof(IXLAVO.Integriti.DbObjects.Operator), Singleton039.Invoke(change)).Any(HasSiteAccess)) {
				throw InstanceHolder1339.Execute(SingletonHolder14010.Execute(ResourceStrings.FromMilliseconds(29644), Array.Empty<object>()));
			}
		}

		/// <summary>
		/// The settings are loaded once and passed to both ValidateLogin and RecordFailedLogin.
		/// </summary>
		public static LoginResult Login(ISession session, LoginParameters parameters, DatabaseManager databaseManager, Guid clientId = default(Guid)) {
			SystemSettings settings = StateHolder017.Invoke(session.CreateQuery<SystemSettings>());
			LoginResult loginResult = ValidateLogin(session, parameters, settings, databaseManager, clientId);
			// Errors while recording are swallowed, so the caller still receives the validation
			// result even if the success or failure record could not be written. Errors from
			// ValidateLogin itself are not caught.
			try {
				if (SingletonHolder0452.Invoke(loginResult) == IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.Success) {
					RecordSuccessfulLogin(databaseManager, InstanceHolder10812.Invoke(loginResult));
				} else {
					RecordFailedLogin(session, settings, databaseManager, InstanceHolder10812.Invoke(loginResult));
				}
			} catch (Exception) {
			}
			return loginResult;
		}

		private static LoginResult ValidateLogin(ISession session, LoginParameters parameters, SystemSettings settings, DatabaseManager databaseManager, Guid clientId) {
			if (InstanceHolder0484.Execute(InstanceHolder0929.Invoke(parameters)) && Sentinel080.Execute(SingletonHolder652.Invoke(parameters), Guid.Empty)) {
				return SelfHolder031.Execute(IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.Failed, null);
			}
			// lastRefreshed is passed by ref, so SelfInstanceHolder053 may update that shared
			// static field. When the comparison with InstanceHolder7.Current2() passes, the
			// attempt is rejected as RateLimitExceeded before any operator lookup.
			if (OffsetComparerEnd.Execute(SelfInstanceHolder053.Execute(ref lastRefreshed, RateLimitIntervalHolder.Invoke(settings)), InstanceHolder7.Current2())) {
				return SelfHolder031.Execute(IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.RateLimitExceeded, null);
			}
			IXLAVO.Integriti.SharedTypes.ServerInformation serverInfo = GetServerInformation(session);
			IXLAVO.Integriti.DbObjects.Operator op = null;
			if (SharedHolder143.Invoke(serverInfo)) {
				if (!InstanceHolder1299.Invoke(parameters) && Sentinel080.Execute(SingletonHolder652.Invoke(parameters), Guid.Empty)) {
					// The query filters on the BuiltIn authentication mode together with a value
					// taken from the parameters.
					op = StateHolder057.Invoke(ComponentSlot100.Invoke(session.CreateQuery<IXLAVO.Integriti.DbObjects.Operator>(), InstanceHolder68.Execute(new FilterExpression[] { LiftHolder16.Execute(ResourceStrings.FromMilliseconds(11092), AuthenticationMode.BuiltIn), FilterHolder.Execute(ResourceStrings.FromMilliseconds(29814), InstanceHolder0929.Invoke(parameters)) })));
					// Lockout is checked before credentials, so a locked-out operator gets
					// LockedOut even if the credentials are valid.
					if (IsLockedOut(op)) {
						return SelfHolder031.Execute(IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.LockedOut, op);
					}
					if (op != null) {
						if (VerifyCredentials(session, op, parameters, clientId)) {
							if (DefaultHolder012.Invoke(serverInfo)) {
								TwoFactorAuthData twoFactorData = SelfInstanceHolder033.Invoke(op);
								if (twoFactorData != null && SingletonHolder1075.Execute(SingletonHolder11615.Invoke(serverInfo), SentinelHolder029.Invoke(SelfInstanceHolder033.Invoke(op)))) {
									return LoginFlow.Login(session, op, parameters, SentinelHolder029.Invoke(SelfInstanceHolder033.Invoke(op)));
								}
							}
							// The result is built by SingletonHolder0314 when the credentials
							// verify and no two-factor step was taken.
							return SingletonHolder0314.Execute(op);
						}
					}
				}
			}
			// A failed built-in check does not end the attempt. Control falls through here with op
			// possibly set, so the Failed result further down can carry that operator.
			if (InstanceHolder0104.Execute(SingletonHolder652.Invoke(parameters), Guid.Empty)) {
				return ExternalLoginService.AuthenticateOperator(session, parameters, serverInfo, databaseManager, clientId);
			}
			if (!SingletonHolder02910.Invoke(serverInfo)) {
				return SelfHolder031.Execute(IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.Failed, op);
			}
			// A null from AuthenticateOperator means no route applied, and it is turned into a
			// plain Failed result.
			LoginResult loginResult = AuthenticateOperator(session, parameters, serverInfo, databaseManager, clientId);
			if (loginResult != null) {
				return loginResult;
			}
			return SelfHolder031.Execute(IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.Failed, null);
		}

		private static LoginResult AuthenticateOperator(ISession session, LoginParameters parameters, IXLAVO.Integriti.SharedTypes.ServerInformation serverInfo, DatabaseManager databaseManager, Guid clientId) {
			// Requests for which InstanceHolder1299 holds are denied outright when
			// InstanceHolder05610 does not hold for the server.
			if (InstanceHolder1299.Invoke(parameters) && !InstanceHolder05610.Invoke(serverInfo)) {
				return SelfHolder031.Execute(IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.Denied, null);
			}
			IXLAVO.Integriti.DbObjects.Operator op = FindOperator(session, InstanceHolder0929.Invoke(parameters));
			// For those same requests, a found operator must use ActiveDirectory mode, otherwise
			// the result is Failed.
			if (InstanceHolder1299.Invoke(parameters) && op != null) {
				if (StaticHolder088.Invoke(op) != AuthenticationMode.ActiveDirectory) {
					return SelfHolder031.Execute(IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.Failed, op);
				}
			}
			LoginResult loginResult = null;
			// OAuth is tried only for operators in LegacyOAuth mode. Domain login is tried for an
			// unknown operator or one in ActiveDirectory mode, and each route also needs a
			// server-side test to pass.
			if (op != null && StaticHolder088.Execute(op) == AuthenticationMode.LegacyOAuth && SentinelHolder021.Invoke(serverInfo)) {
				loginResult = ExternalAuthService.Instance.Authenticate(parameters, clientId, op);
			}
			else if ((op == null || StaticHolder088.Invoke(op) == AuthenticationMode.ActiveDirectory) && Sentinel014.Invoke(serverInfo)) {
				loginResult = DomainLoginService.AuthenticateAcrossDomains(session, parameters, serverInfo, databaseManager, clientId, op);
			}
			// When no route produced a result, a known operator is Denied. An unknown one yields
			// null, so ValidateLogin reports Failed.
			if (loginResult == null) {
				if (op != null) {
					return SelfHolder031.Execute(IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.Denied, null);
				}
				return null;
			}
			if (SingletonHolder0452.Invoke(loginResult) == IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.Success) {
				// After a successful result, the two-factor flow's result is returned only when
				// that flow does not succeed. Otherwise the original result is returned.
				if (IsTwoFactorRequired(serverInfo, InstanceHolder10812.Invoke(loginResult))) {
					LoginResult result = LoginFlow.Login(session, InstanceHolder10812.Invoke(loginResult), parameters, SentinelHolder029.Invoke(SelfInstanceHolder033.Invoke(InstanceHolder10812.Invoke(loginResult))));
					if (SingletonHolder0452.Invoke(result) != IXLAVO.Integriti.SharedTypes.LoginResult.AuthenticationResult.Success) {
						return result;
					}
				}
			}
			return loginResult;
		}

		/// <summary>
		/// Uses the same test as the two-factor branch in ValidateLogin. It returns true only when
		/// DefaultHolder012 holds for the server, the operator has two-factor data, and
		/// SingletonHolder1075 accepts the server value against that data.
		/// </summary>
		internal static bool IsTwoFactorRequired(IXLAVO.Integriti.SharedTypes.ServerInformation serverInfo, IXLAVO.Integriti.DbObjects.Operator op) {
			if (DefaultHolder012.Invoke(serverInfo)) {
				TwoFactorAuthData twoFactorData = SelfInstanceHolder033.Invoke(op);
				if (twoFactorData != null) {
					return SingletonHolder1075.Execute(SingletonHolder11615.Invoke(serverInfo), SentinelHolder029.Invoke(SelfInstanceHolder033.Invoke(op)));
				}
			}
			return false;
		}
	}
}
