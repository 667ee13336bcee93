/*
 * Marks the assembly with a free-text string through an attribute whose constructor ignores its
 * argument.
 */
using System;

using Annotations;

[assembly: AssemblyInfo("commit 5b4e324d718d4fda")]

namespace Annotations
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }

}
