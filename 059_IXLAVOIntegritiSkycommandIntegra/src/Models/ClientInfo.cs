/*
 * Holds plain data for a client and for a user's identity. ClientInfo carries a name, a device
 * name and a device hash. UserModelBase stores a user under a generic key, along with the full
 * user object, email and row version. UserModelSlim fixes that key to a Guid and adds a numeric
 * entity ID. UserModel.Create fills every field from a User and the configured email custom field.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Controllers;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Models
{
    public class ClientInfo
    {
        public ClientInfo() { }

        private string pName = "NotSet";
        public string Name
        {
            get { return this.pName; }
            set { this.pName = value; }
        }

        private string pDeviceName = "NotSet";
        public string DeviceName
        {
            get { return this.pDeviceName; }
            set { this.pDeviceName = value; }
        }

        /// <summary>
        /// Each new instance gets its own random GUID string unless the setter later overwrites it.
        /// </summary>
        private string pDeviceHash = Guid.NewGuid().ToString();
        public string DeviceHash
        {
            get { return this.pDeviceHash; }
            set { this.pDeviceHash = value; }
        }
    }

    public abstract class UserModelBase<TKey, TUserObj>
        where TUserObj : class
    {
        protected UserModelBase() { }

        private TKey pUserID;
        public TKey UserId
        {
            get { return pUserID; }
            set { pUserID = value; }
        }

        /// <summary>
        /// The key's string form is left to subclasses. For example, UserModelSlim returns
        /// Guid.ToString, a 36-character hyphenated string.
        /// </summary>
        public abstract string UserIdStr { get; }

        private TUserObj pUserObj;
        public TUserObj FullUserObject
        {
            get { return pUserObj; }
            set { pUserObj = value; }
        }

        private string pUserEmail;
        public string Email
        {
            get { return pUserEmail; }
            set { pUserEmail = value; }
        }

        /// <summary>
        /// Returns an empty string when Email is null, because the token's email claim takes no
        /// null. Create can leave Email null because "as string" yields null when the custom field
        /// is missing or not a string. ToLower uses the current culture.
        /// </summary>
        public string EmailLowered { get { return Email == null ? string.Empty : Email.ToLower(); } }

        /// <summary>
        /// Stays 0 until set. Create copies the User's RowVersion into it.
        /// </summary>
        private long pRowVersion = 0;

        public long RowVersion
        {
            get { return pRowVersion; }
            set { pRowVersion = value; }
        }
    }

    public class UserModelSlim : UserModelBase<Guid, User>
    {
        public UserModelSlim() { }

        public override string UserIdStr { get { return base.UserId.ToString(); } }


        private long pEntityId = 0;

        public long EntityId
        {
            get { return pEntityId; }
            set { pEntityId = value; }
        }
    }

    public class UserModel : UserModelSlim
    {
        public UserModel() { }

        private string pName;

        public string Name
        {
            get { return pName; }
            // The protected setter means outside code cannot change Name after Create has set it.
            protected set { pName = value; }
        }

        public static UserModel Create(User subject, CustomFieldConfig cfConfig)
        {
            // subject and cfConfig are dereferenced without checks, so passing null for either
            // throws NullReferenceException.
            UserModel model = new UserModel();

            // ID fills the numeric EntityId and GID fills the Guid UserId. The two identifiers are
            // kept side by side.
            model.EntityId = subject.ID;
            model.UserId = subject.GID;

            model.Email = subject.CustomFieldAccessor.GetValue(cfConfig.CF_UserEmail) as string;
            model.Name = subject.Name;
            model.RowVersion = subject.RowVersion;

            // Keeps a reference to the same User passed in, not a copy, so later changes to
            // subject show through FullUserObject.
            model.FullUserObject = subject;

            return model;
        }
    }
}
