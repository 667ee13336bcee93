/*
 * Defines a custom attribute taking one string argument that it does not keep.
 */
using System;

namespace AssemblyMetadata
{
	class AssemblyInfoAttribute : Attribute
	{
		public AssemblyInfoAttribute(string str)
		{
		}
	}
}
