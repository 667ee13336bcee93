/*
 * Four actor kinds, None to Server, implicitly numbered 0 to 3.
 */
namespace IXLAVO.Integriti.DbObjects
{
	public enum ActorType
	{
		None,
		Controller,
		Operator,
		Server
	}
}
