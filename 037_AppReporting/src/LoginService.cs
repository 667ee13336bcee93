/*
 * Serves server information and operator authentication over RPC. Both methods retry on
 * DatabaseUnavailableException with a one second pause between tries. Authenticate writes an audit
 * review through WriteReview for a success or for a failure, but not when a second factor is still
 * required. It then labels the current RPC host session with the application type, operator and
 * client host.
 */
namespace App.Reporting;

using System;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.Util;
using Log = IXLAVO.Logging.Log;

public sealed class LoginService : ILogin, IRPCInterface
{
	public ServerInformation GetServerInfo()
	{
		// num counts 10 down to 0, giving 11 tries; the try at num 0 rethrows instead of sleeping.
		for (int num = 10; num >= 0; num--)
		{
			try
			{
				using ISession session = ServerApplication.Current.GetDatabaseSession();
				ServerInformation result = Singletons.AclFilterBuilder.GetServerInformation(session);
				// Stamps the current operator context's nonce on the result before it is returned.
				result.RPCNonce = OperatorContext2.OperatorContext.Nonce;
				return result;
			}
			catch (DatabaseUnavailableException)
			{
				if (num == 0)
				{
					throw;
				}
				// Logs the remaining count, so the first failure logs 10 and the last retry logs
				// 1.
				Log.Write(LogLevel.Error, "Database unavailable, will retry {0}", num);
				Thread.Sleep(1000);
			}
		}
		throw new NoRPCConnectionException("Database server unavailable");
	}

	public LoginResult Authenticate(LoginParameters loginParameters)
	{
		OperatorContext2 instance = OperatorContext2.OperatorContext;
		// Ten tries in total; the failure at i = 9 rethrows the exception.
		int totalAttempts = 10;
		for (int i = 0; i < totalAttempts; i++)
		{
			try
			{
				Log.Write(LogLevel.Error, "ILogin.Authenticate() with user name {0}", new object[1] { loginParameters.UserName ?? TS.Translate("TOTP Verification") });
				LoginResult loginResult = instance.Authenticate(loginParameters);
				// Success writes a Login review, SecondFactorRequired writes nothing, and any
				// other result writes a LoginFailed review that includes the result's description.
				if (loginResult.Result == LoginResult.AuthenticationResult.Success)
				{
					WriteReview(ReviewBase.Transitions.Login, TS.TranslateFS("{0} : Login from {1}", loginResult.MatchingOperator.UserName, EnumDescriptionTypeConverter.GetEnumDescription(loginParameters.ApplicationType)));
				}
				else if (loginResult.Result != LoginResult.AuthenticationResult.SecondFactorRequired)
				{
					WriteReview(ReviewBase.Transitions.LoginFailed, TS.TranslateFS("{0} : Login attempt failed from {1} : {2}", (loginParameters.OAuthProviderId == Guid.Empty) ? loginParameters.UserName : TS.Translate("TOTP Verification"), EnumDescriptionTypeConverter.GetEnumDescription(loginParameters.ApplicationType), loginResult.Description));
				}
				// Runs for every result returned, success or not, so the connection is named even
				// after a failed login.
				IXLAVO.RPC.Util.GetCurrentHostSession().SetConnectionName($"{Misc.Description(loginParameters.ApplicationType)} : {loginResult.MatchingOperator} from {loginParameters.ClientHostName}");
				return loginResult;
			}
			catch (DatabaseUnavailableException)
			{
				Log.Write(LogLevel.Error, "Login {0} connection to server failed due to DatabaseUnavailableException, will attempt again in {1}ms", (loginParameters.OAuthProviderId == Guid.Empty) ? loginParameters.UserName : TS.Translate("TOTP Verification"), 1000);
				// The sleep comes before the attempt check, so the final failure also waits one
				// second before rethrowing.
				Thread.Sleep(1000);
				if (i >= totalAttempts - 1)
				{
					throw;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Inserts an audit-level review attributed to the server instance's actor; Authenticate uses
	/// it for both the success and failure records.
	/// </summary>
	public static void WriteReview(ReviewBase.Transitions transition, string description)
	{
		Actor actor = ServerApplication.Current.DbManager.ServerInstance.Actor;
		IXLAVO.Integriti.DbObjects.Review o = new IXLAVO.Integriti.DbObjects.Review(DateTimeOffset.Now, actor, transition, ReviewBase.Levels.Audit, description, null);
		ServerApplication.Current.DbManager.InsertObject(o);
	}
}
