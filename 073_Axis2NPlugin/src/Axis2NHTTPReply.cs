/*
 * Shape of a JSON reply: a Success flag plus an Error object that carries code, parameter and
 * description strings, all plain properties that Newtonsoft.Json binds by name.
 */
using Newtonsoft.Json;

namespace Axis2NPlugin
{
	public class Axis2NHTTPReply
	{
		private bool success;

		/// <summary>
		/// Stays null unless a value is assigned; nothing in this class creates it.
		/// </summary>
		private Axis2NHTTPReply.ErrorCode error;

		public class ErrorCode
		{
			public string Code
			{
				get
				{
					return this.code;
				}
				set
				{
					this.code = value;
				}
			}

			public string Param
			{
				get
				{
					return this.param;
				}
				set
				{
					this.param = value;
				}
			}

			public string Description
			{
				get
				{
					return this.description;
				}
				set
				{
					this.description = value;
				}
			}

			private string code;

			private string param;

			private string description;
		}

		public bool Success
		{
			get
			{
				return this.success;
			}
			set
			{
				this.success = value;
			}
		}

		public Axis2NHTTPReply.ErrorCode Error
		{
			get
			{
				return this.error;
			}
			set
			{
				this.error = value;
			}
		}
	}
}
