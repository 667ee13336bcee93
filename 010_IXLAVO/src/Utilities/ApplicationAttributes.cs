using System;

namespace Utilities
{
	/// <summary>Application name; use with Assembly level attributes</summary>
	[AttributeUsage(AttributeTargets.Assembly, Inherited=false)]
	public class AssemblyLabelAttribute : Attribute
	{
		/// <summary>
		/// Construct an Application Name attribute
		/// </summary>
		/// <param name="name">Name of the application</param>
		public AssemblyLabelAttribute(string name)
		{
			// The setter is private, so the name is fixed once the attribute is built. A null name
			// is stored as given.
			Name = name;
		}

        /// <summary>The name of the application</summary>
        public string Name { get; private set; }
    }

	/// <summary>Appliction 'enabled' attribute; use with Assembly level attributes</summary>
	[AttributeUsage(AttributeTargets.Assembly, Inherited=false)]
	public class AssemblyMarkerAttribute : Attribute
	{
		/// <summary>
		/// Construct an Application 'enabled' attribute.
		/// </summary>
		public AssemblyMarkerAttribute()
		{}
	}
}
