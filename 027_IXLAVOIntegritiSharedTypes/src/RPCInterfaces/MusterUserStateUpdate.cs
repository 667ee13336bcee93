using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
	/// <summary>
	/// Reports where one user stands during a muster.
	/// </summary>
	public class MusterUserStateUpdate
	{
		public MusterUserStateUpdate() { }

		public long UserID { get; set; }
        public MusterState State { get; set; }
		public UserState UserState { get; set; }
		public string UserName { get; set; }
		public long AreaOrLocationID { get; set; }

		/// <summary>
		/// Values are implicit from zero in declaration order, so reordering them changes the
		/// numbers sent.
		/// </summary>
		public enum MusterState
		{
			Unsafe, 
			Safe, 
			SafeOtherMusterArea, 
			OtherArea,
			// States the client's muster view reads; appended so the numbers above stay.
			NoPermissions,
			OutsideMuster,
			OutsideMuster_InView
		}

    }
}
