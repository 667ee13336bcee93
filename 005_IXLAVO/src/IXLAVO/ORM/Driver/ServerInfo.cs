/*
 * Abstract description of a database server. Its properties are public to read but can only be set
 * by derived classes, which are also the only ones able to construct it.
 */
using System;

namespace IXLAVO.ORM.Driver
{
	public abstract class ServerInfo
	{
		#region "Enums"

		/// <summary>
		/// Backed by long because some members, such as Workgroup, fall below the range of int.
		/// </summary>
		public enum ServerEdition : long
		{
			Unknown = 0,
			Postgresql = 1,
			Desktop = -1253826760,
			Express = -1592396055,
			Standard = -1534726760,
			Workgroup = -2961437908,
			Enterprise = -2490076760,
			Personal = -323382091,
			Developer = -2117995310,
			EnterpriseEvaluation = -3684189023,
			WindowsEmbeddedSQL = 1044790755,
			ExpressWithAdvancedServices = -133711905,
			WedEdition = -3001368983,
			DataCenterEdition = -978676123,
			SmallBusinessServer = -1960233010
		}

		#endregion

		#region "protected Constructor"

		protected ServerInfo()
		{

		}

		#endregion

		#region "Public Properties"

		/// <summary>
		/// Stays Unknown, the enum's zero value, until a derived class assigns it.
		/// </summary>
		public ServerEdition Edition { get; protected set; }

		public String ProductName { get; protected set; }

		public String ServerName { get; protected set; }

		public String MachineName { get; protected set; }
		public String EditionName { get; protected set; }

		public String ProductVersion { get; protected set; }

		public String ProductLevel { get; protected set; }

		public Boolean IsX64 { get; protected set; }
		public Boolean IsClustered { get; protected set; }

		public Boolean IsFullTextInstalled { get; protected set; }

		public Boolean IsIntegratedSecurityOnly { get; protected set; }
		public String LicenseType { get; protected set; }

		/// <summary>
		/// Stays 0, like the other value-type properties, until a derived class sets it.
		/// </summary>
		public Int32 NumLicenses { get; protected set; }

        #endregion

    }
}
