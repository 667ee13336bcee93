/*
 * Stores a face biometric credential as a mapped subtype tagged with the face credential type,
 * with an added face model column and a stricter duplicate rule.
 */
using System;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Union]
    [TypeId( ExternalCredentialType.Face )]
    public class FaceCredentialData : BiometricCredentialData
    {
        #region Properties

        protected override ExternalCredentialType Type     =>  ExternalCredentialType.Face;
        [Column]                                            
        public FaceModelType FaceModel                     { get; set; }

        #endregion

        #region Methods

        public override bool WouldBeDuplicate( ExternalCredentialData other )
        {
            // Short-circuits so the type test runs only after the base rule matches; face data
            // with a different FaceModel is not a duplicate.
            return base.WouldBeDuplicate( other ) && other is FaceCredentialData detail && detail.FaceModel == FaceModel;
        }

        #endregion
    }
}
