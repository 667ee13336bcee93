using System;

namespace IXLAVO.RPC
{
	/// <summary>
	/// Attribute to mark a method call as to be treated using an asynchronous message pattern.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public class AsynchronousAttribute : Attribute
	{
        /// <summary>
        /// Default constructor.
        /// </summary>
        public AsynchronousAttribute()
		{ }
	}
}
