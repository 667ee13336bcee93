using System;

[assembly: Embedded.AssemblyInfoAttribute("Copyright â©  2025")]

namespace Embedded
{
	internal class AssemblyInfoAttribute : Attribute 
	{
		public AssemblyInfoAttribute(string str)
		{
		}
	}
}
