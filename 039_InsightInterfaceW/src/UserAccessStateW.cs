/*
 * Allow or deny outcome: AccessAllow is 0 and AccessDeny is 1.
 */
namespace InsightInterfaceW
{
	public enum UserAccessStateW
	{
		AccessAllow,
		AccessDeny
	};
}
