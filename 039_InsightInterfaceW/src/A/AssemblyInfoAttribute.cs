/*
 * Declares an attribute taking one string that its constructor ignores.
 */
namespace A
{
	internal class AssemblyInfoAttribute : System.Attribute
	{
		public AssemblyInfoAttribute(string str)
		{
		}
	}
}
