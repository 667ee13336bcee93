/*
 * Three button modes, implicitly numbered None 0, Enabled 1 and Deadlock 2.
 */
namespace IXLAVO.Integriti.DbObjects
{
	public enum ButtonModes
	{
		None,
		Enabled,
		Deadlock,
	}
}
