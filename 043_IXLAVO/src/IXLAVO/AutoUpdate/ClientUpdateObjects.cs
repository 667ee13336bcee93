using IXLAVO.Util;
using System;
using System.Linq;
using AutoUpdateInternal;

namespace IXLAVO.AutoUpdate
{
	/// <summary>
	/// <para>This is an older version of the request response object, please see <see cref="UpdateRequestResponseV3"/>.</para>
	/// <para>This interface requires the client to make the decision as to whether to update. This is not ideal but kept as it is required for backwards compatibility.
	/// The server is better equipped to make that decision on behalf of the client</para>
	/// </summary>
	[Obsolete("This interface requires the client to make the decision as to whether to update, however is required for backwards compatibility. The server is better equipped. Use IClientAutoUpdateV3")]
	public class UpdateRequestResponse
	{
		private bool _RequiresUpdate;
		private bool _CanUpdate;
		private string _Message;
		private string _ProductName;
		private string _CustomerFacingProductName;
		private string _ProductVersion;
		
		/// <summary>
		/// Downgrades a v3 object to a v2 object
		/// </summary>
		public UpdateRequestResponse(UpdateRequestResponseV3 v3Object)
		{
			// Copies matching properties from the v3 object; DotNetVersion and
			// RequiresDotNetUpdate have no counterpart here and are dropped.
			PropertyCopy.Copy(v3Object, this);
		}

		public UpdateRequestResponse()
		{
			// Starts every string property as empty rather than null so older clients reading the
			// response never meet a null string.
			var properties = typeof(UpdateRequestResponse).GetProperties()
				.Where(propInfo => propInfo.PropertyType == typeof(string));

			foreach (var propertyInfo in properties)
				propertyInfo.SetValue(this, "");
		}

		public bool RequiresUpdate
		{
			get { return _RequiresUpdate; }
			set { _RequiresUpdate = value; }
		}

		public bool CanUpdate
		{
			get { return _CanUpdate; }
			set { _CanUpdate = value; }
		}

		public string Message
		{
			get { return _Message; }
			set { _Message = value; }
		}

		public string ProductName
		{
			get { return _ProductName; }
			set { _ProductName = value; }
		}

		public string CustomerFacingProductName
		{
			get { return _CustomerFacingProductName; }
			set { _CustomerFacingProductName = value; }
		}

		public string ProductVersion
		{
			get { return _ProductVersion; }
			set { _ProductVersion = value; }
		}
	}

	/// <summary>
	/// Response shape used by the V3 and V4 contracts; the server fills it so the client does not
	/// decide for itself.
	/// </summary>
	public class UpdateRequestResponseV3
	{
		private bool _RequiresUpdate;
		private bool _RequiresDotNetUpdate;
		private bool _CanUpdate;
		private string _Message;
		private string _ProductName;
		private string _CustomerFacingProductName;
		private string _ProductVersion;
		private string _DotNetVersion;

		/// <summary>
		/// Upgrades a v2 object to a v3 object
		/// </summary>
		public UpdateRequestResponseV3(UpdateRequestResponse v2Object)
		{
			// A v2 object has no runtime information, so DotNetVersion is set to the highest
			// supported version after the copy rather than left null.
			PropertyCopy.Copy(v2Object, this);
			DotNetVersion = Consts.VersionConstants.HighestSupportedDotNetVersion;
		}

		/// <summary>
		/// Unlike the v2 type, string properties stay null here until set.
		/// </summary>
		public UpdateRequestResponseV3()
		{

		}

		public bool RequiresUpdate
		{
			get { return _RequiresUpdate; }
			set { _RequiresUpdate = value; }
		}

		public bool RequiresDotNetUpdate
		{
			get { return _RequiresDotNetUpdate; }
			set { _RequiresDotNetUpdate = value; }
		}

		public bool CanUpdate
		{
			get { return _CanUpdate; }
			set { _CanUpdate = value; }
		}

		public string Message
		{
			get { return _Message; }
			set { _Message = value; }
		}

		public string ProductName
		{
			get { return _ProductName; }
			set { _ProductName = value; }
		}

		public string CustomerFacingProductName
		{
			get { return _CustomerFacingProductName; }
			set { _CustomerFacingProductName = value; }
		}

		public string ProductVersion
		{
			get { return _ProductVersion; }
			set { _ProductVersion = value; }
		}

		public string DotNetVersion
		{
			get { return _DotNetVersion; }
			set { _DotNetVersion = value; }
		}
	}
}
