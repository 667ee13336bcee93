/*
 * Attribute whose constructor takes a string but keeps nothing from it.
 */
using System;

namespace App.Reporting
{
	internal class AssemblyInfoAttribute : Attribute
	{
		public AssemblyInfoAttribute(string str)
		{
		}
	}
}
