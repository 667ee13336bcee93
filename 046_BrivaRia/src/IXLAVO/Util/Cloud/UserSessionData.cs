using BrivaRia.GeneralTools;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace IXLAVO.Util.Cloud
{
    /// <summary>
    /// Session state for one signed-in user; Status derives the next login step from the fields
    /// below.
    /// </summary>
    public class UserSessionData
    {
        public UserSessionData()
        {
            // Must create a new CSRF token.
            byte[] tokenData = new byte[16];
            // Cryptographic RNG, so the token cannot be predicted from earlier ones.
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(tokenData);
            }

            // 16 random bytes encode to a 24-character Base64 string ending in "==".
            this.CSRFToken = Convert.ToBase64String(tokenData);
        }

        private Guid mUserId;
        public Guid UserId
        {
            get { return mUserId; }
            set { mUserId = value; }
        }

        private String mEmail;
        public String Email
        {
            get { return mEmail; }
            set { mEmail = value; }
        }

        private String mFullName;
        public String FullName
        {
            get { return mFullName; }
            set { mFullName = value; }
        }

        private String mPushAuthenServerUserId;
        public String PushAuthenServerUserId
        {
            get { return mPushAuthenServerUserId; }
            set { mPushAuthenServerUserId = value; }
        }

        private bool mIsRootAdmin;
        public bool IsRootAdmin
        {
            get { return mIsRootAdmin; }
            set { mIsRootAdmin = value; }
        }

        private String mCSRFToken;
        public String CSRFToken
        {
            get { return mCSRFToken; }
            set { mCSRFToken = value; }
        }

        private bool mMfaVerified;
        public bool MfaVerified
        {
            get { return mMfaVerified; }
            set { mMfaVerified = value; }
        }

        private MfaOptionEnums mMfaOption;
        public MfaOptionEnums MfaOption
        {
            get { return mMfaOption; }
            set { mMfaOption = value; }
        }

        private bool mInTheMiddleOfSettingUpMFA;
        public bool InTheMiddleOfSettingUpMFA
        {
            get { return mInTheMiddleOfSettingUpMFA; }
            set { mInTheMiddleOfSettingUpMFA = value; }
        }

        /// <summary>
        /// Computed on every read and never stored, so both JSON serializers skip it.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public StatusEnum Status
        {
            get
            {
                // Any later value throws here, so a new option must be added to this check
                // before use.
                if (this.MfaOption != MfaOptionEnums.None && this.MfaOption != MfaOptionEnums.Email && this.MfaOption != MfaOptionEnums.TOTP && this.MfaOption != MfaOptionEnums.Push) throw new Exception("What is this new MFA option we have here?? -> " + this.MfaOption);
                // Only TOTP or Push may be mid-setup; that flag with None or Email is treated as
                // corrupt state.
                if ((this.MfaOption == MfaOptionEnums.None || this.MfaOption == MfaOptionEnums.Email) && this.InTheMiddleOfSettingUpMFA)
                {
                    throw new Exception("How is a user with MFA enabled in the middle of setting up the MFA?");
                }

                // If the user doesn't have the MFA enabled, there is no need to check for the "completed mfa State"
                if (this.InTheMiddleOfSettingUpMFA) return StatusEnum.NeedToSetupMFA;
                // MFA is satisfied when none is configured or the code was already verified.
                if (this.MfaOption == MfaOptionEnums.None || this.MfaVerified) { /* do nothing - this is f i n e */ }
                else return StatusEnum.NeedToVerifyMfaCode;

                // The business checks run only after MFA is done, so an unverified user never
                // learns about businesses.
                if (this.BusinessesOfUser.Count == 0) return StatusEnum.UserHasNoBusiness;
                // Reads the getter, which auto-selects the business when the user has exactly one.
                if (this.LoggedIntoBusinessId == null) return StatusEnum.NeedToSelectABusiness;
                return StatusEnum.LoginProcessCompleted;
            }
        }
        public enum StatusEnum { NeedToSetupMFA, NeedToVerifyMfaCode, UserHasNoBusiness, NeedToSelectABusiness, LoginProcessCompleted }

        /// <summary>
        /// Keyed by business id; the string value is not read here.
        /// </summary>
        public Dictionary<Guid, String> BusinessesOfUser { get; set; } = new Dictionary<Guid, String>();

        private Guid? mLoggedIntoBusinessId;
        public Guid? LoggedIntoBusinessId
        {
            // The getter writes the field, so with one business the first read fixes the choice
            // even if the dictionary changes later.
            get
            {
                // Nothing to do when property is already set
                if (mLoggedIntoBusinessId != null) return mLoggedIntoBusinessId;

                // When the user only has ONE business, that is the defacto "Current Business"
                if (this.BusinessesOfUser.Count == 1)
                    if (mLoggedIntoBusinessId == null)
                        mLoggedIntoBusinessId = this.BusinessesOfUser.First().Key;

                return mLoggedIntoBusinessId;
            }
            set
            {
                // With no businesses any assigned id is dropped, so the business list must be
                // filled before this is set.
                if (this.BusinessesOfUser.Count == 0) { mLoggedIntoBusinessId = null; return; }

                mLoggedIntoBusinessId = value;
            }
        }
    }
}
