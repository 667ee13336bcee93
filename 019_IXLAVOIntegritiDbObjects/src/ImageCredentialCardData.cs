/*
 * Stores an image credential, tagged with the ImageCredential type ID, whose BoundToUser always
 * reads false and ignores assignments.
 */
using System;
using System.Data.SqlClient;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeId( ExternalCredentialType.ImageCredential )]
	[Union]
	public class ImageCredentialCardData : ExternalCredentialData
	{
		public ImageCredentialCardData() {}

		/// <summary>
		/// Returns the same value named in the TypeId attribute above.
		/// </summary>
		protected override ExternalCredentialType Type { get { return ExternalCredentialType.ImageCredential; } }

        public override bool BoundToUser
        {
            get { return getBoundToUser(); }
            set { setBoundToUser(value); }
        }

        bool getBoundToUser() { return false; }
        void setBoundToUser(bool val) { }
    }
}
